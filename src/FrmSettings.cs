/*
 * Shows and edits the program's settings: the quick-station city with its home station and
 * favorites, the default map and the result optimization level. The form draws its own labels into
 * an off-screen bitmap and hides the real ones, so the labels serve only as position, text and
 * font holders. A tap works in two steps: MouseDown picks the "Title"-tagged label under the touch
 * point and highlights it, then MouseUp runs that row's action and clears the selection. Home
 * station and favorites are written to ProgramSettings at once from their dialogs. The default map
 * and the optimization level are saved only when the form closes without Cancel.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using branenor.CityAdvisor.Properties;

#endregion

namespace branenor.CityAdvisor
{
    /// <summary>
    /// FrmSettings represents the Settings page
    /// </summary>
    public class FrmSettings : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private PictureBox            picFormTitle;
        private Label                 lblSettings;
        private PictureBox            picSectionTitle1;
        private Label                 lblSectionTitle1;
        private Label                 lblCustomizeMapTitle;
        private Label                 lblHomeStationTitle;
        private Label                 lblCustomizeMapValue;
        private Label                 lblHomeStationValue;
        private PictureBox            picSectionTitle2;
        private Label                 lblSectionTitle2;
        private Label                 lblMyFavoritesTitle;
        private Label                 lblMyFavoritesValue;
        private Label                 lblDefaultMapTitle;
        private Label                 lblDefaultMapValue;
        private Label                 lblResultOptimizationTitle;
        private Label                 lblResultOptimizationValue;
        private MainMenu              mnuMain;
        private MenuItem              mnuMainSave;
        private MenuItem              mnuMainCancel;
        private PictureBox            picDefaultMap;
        private PictureBox            picHomeStation;
        private PictureBox            picFavorites;
        private PictureBox            picMaxConnecting;
        private PictureBox            picOptimization;
        /// <summary>
        /// Title label chosen by the last MouseDown. MouseUp reads it to pick an action and sets it
        /// back to null afterwards. While it is set, redraw fills its row with the highlight.
        /// </summary>
        private Control               selectedItem;
        /// <summary>
        /// Off-screen surface that all drawing goes to before redraw copies it to the screen in one
        /// step.
        /// </summary>
        private Bitmap                bBuffer;

        private Graphics gBuffer;

        /// <summary>
        /// City whose home station and favorites are shown and edited. It starts as the default map
        /// and changes when a new quick-station city is picked. It is disposed when replaced and
        /// when the form closes.
        /// </summary>
        private City currentCity;

        /// <summary>
        /// Starts false, so any close other than through the Cancel menu item saves the default map
        /// and the optimization level.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// File name of the default map. It is loaded from settings on Load, replaced when a
        /// default map is picked, and passed to SaveMap on close.
        /// </summary>
        private String defaultCity;

        /// <summary>
        /// Set only when a default map is picked in this session, and null until then.
        /// </summary>
        private String defaultCityGuid;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblSettings           = new Label();
            lblSectionTitle1      = new Label();
            lblCustomizeMapTitle  = new Label();
            lblHomeStationTitle   = new Label();
            lblCustomizeMapValue  = new Label();
            lblHomeStationValue   = new Label();
            lblSectionTitle2      = new Label();
            lblMyFavoritesTitle   = new Label();
            lblMyFavoritesValue   = new Label();
            lblDefaultMapTitle    = new Label();
            lblDefaultMapValue    = new Label();
            lblResultOptimizationTitle = new Label();
            lblResultOptimizationValue = new Label();
            mnuMain               = new MainMenu();
            mnuMainSave           = new MenuItem();
            mnuMainCancel         = new MenuItem();
            picOptimization       = new PictureBox();
            picMaxConnecting      = new PictureBox();
            picFavorites          = new PictureBox();
            picHomeStation        = new PictureBox();
            picDefaultMap         = new PictureBox();
            picSectionTitle2      = new PictureBox();
            picSectionTitle1      = new PictureBox();
            picFormTitle          = new PictureBox();
            SuspendLayout();
            // 
            // lblSettings
            // 
            lblSettings.BackColor = Color.FromArgb(64, 64, 64);
            lblSettings.Font = new Font(Program.font, 11, FontStyle.Regular);
            lblSettings.ForeColor = Color.White;
            lblSettings.Location = new Point(177, 11);
            lblSettings.Name = "lblSettings";
            lblSettings.Size = new Size(200, 40);
            lblSettings.Text = "Settings";
            lblSettings.Visible = false;
            // 
            // lblSectionTitle1
            // 
            lblSectionTitle1.Font = new Font(Program.font, 8, FontStyle.Regular);
            lblSectionTitle1.Location = new Point(3, 60);
            lblSectionTitle1.Name = "lblSectionTitle1";
            lblSectionTitle1.Size = new Size(259, 33);
            lblSectionTitle1.Text = "Quick Station Settings";
            lblSectionTitle1.Visible = false;
            // 
            // lblCustomizeMapTitle
            // 
            lblCustomizeMapTitle.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblCustomizeMapTitle.Location = new Point(99, 96);
            lblCustomizeMapTitle.Name = "lblCustomizeMapTitle";
            lblCustomizeMapTitle.Size = new Size(364, 29);
            lblCustomizeMapTitle.Tag = "Title";
            lblCustomizeMapTitle.Text = "Custom quick stations for";
            // 
            // lblHomeStationTitle
            // 
            lblHomeStationTitle.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblHomeStationTitle.Location = new Point(99, 166);
            lblHomeStationTitle.Name = "lblHomeStationTitle";
            lblHomeStationTitle.Size = new Size(364, 29);
            lblHomeStationTitle.Tag = "Title";
            lblHomeStationTitle.Text = "Home Station";
            // 
            // lblCustomizeMapValue
            // 
            lblCustomizeMapValue.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblCustomizeMapValue.ForeColor = Color.Gray;
            lblCustomizeMapValue.Location = new Point(116, 125);
            lblCustomizeMapValue.Name = "lblCustomizeMapValue";
            lblCustomizeMapValue.Size = new Size(364, 29);
            lblCustomizeMapValue.Text = "Country : City";
            // 
            // lblHomeStationValue
            // 
            lblHomeStationValue.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblHomeStationValue.ForeColor = Color.Gray;
            lblHomeStationValue.Location = new Point(116, 195);
            lblHomeStationValue.Name = "lblHomeStationValue";
            lblHomeStationValue.Size = new Size(364, 40);
            lblHomeStationValue.Text = "Home Station";
            // 
            // lblSectionTitle2
            // 
            lblSectionTitle2.Font = new Font(Program.font, 8, FontStyle.Regular);
            lblSectionTitle2.Location = new Point(0, 306);
            lblSectionTitle2.Name = "lblSectionTitle2";
            lblSectionTitle2.Size = new Size(259, 33);
            lblSectionTitle2.Text = "Program Settings";
            lblSectionTitle2.Visible = false;
            // 
            // lblMyFavoritesTitle
            // 
            lblMyFavoritesTitle.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblMyFavoritesTitle.Location = new Point(99, 236);
            lblMyFavoritesTitle.Name = "lblMyFavoritesTitle";
            lblMyFavoritesTitle.Size = new Size(364, 29);
            lblMyFavoritesTitle.Tag = "Title";
            lblMyFavoritesTitle.Text = "My Favorites";
            // 
            // lblMyFavoritesValue
            // 
            lblMyFavoritesValue.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblMyFavoritesValue.ForeColor = Color.Gray;
            lblMyFavoritesValue.Location = new Point(116, 265);
            lblMyFavoritesValue.Name = "lblMyFavoritesValue";
            lblMyFavoritesValue.Size = new Size(364, 40);
            lblMyFavoritesValue.Text = "Favorites";
            // 
            // lblDefaultMapTitle
            // 
            lblDefaultMapTitle.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblDefaultMapTitle.Location = new Point(99, 339);
            lblDefaultMapTitle.Name = "lblDefaultMapTitle";
            lblDefaultMapTitle.Size = new Size(364, 29);
            lblDefaultMapTitle.Tag = "Title";
            lblDefaultMapTitle.Text = "Default map";
            // 
            // lblDefaultMapValue
            // 
            lblDefaultMapValue.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblDefaultMapValue.ForeColor = Color.Gray;
            lblDefaultMapValue.Location = new Point(116, 367);
            lblDefaultMapValue.Name = "lblDefaultMapValue";
            lblDefaultMapValue.Size = new Size(364, 33);
            lblDefaultMapValue.Text = "defaultMap";
            // 
            // lblResultOptimizationTitle
            // 
            lblResultOptimizationTitle.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblResultOptimizationTitle.Location = new Point(99, 408);
            lblResultOptimizationTitle.Name = "lblResultOptimizationTitle";
            lblResultOptimizationTitle.Size = new Size(364, 29);
            lblResultOptimizationTitle.Tag = "Title";
            lblResultOptimizationTitle.Text = "Result Optimization";
            // 
            // lblResultOptimizationValue
            // 
            lblResultOptimizationValue.Font = new Font(Program.font, 9, FontStyle.Regular);
            lblResultOptimizationValue.ForeColor = Color.Gray;
            lblResultOptimizationValue.Location = new Point(116, 437);
            lblResultOptimizationValue.Name = "lblResultOptimizationValue";
            lblResultOptimizationValue.Size = new Size(364, 33);
            lblResultOptimizationValue.Text = "1-Optimized";
            // 
            // mnuMain
            // 
            mnuMain.MenuItems.Add(mnuMainSave);
            mnuMain.MenuItems.Add(mnuMainCancel);
            // 
            // mnuMainSave
            // 
            mnuMainSave.Text = "Save";
            mnuMainSave.Click += new EventHandler(mnuMainSave_Click);
            // 
            // mnuMainCancel
            // 
            mnuMainCancel.Text = "Cancel";
            mnuMainCancel.Click += new EventHandler(mnuMainCancel_Click);
            // 
            // picOptimization
            // 
            picOptimization.Location = new Point(30, 408);
            picOptimization.Name = "picOptimization";
            picOptimization.Size = new Size(60, 60);
            picOptimization.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picMaxConnecting
            // 
            picMaxConnecting.Location = new Point(30, 338);
            picMaxConnecting.Name = "picMaxConnecting";
            picMaxConnecting.Size = new Size(60, 60);
            picMaxConnecting.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picFavorites
            // 
            picFavorites.Location = new Point(30, 236);
            picFavorites.Name = "picFavorites";
            picFavorites.Size = new Size(60, 60);
            picFavorites.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picHomeStation
            // 
            picHomeStation.Location = new Point(30, 166);
            picHomeStation.Name = "picHomeStation";
            picHomeStation.Size = new Size(60, 60);
            picHomeStation.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picDefaultMap
            // 
            picDefaultMap.BackColor = SystemColors.AppWorkspace;
            picDefaultMap.Location = new Point(30, 96);
            picDefaultMap.Name = "picDefaultMap";
            picDefaultMap.Size = new Size(60, 60);
            picDefaultMap.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picSectionTitle2
            // 
            picSectionTitle2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                       | AnchorStyles.Right);
            picSectionTitle2.Location = new Point(0, 301);
            picSectionTitle2.Name = "picSectionTitle2";
            picSectionTitle2.Size = new Size(480, 33);
            picSectionTitle2.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picSectionTitle1
            // 
            picSectionTitle1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                       | AnchorStyles.Right);
            picSectionTitle1.Location = new Point(0, 60);
            picSectionTitle1.Name = "picSectionTitle1";
            picSectionTitle1.Size = new Size(480, 33);
            picSectionTitle1.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picFormTitle
            // 
            picFormTitle.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                   | AnchorStyles.Right);
            picFormTitle.BackColor = Color.FromArgb(64, 64, 64);
            picFormTitle.Location = new Point(0, 0);
            picFormTitle.Name = "picFormTitle";
            picFormTitle.Size = new Size(480, 60);
            picFormTitle.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // FrmSettings
            // 
            AutoScaleDimensions = new SizeF(192F, 192F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(480, 536);
            Controls.Add(picOptimization);
            Controls.Add(picMaxConnecting);
            Controls.Add(picFavorites);
            Controls.Add(picHomeStation);
            Controls.Add(picDefaultMap);
            Controls.Add(lblResultOptimizationValue);
            Controls.Add(lblDefaultMapValue);
            Controls.Add(lblMyFavoritesValue);
            Controls.Add(lblHomeStationValue);
            Controls.Add(lblCustomizeMapValue);
            Controls.Add(lblResultOptimizationTitle);
            Controls.Add(lblDefaultMapTitle);
            Controls.Add(lblMyFavoritesTitle);
            Controls.Add(lblHomeStationTitle);
            Controls.Add(lblCustomizeMapTitle);
            Controls.Add(lblSectionTitle2);
            Controls.Add(lblSectionTitle1);
            Controls.Add(picSectionTitle2);
            Controls.Add(picSectionTitle1);
            Controls.Add(lblSettings);
            Controls.Add(picFormTitle);
            Location = new Point(0, 52);
            Menu = mnuMain;
            Name = "FrmSettings";
            Text = "City Advisor - Settings";
            Load += new EventHandler(FrmSettings_Load);
            MouseUp += new MouseEventHandler(FrmSettings_MouseUp);
            Paint += new PaintEventHandler(FrmSettings_Paint);
            MouseDown += new MouseEventHandler(FrmSettings_MouseDown);
            Closing += new CancelEventHandler(FrmSettings_Closing);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public FrmSettings()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Created after InitializeComponent so Width and Height hold the designed form size.
            // The buffer is never recreated, so redraw covers only this area.
            bBuffer = new Bitmap(Width, Height);
            gBuffer = Graphics.FromImage(bBuffer);
            gBuffer.Clear(Color.White);
            Text = Resources.Settings_Title;
            lblSectionTitle1.Text = Resources.Settings_Quick_Station_Settings;
            lblCustomizeMapTitle.Text = Resources.Settings_Customize_Quick_Stations;
            lblHomeStationTitle.Text = Resources.Settings_Home_Station;
            lblMyFavoritesTitle.Text = Resources.Settings_My_Favorites;
            lblSectionTitle2.Text = Resources.Settings_Program_Setting;
            lblDefaultMapTitle.Text = Resources.Settings_Default_Map;
            lblSettings.Text = Resources.Settings_Settings;

            lblResultOptimizationTitle.Text = Resources.Settings_ResultOptimization;

            mnuMainSave.Text = Resources.Settings_Save;
            mnuMainCancel.Text = Resources.Settings_Cancel;

            // The first character of each optimization text is parsed as the level by MouseUp and
            // Closing. Every Settings_Optimization resource must therefore begin with its digit 1,
            // 2 or 3.
            lblResultOptimizationValue.Text = Resources.Settings_Optimization1;
        }

        /// <summary>
        /// Triggered when FrmSettings is loaded.
        /// </summary>
        private void FrmSettings_Load(object sender, EventArgs e)
        {
            // Each title and section heading is rendered into its picture box. The matching labels
            // stay hidden and only supply text, colour and font.
            Program.DrawStringOnImage(Images.search_result_title, picFormTitle, lblSettings.Text, lblSettings.ForeColor, lblSettings.Font, 0, 0, 0);
            Program.DrawStringOnImage(Images.gray_section_title, picSectionTitle1, lblSectionTitle1.Text, lblSectionTitle1.ForeColor, lblSectionTitle1.Font, -1, 0, 2);
            Program.DrawStringOnImage(Images.gray_section_title, picSectionTitle2, lblSectionTitle2.Text, lblSectionTitle2.ForeColor, lblSectionTitle2.Font, -1, 0, 2);
            picDefaultMap.Image = Images.settings_default_map;
            picFavorites.Image = Images.settings_favorites;
            picHomeStation.Image = Images.settings_home_station;
            picMaxConnecting.Image = Images.settings_max_connecting;
            picOptimization.Image = Images.settings_optimization;
            defaultCity = Program.ProgramSettings.GetMap();
            // Quick-station editing starts on the default map, built from the map folder plus the
            // stored file name.
            currentCity = new City(Program.MapPath + Program.ProgramSettings.GetMap(), true);
            lblDefaultMapValue.Text = Program.ProgramSettings.GetMap();
            // A stored value outside 1 to 3 leaves the Optimization1 text set in the constructor.
            switch (Program.ProgramSettings.GetTimeOptimization())
            {
                case 1:
                {
                    lblResultOptimizationValue.Text = Resources.Settings_Optimization1;
                    break;
                }
                case 2:
                {
                    lblResultOptimizationValue.Text = Resources.Settings_Optimization2;
                    break;
                }
                case 3:
                {
                    lblResultOptimizationValue.Text = Resources.Settings_Optimization3;
                    break;
                }
            }

            lblCustomizeMapValue.Text = currentCity.MapCountryCode + " : " + currentCity.MapName;
            if (Program.ProgramSettings.GetFavorite(currentCity.MapGuid).Count == 0)
            {
                lblMyFavoritesValue.Text = Resources.Settings_None;
            }
            else
            {
                lblMyFavoritesValue.Text = Resources.Settings_ClickHereToView;
            }
            // A home station id of zero or less means none is set. Program.selectedStation is
            // reset to a None item with key 0 so the station dialog starts from a consistent
            // value.
            var homeStation = Program.ProgramSettings.GetHomeStation(currentCity.MapGuid);
            if (homeStation <= 0)
            {
                var i = new ListBoxItem(0, Resources.Settings_None, 0);
                Program.selectedStation = i;
                lblHomeStationValue.Text = Resources.Settings_None;
                return;
            }
            // The name lookup may fail or return null, and reading Name would then throw. Any
            // exception shows None for both the home station and the favorites.
            try
            {
                var i = new ListBoxItem(homeStation, currentCity.FindStationById(homeStation).Name, 0);
                Program.selectedStation = i;
                lblHomeStationValue.Text = i.Value;
            }
            catch
            {
                var i = new ListBoxItem(0, Resources.Settings_None, 0);
                Program.selectedStation = i;
                lblHomeStationValue.Text = Resources.Settings_None;
                lblMyFavoritesValue.Text = Resources.Settings_None;
            }
        }

        /// <summary>
        /// Triggered when FrmSettings is painted.
        /// </summary>
        private void FrmSettings_Paint(object sender, PaintEventArgs e)
        {
            // The whole form comes from the buffer, so painting only rebuilds and copies it.
            redraw();
        }

        /// <summary>
        /// Triggered when the mouse button is down.
        /// </summary>
        private void FrmSettings_MouseDown(object sender, MouseEventArgs e)
        {
            // A title row counts as hit when Y lies strictly between the label's Top and Top plus
            // 65 on high resolution, or 32 otherwise. For example, at low resolution the row at
            // Top 166 takes Y 167 to 197. The loop does not stop at a match, so if rows overlapped
            // the last one would win. The designed title tops are 69 or more apart, which keeps
            // the rows separate.
            var rectHeight = Program.IsHighResolution ? 65 : 32;
            foreach (Control i in Controls)
            {
                if ((i is Label) && ((string) i.Tag == "Title"))
                {
                    if ((e.Y > i.Top) && (e.Y < (i.Top + rectHeight)))
                    {
                        selectedItem = i;
                        redraw();
                    }
                }
            }
        }

        /// <summary>
        /// Redraw  the form.
        /// </summary>
        private void redraw()
        {
            // Drawing runs in two passes. The first paints the highlight and the dashed
            // separators, and the second draws the text, so the text lands on top of the green
            // fill.
            gBuffer.Clear(Color.White);

            var rectHeight = Program.IsHighResolution ? 65 : 32;
            var selectedOffset = Program.IsHighResolution ? 5 : 3;
            var gp = new Pen(Color.Gray);
            gp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            foreach (Control i in Controls)
            {
                if ((i is Label) && ((string) i.Tag == "Title"))
                {
                    if (i == selectedItem)
                    {
                        // The highlight starts a few pixels above the label and ends on its
                        // separator line. For example, at low resolution Top 166 fills from 163
                        // with height 35, down to the line at 198.
                        gBuffer.FillRectangle(new SolidBrush(Color.FromArgb(135, 193, 35)), 0, i.Top - selectedOffset,
                            Width, rectHeight + selectedOffset);
                    }
                    gBuffer.DrawLine(gp, 0, i.Top + rectHeight, Width, i.Top + rectHeight);
                }
            }
            foreach (Control i in Controls)
            {
                // Every label is drawn, hidden or not, because its text now exists only in the
                // buffer.
                if (i is Label)
                {
                    gBuffer.DrawString(i.Text, i.Font, new SolidBrush(i.ForeColor),
                        new RectangleF(i.Left, i.Top, i.Width, i.Height));
                    // A label still visible after the first redraw would paint over the buffer, so
                    // each one is hidden. Hidden labels keep the Top, Tag and Text that
                    // hit-testing and drawing rely on.
                    if (i.Visible)
                    {
                        i.Visible = false;
                    }
                }
            }
            // CreateGraphics is used rather than PaintEventArgs because redraw is also called from
            // the mouse handlers, outside any Paint event.
            var g = CreateGraphics();
            g.DrawImage(bBuffer, 0, 0);
            g.Dispose();
            gp.Dispose();
        }

        /// <summary>
        /// Triggered when the mouse button is up.
        /// </summary>
        private void FrmSettings_MouseUp(object sender, MouseEventArgs e)
        {
            // Each branch reacts to the row chosen at MouseDown, then clears the selection and
            // redraws to remove the highlight. A release with no selected row does nothing.
            if (selectedItem == lblCustomizeMapTitle)
            {
                // FrmSelectMap returns its choice through Program.selectedCity.
                var frmSelectMap = new FrmSelectMap();
                if (frmSelectMap.ShowDialog() == DialogResult.OK)
                {
                    // The old city is disposed before its reference is replaced, because nothing
                    // else releases it.
                    currentCity.Dispose();
                    currentCity = new City(Program.selectedCity, true);
                    lblCustomizeMapValue.Text = currentCity.MapCountryCode + " : " + currentCity.MapName;
                    if (Program.ProgramSettings.GetFavorite(currentCity.MapGuid).Count == 0)
                    {
                        lblMyFavoritesValue.Text = Resources.Settings_None;
                    }
                    else
                    {
                        lblMyFavoritesValue.Text = Resources.Settings_ClickHereToView;
                    }
                    var homeStation = Program.ProgramSettings.GetHomeStation(currentCity.MapGuid);
                    var station = currentCity.FindStationById(homeStation);
                    // As on load, a stored id that this city's stations lack shows None.
                    if (homeStation <= 0 || station == null)
                    {
                        var i = new ListBoxItem(0, Resources.Settings_None, 0);
                        Program.selectedStation = i;
                        lblHomeStationValue.Text = Resources.Settings_None;
                    }
                    else
                    {
                        var i = new ListBoxItem(homeStation, station.Name, 0);
                        Program.selectedStation = i;
                        lblHomeStationValue.Text = i.Value;
                    }
                }
                selectedItem = null;
                frmSelectMap.Dispose();
                redraw();
                return;
            }
            if (selectedItem == lblHomeStationTitle)
            {
                // FrmSelectStation leaves its choice in Program.selectedStation. The choice is
                // saved at once, so Cancel on this form does not undo it.
                var frmSelectStation = new FrmSelectStation(currentCity);
                if (frmSelectStation.ShowDialog() == DialogResult.OK)
                {
                    lblHomeStationValue.Text = Program.selectedStation.Value;
                    Program.ProgramSettings.SaveHomeStation(currentCity.MapGuid, Program.selectedStation.Key);
                }
                selectedItem = null;
                frmSelectStation.Dispose();
                redraw();
                return;
            }
            if (selectedItem == lblDefaultMapTitle)
            {
                var frmSelectMap = new FrmSelectMap();
                if (frmSelectMap.ShowDialog() == DialogResult.OK)
                {
                    // Each map.txt line is split on Program.DivChar and must have at least eight
                    // fields. Field 6 holds the map path and field 7 its GUID, and fields 1 and 0
                    // are shown as "1 : 0". Every matching line overwrites the previous one, so
                    // the last match wins. If nothing matches, the earlier default stays.
                    var mapSettings = new StreamReader(Program.MapPath + "map.txt");
                    while (!mapSettings.EndOfStream)
                    {
                        var settingsArray = mapSettings.ReadLine().Split(Program.DivChar);
                        if (settingsArray[6].EndsWith(Program.selectedCity, StringComparison.OrdinalIgnoreCase))
                        {
                            // Only the file name after the last backslash or slash is kept, e.g.
                            // "maps\\abc.map" gives "abc.map".
                            defaultCity = settingsArray[6].Substring(settingsArray[6].LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                            defaultCityGuid = settingsArray[7];
                            lblDefaultMapValue.Text = settingsArray[1] + " : " + settingsArray[0];
                        }
                    }
                    mapSettings.Close();
                }
                selectedItem = null;
                frmSelectMap.Dispose();
                redraw();
                return;
            }
            if (selectedItem == lblMyFavoritesTitle)
            {
                // The favorites label is refreshed from the stored count whatever the dialog
                // returned, because the dialog may have added or removed favorites.
                var frmFavorites = new FrmFavorites(true, currentCity, false);
                frmFavorites.ShowDialog();
                if (Program.ProgramSettings.GetFavorite(currentCity.MapGuid).Count != 0)
                {
                    lblMyFavoritesValue.Text = Resources.Settings_ClickHereToView;
                }
                else
                {
                    lblMyFavoritesValue.Text = Resources.Settings_None;
                }
                selectedItem = null;
                frmFavorites.Dispose();
                redraw();
                return;
            }
            if (selectedItem == lblResultOptimizationTitle)
            {
                // The level moves 1 to 2 to 3 and back to 1. For example, text starting with "3"
                // gives 4, which wraps to 1. It is saved only in Closing.
                var currentOptimization = int.Parse(lblResultOptimizationValue.Text.Substring(0, 1));
                currentOptimization++;
                if (currentOptimization > 3)
                {
                    currentOptimization = 1;
                }

                switch (currentOptimization)
                {
                    case 1:
                    {
                        lblResultOptimizationValue.Text = Resources.Settings_Optimization1;
                        break;
                    }
                    case 2:
                    {
                        lblResultOptimizationValue.Text = Resources.Settings_Optimization2;
                        break;
                    }
                    case 3:
                    {
                        lblResultOptimizationValue.Text = Resources.Settings_Optimization3;
                        break;
                    }
                }
                selectedItem = null;
                redraw();
                return;
            }
        }

        /// <summary>
        /// Triggered when the menu item 'Cancel' is selected.
        /// </summary>
        private void mnuMainCancel_Click(object sender, EventArgs e)
        {
            // Closing reads the flag, so it must be set before Close is called.
            cancel = true;
            Close();
        }

        /// <summary>
        /// Triggered when the menu item 'Save' is selected.
        /// </summary>
        private void mnuMainSave_Click(object sender, EventArgs e)
        {
            cancel = false;
            Close();
        }

        /// <summary>
        /// Triggered when FrmSettings is closed.
        /// </summary>
        private void FrmSettings_Closing(object sender, CancelEventArgs e)
        {
            // The city and both buffers are released on every close, saved or cancelled.
            if (currentCity != null)
            {
                currentCity.Dispose();
            }
            bBuffer.Dispose();
            gBuffer.Dispose();
            if (cancel == false)
            {
                // defaultCity is either the loaded value or the last one picked. The level is read
                // again from the first character of the label text.
                Program.ProgramSettings.SaveMap(defaultCity, defaultCityGuid);
                Program.ProgramSettings.SaveTimeOptimization(short.Parse(lblResultOptimizationValue.Text.Substring(0, 1)));
            }
        }
    }
}
