/*
 * Describes a transport mode by id, name and an active flag.
 */
namespace branenor.CityAdvisor
{
    public class TransportMode
    {
        public short Id;
        public short Active;
        public string Name;

        public TransportMode(short _id, short _active, string _name)
        {
            this.Id = _id;
            this.Name = _name;
            this.Active = _active;
        }

        /// <summary>
        /// Without arguments a mode starts active, with Active set to 1.
        /// </summary>
        public TransportMode()
        {
            this.Active = 1;
        }
    }
}
