/*
 * Shows a city's favourite stations, read from Program.ProgramSettings by the city's MapGuid, and
 * lets the user either pick one or edit the list. With editing off, the toolbar is hidden and
 * clicking a row confirms at once. With editing on, the toolbar adds a station through
 * FrmSelectStation, removes the selected row or clears all rows, and closing the form saves the
 * list's keys back under the same MapGuid. Either way the selected row is handed back in
 * Program.selectedStation with DialogResult OK, or the form closes with Cancel if nothing is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace branenor.CityAdvisor
{
    public class FrmFavorites : Form
    {
        City currentCity;

        /// <summary>
        /// Edit mode shows the toolbar and saves the list on close; the constructor also turns it
        /// on when no favorites are stored or a station lookup throws.
        /// </summary>
        bool enableEdit;
        /// <summary>
        /// Created here rather than in InitializeComponent: the constructor adds it to Controls and
        /// FrmFavorites_Resize sets its bounds.
        /// </summary>
        ListBox lstStations = new ListBox();

        private System.ComponentModel.IContainer components = null;
        private Panel pnlToolbar;
        private PictureBox picClear;
        private PictureBox picRemove;
        private PictureBox picAdd;
        private PictureBox picConfirm;
        private PictureBox picToolBar;

        public FrmFavorites(bool enable, City _city, bool showtip)
        {
            InitializeComponent();

            this.currentCity = _city;
            this.enableEdit = enable;

            this.Controls.Add(lstStations);
            lstStations.SelectedIndexChanged += new EventHandler(lstStations_SelectedIndexChanged);

            // Favorites are stored per map as a list of station ids, keyed by the city's MapGuid.
            List<short> favorite = Program.ProgramSettings.GetFavorite(currentCity.MapGuid);
            if (favorite == null || favorite.Count == 0)
            {
                if (showtip)
                {
                    MessageBox.Show(Properties.Resources.Favorites_Not_Defined);
                }
                enableEdit = true;
                // Returning here skips the lookup loop, so the list starts empty for the user to
                // fill.
                return;
            }
            TransportStation station; 
            foreach (short StationId in favorite)
            {
                try
                {
                    station = currentCity.FindStationById(StationId);
                    // Stations with an empty name, and ids this city no longer has, are not listed.
                    if (station != null && station.Name != string.Empty)
                    {
                        lstStations.AddItem(station.Id, station.Name,0);
                    }
                }
                catch
                {
                    // Any other failure empties the list and forces editing on. Later ids in the
                    // loop are still looked up.
                    MessageBox.Show(Properties.Resources.Favorites_Not_Defined);
                    enableEdit = true;
                    lstStations.ClearItem();
                }              
            }
            lstStations.Refresh();
        }

        private void FrmFavorites_Load(object sender, EventArgs e)
        {
            // Button images are loaded only in edit mode; otherwise the whole toolbar is hidden
            // and Resize gives the list the full height.
            if (enableEdit)
            {
                this.picAdd.Image = Images.favorites_button_add;
                this.picClear.Image = Images.favorites_button_clear;
                this.picRemove.Image = Images.favorites_button_remove;
                this.picToolBar.Image = Images.favorites_toolbar;
                this.picConfirm.Image = Images.favorites_button_ok;

            }
            else
            {
                this.pnlToolbar.Visible = false;
            }
        }

        void lstStations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEdit)
            {
                // With no toolbar there is no confirm button, so choosing a row confirms at once:
                // picConfirm_MouseUp stores the row, sets OK and closes, and the null arguments
                // are fine because it reads neither.
                picConfirm_MouseUp(null, null);
            }
        }

        private void picRemove_MouseDown(object sender, MouseEventArgs e)
        {
            // Each MouseDown shows the pressed image; the matching MouseUp restores the normal
            // image before acting.
            this.picRemove.Image = Images.favorites_button_remove_selected;
        }

        private void picRemove_MouseUp(object sender, MouseEventArgs e)
        {
            this.picRemove.Image = Images.favorites_button_remove;
            if (lstStations.SelectedItem() != null)
            {
                lstStations.RemoveItem(lstStations.SelectedItem());
            }
        }

        private void picAdd_MouseDown(object sender, MouseEventArgs e)
        {
            this.picAdd.Image = Images.favorites_button_add_selected;

        }

        private void picAdd_MouseUp(object sender, MouseEventArgs e)
        {
            this.picAdd.Image = Images.favorites_button_add;
            if (currentCity == null)
            {
                return;
            }

            // A picker of its own lists the stations of the city being edited; the one shared
            // through Program lists the loaded map's. The chosen station comes back in
            // Program.selectedStation.
            FrmSelectStation frmSelectStation = new FrmSelectStation(currentCity);
            if (frmSelectStation.ShowDialog() == DialogResult.OK)
            {
                lstStations.AddItem(Program.selectedStation.Key, Program.selectedStation.Value, 0);
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            frmSelectStation.Dispose();

        }

        private void picClear_MouseDown(object sender, MouseEventArgs e)
        {
            this.picClear.Image = Images.favorites_button_clear_selected;

        }

        private void picClear_MouseUp(object sender, MouseEventArgs e)
        {
            this.picClear.Image = Images.favorites_button_clear;
            // Button2 makes No the default answer, so pressing Enter keeps the list.
            if (MessageBox.Show(Properties.Resources.Confirm_Clear_Favorites,
                 Properties.Resources.Confirm, 
                 MessageBoxButtons.YesNo, 
                 MessageBoxIcon.Question, 
                 MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                lstStations.ClearItem();
            }
        }

        private void picConfirm_MouseDown(object sender, MouseEventArgs e)
        {
            this.picConfirm.Image = Images.favorites_button_ok_selected;
        }

        private void picConfirm_MouseUp(object sender, MouseEventArgs e)
        {
            this.picConfirm.Image = Images.favorites_button_ok;
            // Confirming with nothing selected closes with Cancel instead of keeping the form
            // open.
            if (lstStations.SelectedItem() != null)
            {
                Program.selectedStation = lstStations.SelectedItem();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void FrmFavorites_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Runs on every close, whether through the confirm button, a row click or the window
            // itself, so edits are saved even when the dialog ends with Cancel.
            if (enableEdit)
            {
                Program.ProgramSettings.SaveFavorite(currentCity.MapGuid, lstStations.GetItemsKey());
            }
            // The result is worked out again here so that a close which skips picConfirm_MouseUp
            // still reports the selected row; after picConfirm_MouseUp it sets the same values.
            if (lstStations.SelectedItem() != null)
            {
                Program.selectedStation = lstStations.SelectedItem();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void FrmFavorites_Resize(object sender, EventArgs e)
        {
            this.lstStations.Left = 0;
            this.lstStations.Top = 0;
            this.lstStations.Width = this.ClientSize.Width;

            if (enableEdit)
            {
                // The toolbar panel is 38 high and anchored to the bottom, so with the designer's
                // 294-high client area the list gets 294 - 38 = 256 and ends where the panel
                // starts at y 256.
                this.lstStations.Height = this.ClientSize.Height - this.pnlToolbar.Height;
            }
            else
            {
                this.lstStations.Height = this.ClientSize.Height ;
            }
        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 240 by 38 toolbar over a stretched background image: Add, Remove and Clear sit
        /// at x 0, 35 and 70, and Confirm sits at 205 so its 35-pixel width ends at the right edge;
        /// FrmFavorites_Load sets the images.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlToolbar = new Panel();
            this.picClear = new PictureBox();
            this.picRemove = new PictureBox();
            this.picAdd = new PictureBox();
            this.picToolBar = new PictureBox();
            this.picConfirm = new PictureBox();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlToolbar.Controls.Add(this.picConfirm);
            this.pnlToolbar.Controls.Add(this.picClear);
            this.pnlToolbar.Controls.Add(this.picRemove);
            this.pnlToolbar.Controls.Add(this.picAdd);
            this.pnlToolbar.Controls.Add(this.picToolBar);
            this.pnlToolbar.Location = new Point(0, 256);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new Size(240, 38);
            // 
            // picClear
            // 
            this.picClear.Anchor = AnchorStyles.Left;
            this.picClear.Location = new Point(70, 3);
            this.picClear.Name = "picClear";
            this.picClear.Size = new Size(35, 35);
            this.picClear.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picClear.MouseDown += new MouseEventHandler(this.picClear_MouseDown);
            this.picClear.MouseUp += new MouseEventHandler(this.picClear_MouseUp);
            // 
            // picRemove
            // 
            this.picRemove.Anchor = AnchorStyles.Left;
            this.picRemove.Location = new Point(35, 3);
            this.picRemove.Name = "picRemove";
            this.picRemove.Size = new Size(35, 35);
            this.picRemove.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picRemove.MouseDown += new MouseEventHandler(this.picRemove_MouseDown);
            this.picRemove.MouseUp += new MouseEventHandler(this.picRemove_MouseUp);
            // 
            // picAdd
            // 
            this.picAdd.Anchor = AnchorStyles.Left;
            this.picAdd.Location = new Point(0, 3);
            this.picAdd.Name = "picAdd";
            this.picAdd.Size = new Size(35, 35);
            this.picAdd.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picAdd.MouseDown += new MouseEventHandler(this.picAdd_MouseDown);
            this.picAdd.MouseUp += new MouseEventHandler(this.picAdd_MouseUp);
            // 
            // picToolBar
            // 
            this.picToolBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picToolBar.Location = new Point(0, 0);
            this.picToolBar.Name = "picToolBar";
            this.picToolBar.Size = new Size(240, 38);
            this.picToolBar.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // picConfirm
            // 
            this.picConfirm.Anchor = AnchorStyles.Right;
            this.picConfirm.Location = new Point(205, 3);
            this.picConfirm.Name = "picConfirm";
            this.picConfirm.Size = new Size(35, 35);
            this.picConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picConfirm.MouseDown += new MouseEventHandler(this.picConfirm_MouseDown);
            this.picConfirm.MouseUp += new MouseEventHandler(this.picConfirm_MouseUp);
            // 
            // FrmFavorites
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.pnlToolbar);
            this.Name = "FrmFavorites";
            this.Text = "City Advisor";
            this.Load += new EventHandler(this.FrmFavorites_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmFavorites_Closing);
            this.Resize += new EventHandler(this.FrmFavorites_Resize);
            this.pnlToolbar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
