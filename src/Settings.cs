using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// The stored settings: one XML file beside the program, read once and written by each Save.
    /// The default map and the time optimization are kept for the program, the home station and
    /// the favourites for each map guid.
    /// </summary>
    public class Settings
    {
        private static Settings instance;

        private string fileName;
        private XmlDocument document;

        private Settings()
        {
            this.fileName = Program.ApplicationPath + @"\settings.xml";
            this.document = new XmlDocument();
            if (File.Exists(this.fileName))
                this.document.Load(this.fileName);
            else
                this.document.AppendChild(this.document.CreateElement("settings"));
        }

        public static Settings GetInstance()
        {
            if (instance == null)
                instance = new Settings();
            return instance;
        }

        /// <summary>
        /// The file name of the default map in the maps folder, or an empty string.
        /// </summary>
        public string GetMap()
        {
            return this.document.DocumentElement.GetAttribute("map");
        }

        public void SaveMap(string map, string guid)
        {
            this.document.DocumentElement.SetAttribute("map", map);
            this.document.DocumentElement.SetAttribute("guid", guid);
            this.Save();
        }

        /// <summary>
        /// 1, 2 or 3; 1 when none is stored.
        /// </summary>
        public short GetTimeOptimization()
        {
            string value = this.document.DocumentElement.GetAttribute("optimization");
            return value.Length == 0 ? (short)1 : short.Parse(value);
        }

        public void SaveTimeOptimization(short optimization)
        {
            this.document.DocumentElement.SetAttribute("optimization", optimization.ToString());
            this.Save();
        }

        /// <summary>
        /// The home station id for the map, 0 when none is stored.
        /// </summary>
        public short GetHomeStation(string guid)
        {
            string value = this.GetCity(guid).GetAttribute("home");
            return value.Length == 0 ? (short)0 : short.Parse(value);
        }

        public void SaveHomeStation(string guid, short station)
        {
            this.GetCity(guid).SetAttribute("home", station.ToString());
            this.Save();
        }

        /// <summary>
        /// The favourite station ids for the map, in their order; empty when none are stored.
        /// </summary>
        public List<short> GetFavorite(string guid)
        {
            List<short> favorites = new List<short>();
            foreach (string id in this.GetCity(guid).GetAttribute("favorites").Split(Program.CommaChar))
            {
                if (id.Length > 0)
                    favorites.Add(short.Parse(id));
            }
            return favorites;
        }

        public void SaveFavorite(string guid, List<short> favorites)
        {
            this.GetCity(guid).SetAttribute("favorites", string.Join(Program.CommaChar.ToString(), favorites));
            this.Save();
        }

        private XmlElement GetCity(string guid)
        {
            foreach (XmlElement city in this.document.DocumentElement.GetElementsByTagName("city"))
            {
                if (city.GetAttribute("guid") == guid)
                    return city;
            }
            XmlElement element = this.document.CreateElement("city");
            element.SetAttribute("guid", guid);
            this.document.DocumentElement.AppendChild(element);
            return element;
        }

        private void Save()
        {
            this.document.Save(this.fileName);
        }
    }
}
