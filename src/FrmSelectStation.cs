/*
 * A dialog that finds a station of the given city as the user types and closes with OK once a
 * listed station is accepted. Each keystroke rebuilds the list from one bucket of the city's
 * stations, keeping those whose name or key matches the typed text. Accepting an item writes its
 * name back into the box, records it in Program.selectedStation and sets DialogResult. Any close
 * without an accepted item becomes Cancel, and Closed empties the box for the next use. Resizing
 * redraws the search bar behind the box from three images, at half size on screens that are not
 * high resolution.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace branenor.CityAdvisor
{
    public class FrmSelectStation : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuCancel;
        public System.Windows.Forms.TextBox txtStationName;
        private Color HighLightColor = Color.FromArgb(255, 201, 14);
        /// <summary>
        /// Set only when an item is accepted and cleared by every text change; Closing reports
        /// Cancel while it is null.
        /// </summary>
        private ListBoxItem selectedStation = null;
        /// <summary>
        /// Destination rectangles for the three search bar images, recomputed on each resize.
        /// </summary>
        private Rectangle searchbar_back_dest;
        private Rectangle searchbar_left_dest;
        private Rectangle searchbar_right_dest;

        private ListBox lstStation;

        public Microsoft.WindowsCE.Forms.InputPanel IMPanel;

        /// <summary>
        /// Raised around writes to the box made by the code itself, so TextChanged skips its
        /// search; TextChanged clears it again.
        /// </summary>
        private bool stopSearch;
        /// <summary>
        /// Length of the text the user typed for the last search, used to highlight the part the
        /// accepted name adds.
        /// </summary>
        private int inputCharLength;
        private City currentCity;
        private System.Windows.Forms.PictureBox picBackground;
        private Image background = null;

        public FrmSelectStation(City city)
        {
            //
            // Required for Windows Form Designer support
            //
            currentCity = city;
            InitializeComponent();

            // Built here rather than in InitializeComponent; its dock and height are set in
            // picBackground_Resize.
            lstStation = new ListBox();
            this.lstStation.SelectedIndexChanged += new System.EventHandler(this.lstStation_SelectedIndexChanged);
            this.Controls.Add(lstStation);
        }
        #region Event Stub

        private void lstStation_SelectedIndexChanged(object sender, System.EventArgs e) {
            try {
                ListBoxItem itemSelected = lstStation.SelectedItem();
                // Keeps the write to Text on the next line from starting a new search.
                this.stopSearch = true;
                this.txtStationName.Text = itemSelected.Value;
                // Selects only the added tail: typing "Cen" then accepting "Central" selects from
                // 3 for 4 characters, highlighting "tral".
                this.txtStationName.Select(inputCharLength, txtStationName.Text.Length - inputCharLength);
                Program.selectedStation = itemSelected;
                this.selectedStation = itemSelected;
                // Setting DialogResult on a form shown with ShowDialog closes it.
                this.DialogResult = DialogResult.OK;
            }
            // With nothing selected the name is not set, so the next keystroke is searched again.
            catch { this.stopSearch = false; }
        }

        private void mnuCancel_Click(object sender, System.EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion


        private void FrmSelectStation_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // A close by any other route, such as the window's close button, is reported as
            // Cancel.
            if (DialogResult == DialogResult.Cancel || selectedStation == null) {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void txtStationName_TextChanged(object sender, System.EventArgs e) {
            // Searches only for text the user typed and only when the box is not empty.
            if (!stopSearch && txtStationName.Text != string.Empty) {
                inputCharLength = txtStationName.Text.Length;
                lstStation.ClearItem();

                // Only the bucket Program.GetStationIndex picks for the typed text is scanned, and
                // that bucket may be null.
                System.Collections.Generic.List<TransportStation> myCityNamelist =
                    currentCity.StationArrays[Program.GetStationIndex(txtStationName.Text)];
                if (myCityNamelist != null)
                    foreach (TransportStation myStation in myCityNamelist) {
                        try {
                            // A station matches when Program.StringCompare returns 0 against
                            // either its name or its key.
                            if (Program.StringCompare(myStation.Name, txtStationName.Text) == 0 ||
                                Program.StringCompare(myStation.Key, txtStationName.Text) == 0) {
                                lstStation.AddItem(myStation.Id, myStation.Name, myStation.StationType);
                            }
                        }
                        catch { }
                    }
                lstStation.Refresh();
                // A new search drops any earlier pick, so closing now gives Cancel.
                this.selectedStation = null;
            }
            else {
                lstStation.ClearItem();
                lstStation.Refresh();
                this.selectedStation = null;
            }
            // Cleared here so the next keystroke is searched.
            stopSearch = false;
        }

        private void txtStationName_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Up) {
                // Up and Down move the list selection one step.
                this.lstStation.SelectedIndex = lstStation.SelectedIndex - 1;
            }
            else if (e.KeyCode == Keys.Down) {
                this.lstStation.SelectedIndex = lstStation.SelectedIndex + 1;
            }
            else if (e.KeyCode == Keys.Return) {
                // Enter accepts the current selection; with nothing selected the handler throws
                // and its catch leaves the dialog open.
                this.lstStation_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// With KeyPreview set, the form sees Return wherever the focus is.
        /// </summary>
        private void FrmSelectStation_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                this.lstStation_SelectedIndexChanged(null, null);
            }
        }

        private void txtStationName_GotFocus(object sender, System.EventArgs e) {
            // Shows the soft input panel while the box has focus; LostFocus hides it again.
            IMPanel.Enabled = true;
        }

        private void txtStationName_LostFocus(object sender, System.EventArgs e) {
            IMPanel.Enabled = false;
        }

        private void FrmSelectStation_Closed(object sender, System.EventArgs e) {
            // Clears the box without running a search, so the form opens empty next time, with
            // typing going into the box.
            stopSearch = true;
            txtStationName.Text = "";
            stopSearch = false;
            this.ActiveControl = txtStationName;
        }

        private void picBackground_Resize(object sender, System.EventArgs e) {
            // High resolution screens draw the images at full size, others at half: a bar image 70
            // px tall gives a 35 px bar.
            searchbar_back_dest = (Program.IsHighResolution) ?
                new Rectangle(0, 0, Screen.PrimaryScreen.WorkingArea.Width, Images.search_bar_back.Height) :
                new Rectangle(0, 0, Screen.PrimaryScreen.WorkingArea.Width, Images.search_bar_back.Height / 2);

            searchbar_left_dest = (Program.IsHighResolution) ?
                new Rectangle(0, 0, Images.search_bar_left.Width, Images.search_bar_left.Height) :
                new Rectangle(0, 0, Images.search_bar_left.Width / 2, Images.search_bar_left.Height / 2);

            // The right piece is pinned to the right edge: on a 240 px wide screen a piece drawn
            // 20 px wide starts at x 220.
            searchbar_right_dest = (Program.IsHighResolution) ?
                new Rectangle(Screen.PrimaryScreen.WorkingArea.Width - Images.search_bar_right.Width, 0,
                    Images.search_bar_right.Width, Images.search_bar_right.Height) :
                new Rectangle(Screen.PrimaryScreen.WorkingArea.Width - Images.search_bar_right.Width / 2, 0,
                    Images.search_bar_right.Width / 2, Images.search_bar_right.Height / 2);


            // Resize can run during InitializeComponent, before the constructor creates the list.
            if (lstStation != null) {
                lstStation.Dock = DockStyle.Bottom;
                // Leaves room above the list for the search bar: 70 px high resolution, 35 px
                // otherwise. The client height leaves out the window's frame and menu bar.
                lstStation.Height = this.ClientSize.Height - (Program.IsHighResolution ? 70 : 35);
            }
            // Lets the box fill the gap between the left and right end pieces.
            txtStationName.Width = this.Width - searchbar_left_dest.Width - searchbar_right_dest.Width;

            // Each resize builds a new bitmap, so the one shown before is freed first.
            if (background != null)
                background.Dispose();

            background = (Program.IsHighResolution) ?
                new Bitmap(this.Width, Images.search_bar_back.Height) :
                new Bitmap(this.Width, Images.search_bar_back.Height / 2);
            // The three pieces are drawn once into one bitmap, which the picture box then shows.
            Graphics g = Graphics.FromImage(background);
            g.DrawImage(Images.search_bar_back, searchbar_back_dest,
                new Rectangle(0, 0, Images.search_bar_back.Width, Images.search_bar_back.Height), GraphicsUnit.Pixel);
            g.DrawImage(Images.search_bar_left, searchbar_left_dest,
                new Rectangle(0, 0, Images.search_bar_left.Width, Images.search_bar_left.Height), GraphicsUnit.Pixel);
            g.DrawImage(Images.search_bar_right, searchbar_right_dest,
                new Rectangle(0, 0, Images.search_bar_right.Width, Images.search_bar_right.Height), GraphicsUnit.Pixel);

            g.Dispose();
            picBackground.Image = background;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.txtStationName = new System.Windows.Forms.TextBox();
            this.IMPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.picBackground = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // txtStationName
            // 
            this.txtStationName.AcceptsReturn = true;
            this.txtStationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStationName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txtStationName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStationName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.txtStationName.ForeColor = System.Drawing.Color.Black;
            this.txtStationName.Location = new System.Drawing.Point(34, 8);
            this.txtStationName.Name = "txtStationName";
            this.txtStationName.Size = new System.Drawing.Size(200, 23);
            this.txtStationName.TabIndex = 1;
            this.txtStationName.WordWrap = false;
            this.txtStationName.TextChanged += new System.EventHandler(this.txtStationName_TextChanged);
            this.txtStationName.GotFocus += new System.EventHandler(this.txtStationName_GotFocus);
            this.txtStationName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStationName_KeyDown);
            this.txtStationName.LostFocus += new System.EventHandler(this.txtStationName_LostFocus);
            // 
            // IMPanel
            // 
            this.IMPanel.Enabled = true;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
            // 
            // picBackground
            // 
            this.picBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picBackground.Location = new System.Drawing.Point(0, 0);
            this.picBackground.Name = "picBackground";
            this.picBackground.Size = new System.Drawing.Size(240, 35);
            this.picBackground.Resize += new System.EventHandler(this.picBackground_Resize);
            // 
            // FrmSelectStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtStationName);
            this.Controls.Add(this.picBackground);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "FrmSelectStation";
            this.Text = "City Advisor";
            this.Closed += new System.EventHandler(this.FrmSelectStation_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSelectStation_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSelectStation_KeyDown);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
