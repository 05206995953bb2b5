/*
 * Holds a map point as two floats and can parse it from a text pair separated by Program.DivChar.
 */
using System.Globalization;

namespace branenor.CityAdvisor
{
    public class Coordinate
    {
        public float x;
        public float y;

        public Coordinate(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Parses en-US numbers such as "2.35". Any field count other than two leaves both values
        /// at 0.
        /// </summary>
        public Coordinate(string str)
        {
            string[] fdata = str.Split(Program.DivChar);
            if (fdata.Length == 2)
            {
                this.x = float.Parse(fdata[0], CultureInfo.GetCultureInfo("en-us").NumberFormat);
                this.y = float.Parse(fdata[1], CultureInfo.GetCultureInfo("en-us").NumberFormat);
            }
        }
    }
}
