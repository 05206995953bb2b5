/*
 * Holds the descriptive fields of one city map file, with its logo and file name, and lets such
 * records be sorted.
 */
using System;
using System.Drawing;

namespace branenor.CityAdvisor
{
    public class CityInfo : IComparable<CityInfo>
    {
        public string version;
        public string guid;
        public string language_code;
        public string country_code;
        public string map_name;
        public string map_version;
        public string map_builddate;
        public string map_image;
        public string data_provider;
        public string description;
        public Coordinate coordinate;
        public Bitmap Logo;
        public string FileName;

        #region IComparable Members

        /// <summary>
        /// Compares "name : country" strings, ignoring case, so records sort mainly by map name and
        /// the country code decides between equal names.
        /// </summary>
        public int CompareTo(CityInfo other) {
            return String.Compare(this.map_name + " : " + this.country_code,
                other.map_name + " : " + other.country_code, true);
        }

        #endregion
    }
}
