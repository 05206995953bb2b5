using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// Hands the loaded map's name from the loading thread back to the main form.
    /// </summary>
    public delegate void SelectMap(string text);

    /// <summary>
    /// Starts the program and holds the state the forms hand each other.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Separator of the fields in the text map format and in maps\map.txt.
        /// </summary>
        public static char DivChar = '\t';
        public static string DivString = DivChar.ToString();
        public static char CommaChar = ',';

        /// <summary>
        /// The folder of the program, without a trailing separator.
        /// </summary>
        public static string ApplicationPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// The maps folder, with a trailing separator. It is built with the system's separator,
        /// as the logos are read from it with Bitmap, which takes the path as it is.
        /// </summary>
        public static string MapPath = ApplicationPath + System.IO.Path.DirectorySeparatorChar + "maps" + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// True only on a 192-dpi VGA screen, where every image is drawn at its full size.
        /// </summary>
        public static bool IsHighResolution = GetScreenDpi() == 192;
        public static string font = "Tahoma";
        public static CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
        public static bool LoadingFromXML;

        public static Settings ProgramSettings = Settings.GetInstance();

        // The map in use, and the one the map list hands back.
        public static City currentCity;
        public static string selectedCity;
        public static bool selectedCityChanged;

        // The station picker is shared, and hands back its choice here.
        public static FrmSelectStation frmSelectStation;
        public static ListBoxItem selectedStation;

        // Search options: -1 departs now, otherwise minutes since midnight.
        public static short DepartureTime = -1;
        public static string AvoidLine = "";
        public static int AvoidLineHash;
        public static Image AvoidLineImage;
        public static short AvoidStation = -1;
        public static string AvoidStationName = "";

        // The tourist site picked in the quick stations, and 1 (departure) or 2 (destination).
        public static TouristSite SelectedTouristSite;
        public static int SetTouristSiteAs;

        [STAThread]
        static void Main()
        {
            Application.Run(new FrmMain());
        }

        private static float GetScreenDpi()
        {
            using (Control control = new Control())
            using (Graphics g = control.CreateGraphics())
            {
                return g.DpiX;
            }
        }

        /// <summary>
        /// Shows a copy of the image, stretched to the picture box, with the text drawn over it.
        /// </summary>
        /// <param name="horizontal">-1 left, 0 centre, 1 right</param>
        /// <param name="vertical">-1 top, 0 middle, 1 bottom</param>
        /// <param name="margin">pixels kept free at the edges</param>
        public static void DrawStringOnImage(Image image, PictureBox pictureBox, string text, Color color, Font font, int horizontal, int vertical, int margin)
        {
            Bitmap bitmap = new Bitmap(pictureBox.Width, pictureBox.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            DrawString(g, bitmap, pictureBox, text, color, font, horizontal, vertical, margin);
        }

        /// <summary>
        /// Shows the text on a plain colour in the picture box; the ints place it as in
        /// DrawStringOnImage.
        /// </summary>
        public static void DrawStringOnColor(Color backColor, PictureBox pictureBox, string text, Color color, Font font, int horizontal, int vertical, int margin)
        {
            Bitmap bitmap = new Bitmap(pictureBox.Width, pictureBox.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(backColor);
            DrawString(g, bitmap, pictureBox, text, color, font, horizontal, vertical, margin);
        }

        private static void DrawString(Graphics g, Bitmap bitmap, PictureBox pictureBox, string text, Color color, Font font, int horizontal, int vertical, int margin)
        {
            StringFormat format = new StringFormat();
            format.Alignment = (StringAlignment)(horizontal + 1);
            format.LineAlignment = (StringAlignment)(vertical + 1);
            g.DrawString(text, font, new SolidBrush(color),
                new RectangleF(margin, margin, bitmap.Width - 2 * margin, bitmap.Height - 2 * margin), format);
            g.Dispose();
            pictureBox.Image = bitmap;
        }

        /// <summary>
        /// The station bucket for a name or key: 1 to 26 for a to z by its first letter, 0 for any
        /// other first character.
        /// </summary>
        public static int GetStationIndex(string text)
        {
            int index = char.ToLower(text[0]) - 97 + 1;
            if (index < 1 || index > 26)
                index = 0;
            return index;
        }

        /// <summary>
        /// 0 when name begins with typed, ignoring case.
        /// </summary>
        public static int StringCompare(string name, string typed)
        {
            return string.Compare(name, 0, typed, 0, typed.Length, true, CultureInfo.InvariantCulture);
        }
    }
}
