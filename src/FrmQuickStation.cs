/*
 * Shows a menu of six picture buttons and closes as soon as one is clicked, leaving that button's
 * code in ReturnValue. Load draws each localized caption onto the button's normal image through
 * Program.DrawStringOnImage. MouseDown redraws the button with its selected image and puts a hint
 * in the bottom bar; MouseUp restores the normal image and empties the bar. Resize places the six
 * buttons in a grid chosen by screen resolution and orientation, and the Return key closes the
 * form without touching ReturnValue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace branenor.CityAdvisor
{
    public partial class FrmQuickStation : Form
    {
        /// <summary>
        /// The caller reads this after the form closes: 0 return, 1 from home, 2 to home, 3
        /// favourite, 4 tourist site, 5 reverse trip. Each button's Click handler sets its code
        /// just before closing. When the form closes by the Return key or its close box, no code
        /// is set here, and the caller sees the 0 it set before opening the form.
        /// </summary>
        public int ReturnValue;

        public FrmQuickStation()
        {
            // The designer creates the picture boxes without images, so the buttons are blank
            // until Load draws onto them.
            InitializeComponent();
        }

        private void FrmQuickStation_Load(object sender, EventArgs e)
        {
            // Every call here and in the MouseDown and MouseUp handlers passes the same color,
            // font and trailing 0, 1, 3. The caption therefore lands in the same place on the
            // normal and selected images and does not jump when a button is pressed.
            Program.DrawStringOnImage(Images.quick_station_fromhome, btnFromHome, Properties.Resources.Main_From_Home,
                Color.Black, this.Font, 0, 1, 3);
            Program.DrawStringOnImage(Images.quick_station_tohome, btnToHome, Properties.Resources.Main_To_Home,
                Color.Black, this.Font, 0, 1, 3);
            Program.DrawStringOnImage(Images.quick_station_tourist, btnToTourists, Properties.Resources.Main_Tourist_Sites,
                Color.Black, this.Font, 0, 1, 3);
            Program.DrawStringOnImage(Images.quick_station_reversetrip, btnReverseTrip,
                Properties.Resources.Main_Reverse_Trip, Color.Black, this.Font, 0, 1, 3);
            Program.DrawStringOnImage(Images.quick_station_return, btnReturn, Properties.Resources.Main_Return,
                Color.Black, this.Font, 0, 1, 3);
            Program.DrawStringOnImage(Images.quick_station_favorites, btnToFavorite,
                Properties.Resources.Main_My_Favorites, Color.Black, this.Font, 0, 1, 3);

            // This replaces the fixed designer title with the resource string, so the title comes
            // from the same resources as the button captions.
            lblTitle.Text = Properties.Resources.Main_Quick_Stations;
            // This hint stays only until the first MouseUp, because every MouseUp handler empties
            // the bar and nothing sets this text again.
            lblInformation.Text = Properties.Resources.Info_HoldShowInfo;
        }

        #region MouseDown Events
        /// <summary>
        /// The six MouseDown handlers share one pattern: swap in the _selected image with the same
        /// caption, then describe the action in the bottom bar. A new button needs a matching
        /// MouseDown, MouseUp and Click handler, and the designer must wire all three.
        /// </summary>
        private void btnFromHome_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_fromhome_selected, btnFromHome, 
                Properties.Resources.Main_From_Home, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Set_Home_As_Departure;
        }

        private void btnToHome_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_tohome_selected, btnToHome, 
                Properties.Resources.Main_To_Home, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Set_Home_As_Destination;
        }

        private void btnToFavorite_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_favorites_selected, btnToFavorite, 
                Properties.Resources.Main_My_Favorites, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Go_To_Favorite_Station;
        }

        private void btnToTourists_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_tourist_selected, btnToTourists, 
                Properties.Resources.Main_Tourist_Sites, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Go_To_Tourist_Site;
        }

        private void btnReverseTrip_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_reversetrip_selected, btnReverseTrip, 
                Properties.Resources.Main_Reverse_Trip, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Calculate_Reverse_Trip;
        }

        private void btnReturn_MouseDown(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_return_selected, btnReturn, 
                Properties.Resources.Main_Return, Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = Properties.Resources.Main_Return_To_Mainform;
        }
        #endregion

        #region MouseUp Events
        /// <summary>
        /// The six MouseUp handlers redraw the same normal image and caption that Load used,
        /// undoing the pressed look, and clear the hint so the bar is empty again.
        /// </summary>
        private void btnFromHome_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_fromhome, btnFromHome, Properties.Resources.Main_From_Home,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }

        private void btnToHome_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_tohome, btnToHome, Properties.Resources.Main_To_Home,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }

        private void btnToFavorite_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_favorites, btnToFavorite, Properties.Resources.Main_My_Favorites,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }

        private void btnToTourists_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_tourist, btnToTourists, Properties.Resources.Main_Tourist_Sites,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }

        private void btnReverseTrip_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_reversetrip, btnReverseTrip, Properties.Resources.Main_Reverse_Trip,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }

        private void btnReturn_MouseUp(object sender, MouseEventArgs e)
        {
            Program.DrawStringOnImage(Images.quick_station_return, btnReturn, Properties.Resources.Main_Return,
                Color.Black, this.Font, 0, 1, 3);
            lblInformation.Text = "";
        }
        #endregion

        /// <summary>
        /// Only the buttons' locations change; their 85x45 size from the designer is left as it is.
        /// The layout is chosen from the primary screen's working area, not from the form's own
        /// client size.
        /// </summary>
        private void FrmQuickStation_Resize(object sender, EventArgs e)
        {
            int nWidth, nHeight;
            Rectangle rect = Screen.PrimaryScreen.WorkingArea;
            nWidth = rect.Width;
            nHeight = Screen.PrimaryScreen.WorkingArea.Height;

            // Each high-resolution coordinate is exactly double its low-resolution twin. For
            // example, the portrait From Home button sits at (50, 112) against (25, 56), and the
            // landscape Return button at (430, 210) against (215, 105).
            if (Program.IsHighResolution)
            {
                // When the area is wider than it is tall, the buttons form three columns and two
                // rows; otherwise they form two columns and three rows. A square area takes the
                // portrait branch because the test is strict.
                if (nWidth > nHeight)
                {
                    btnFromHome.Location = new Point(30, 90);
                    btnToHome.Location = new Point(230, 90);
                    btnToFavorite.Location = new Point(430, 90);
                    btnToTourists.Location = new Point(30, 210);
                    btnReverseTrip.Location = new Point(230, 210);
                    btnReturn.Location = new Point(430, 210);
                }
                else
                {
                    btnFromHome.Location = new Point(50, 112);
                    btnToHome.Location = new Point(262, 112);
                    btnToFavorite.Location = new Point(50, 250);
                    btnToTourists.Location = new Point(262, 250);
                    btnReverseTrip.Location = new Point(50, 388);
                    btnReturn.Location = new Point(262, 388);
                }
            }
            else
            {
                if (nWidth > nHeight)
                {
                    // The low-resolution landscape columns start 100 px apart at x 15, 115 and
                    // 215. With 85 px buttons this leaves 15 px gaps, and the rows sit at y 45 and
                    // 105.
                    btnFromHome.Location = new Point(15, 45);
                    btnToHome.Location = new Point(115, 45);
                    btnToFavorite.Location = new Point(215, 45);
                    btnToTourists.Location = new Point(15, 105);
                    btnReverseTrip.Location = new Point(115, 105);
                    btnReturn.Location = new Point(215, 105);
                }
                else
                {
                    // These portrait positions are the same as the ones set in the designer, so on
                    // a low-resolution portrait screen a resize leaves the layout unchanged.
                    btnFromHome.Location = new Point(25, 56);
                    btnToHome.Location = new Point(131, 56);
                    btnToFavorite.Location = new Point(25, 125);
                    btnToTourists.Location = new Point(131, 125);
                    btnReverseTrip.Location = new Point(25, 194);
                    btnReturn.Location = new Point(131, 194);
                }
            }
        }

        private void FrmQuickStation_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form gets this key even when a child
            // control has focus.
            if (e.KeyCode == Keys.Return)
                this.Close();
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Writing 0 explicitly means a form instance that is shown again after another choice
            // still reports a return here. Each Click handler sets its code before calling Close,
            // so the value is already in place when the form finishes closing.
            this.ReturnValue = 0;
            this.Close();
        }

        private void btnReverseTrip_Click(object sender, EventArgs e)
        {
            this.ReturnValue = 5;
            this.Close();
        }

        private void btnToTourists_Click(object sender, EventArgs e)
        {
            this.ReturnValue = 4;
            this.Close();
        }

        private void btnToFavorite_Click(object sender, EventArgs e)
        {
            this.ReturnValue = 3;
            this.Close();
        }

        private void btnToHome_Click(object sender, EventArgs e)
        {
            this.ReturnValue = 2;
            this.Close();
        }

        private void btnFromHome_Click(object sender, EventArgs e)
        {
            this.ReturnValue = 1;
            this.Close();
        }
    }
}
