/*
 * Holds one route as a list of connections, with its length and time.
 */
using System.Collections.Generic;

namespace branenor.CityAdvisor
{
    public class Path
    {
        public short Length;
        public List<Connecting> Connectings;
        public short Time;
        public Path()
        {
            this.Connectings = new List<Connecting>();
        }
    }
}
