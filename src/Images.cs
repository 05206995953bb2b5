/*
 * Builds the program's fixed set of bitmaps once, the first time the Images class is used. Blank
 * fills each public field with one of three colours, and every form that reads a field gets that
 * same Bitmap object. Each normal and pushed (or _selected) pair has the same size and differs
 * only in colour, Light against Pushed, so swapping one for the other on a press leaves the layout
 * unchanged. Because the images are shared, DrawStringOnImage in Program draws a scaled copy into
 * a new bitmap and leaves the original untouched.
 */
using System.Drawing;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// The program's art. Each image is a blank placeholder of a plain colour, sized to where the
    /// forms draw it (at the double size of a VGA screen where the forms halve it).
    /// </summary>
    public static class Images
    {
        /// <summary>
        /// The three colours must stay declared above the bitmaps. Static initializers run in
        /// textual order, so a bitmap set up before its colour would be cleared with the default,
        /// empty Color instead.
        /// </summary>
        private static readonly Color Light = Color.Gainsboro;
        private static readonly Color Pushed = Color.DarkGray;
        private static readonly Color Bar = Color.DimGray;
        public static readonly Bitmap adv_avoidline_mask = Blank(50, 24, Light);
        public static readonly Bitmap adv_timeback = Blank(147, 59, Bar);
        public static readonly Bitmap adv_timeclock = Blank(40, 45, Light);
        public static readonly Bitmap adv_timedown = Blank(23, 23, Light);
        public static readonly Bitmap adv_timedown_selected = Blank(23, 23, Pushed);
        public static readonly Bitmap adv_timeup = Blank(23, 22, Light);
        public static readonly Bitmap adv_timeup_selected = Blank(23, 22, Pushed);
        public static readonly Bitmap button_bar = Blank(480, 126, Bar);
        public static readonly Bitmap button_home_normal = Blank(50, 50, Light);
        public static readonly Bitmap button_home_pushed = Blank(50, 50, Pushed);
        public static readonly Bitmap button_information_normal = Blank(50, 50, Light);
        public static readonly Bitmap button_information_pushed = Blank(50, 50, Pushed);
        public static readonly Bitmap button_map_normal = Blank(50, 50, Light);
        public static readonly Bitmap button_map_pushed = Blank(50, 50, Pushed);
        public static readonly Bitmap button_search_normal = Blank(60, 28, Light);
        public static readonly Bitmap button_search_option_normal = Blank(60, 28, Light);
        public static readonly Bitmap button_search_option_pushed = Blank(60, 28, Pushed);
        public static readonly Bitmap button_search_pushed = Blank(60, 28, Pushed);
        public static readonly Bitmap button_settings_normal = Blank(50, 50, Light);
        public static readonly Bitmap button_settings_pushed = Blank(50, 50, Pushed);
        public static readonly Bitmap city_selected = Blank(480, 100, Pushed);
        public static readonly Bitmap City_No_Logo = Blank(64, 64, Light);
        public static readonly Bitmap favorites_button_add = Blank(35, 35, Light);
        public static readonly Bitmap favorites_button_add_selected = Blank(35, 35, Pushed);
        public static readonly Bitmap favorites_button_clear = Blank(35, 35, Light);
        public static readonly Bitmap favorites_button_clear_selected = Blank(35, 35, Pushed);
        public static readonly Bitmap favorites_button_ok = Blank(35, 35, Light);
        public static readonly Bitmap favorites_button_ok_selected = Blank(35, 35, Pushed);
        public static readonly Bitmap favorites_button_remove = Blank(35, 35, Light);
        public static readonly Bitmap favorites_button_remove_selected = Blank(35, 35, Pushed);
        public static readonly Bitmap favorites_toolbar = Blank(240, 38, Bar);
        public static readonly Bitmap gray_section_title = Blank(480, 33, Light);
        public static readonly Bitmap handicap = Blank(24, 24, Pushed);
        public static readonly Bitmap quick_station_favorites = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_favorites_selected = Blank(85, 45, Pushed);
        public static readonly Bitmap quick_station_fromhome = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_fromhome_selected = Blank(85, 45, Pushed);
        public static readonly Bitmap quick_station_return = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_return_selected = Blank(85, 45, Pushed);
        public static readonly Bitmap quick_station_reversetrip = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_reversetrip_selected = Blank(85, 45, Pushed);
        public static readonly Bitmap quick_station_tohome = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_tohome_selected = Blank(85, 45, Pushed);
        public static readonly Bitmap quick_station_tourist = Blank(85, 45, Light);
        public static readonly Bitmap quick_station_tourist_selected = Blank(85, 45, Pushed);
        /// <summary>
        /// The three search bar pieces share the 70-pixel height so they line up in one strip. The
        /// left and right pieces together take 68 + 12 = 80 of the back's 480 pixels.
        /// </summary>
        public static readonly Bitmap search_bar_back = Blank(480, 70, Bar);
        public static readonly Bitmap search_bar_left = Blank(68, 70, Bar);
        public static readonly Bitmap search_bar_right = Blank(12, 70, Bar);
        public static readonly Bitmap search_result_title = Blank(480, 60, Bar);
        /// <summary>
        /// The five settings icons all share the 60 by 60 size and the Light colour, so they are
        /// told apart only by their field names.
        /// </summary>
        public static readonly Bitmap settings_default_map = Blank(60, 60, Light);
        public static readonly Bitmap settings_favorites = Blank(60, 60, Light);
        public static readonly Bitmap settings_home_station = Blank(60, 60, Light);
        public static readonly Bitmap settings_max_connecting = Blank(60, 60, Light);
        public static readonly Bitmap settings_optimization = Blank(60, 60, Light);
        public static readonly Bitmap station_a = Blank(20, 20, Light);
        public static readonly Bitmap station_b = Blank(20, 20, Light);
        public static readonly Bitmap station_box = Blank(205, 28, Light);
        public static readonly Bitmap station_box_pushed = Blank(205, 28, Pushed);
        public static readonly Bitmap WALK_CONNECT = Blank(100, 50, Light);

        /// <summary>
        /// Creates one bitmap of the given size and paints every pixel with the colour. A width or
        /// height of zero or less makes the Bitmap constructor throw; here that happens inside the
        /// static initializer, so it surfaces as a TypeInitializationException on the first use of
        /// Images.
        /// </summary>
        private static Bitmap Blank(int width, int height, Color color)
        {
            // A new Bitmap starts fully transparent, so without the Clear below it would draw as
            // nothing.
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(color);
            // Only the Graphics is disposed; the bitmap lives on in its static field for the whole
            // run.
            g.Dispose();
            return bitmap;
        }
    }
}
