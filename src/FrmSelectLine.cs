/*
 * Shows a dialog with one logo tile for each distinct transport line name in the current city.
 * Tapping a tile makes that line the one the search avoids, then closes the dialog with OK. The
 * load handler fills the list view, the `lines` names and the image list together, so position i
 * refers to the same line in all three, and selection depends on that. Selection stores the name,
 * logo and name hash in Program and replaces SearchEngine's avoided-line set with just this line.
 * Cancel closes the dialog without changing any of them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace branenor.CityAdvisor
{
    public class FrmSelectLine : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem mnuView;
        private MenuItem mnuCancel;
        private Panel pnlTitle;
        private Label lblTitle;
        private ListView lvLines;
        /// <summary>
        /// Position of the last tapped tile, used as an index into `lines`, `il.Images` and
        /// `lvLines.Items` alike.
        /// </summary>
        private int selectedIndex;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // `il` is created in a field initializer rather than in `components`, so it has to be
            // disposed separately here.
            if (disposing)
                il.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnuView = new MenuItem();
            this.mnuCancel = new MenuItem();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvLines = new System.Windows.Forms.ListView();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuView);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuView
            // 
            this.mnuView.Text = "View";
            this.mnuView.Click += new System.EventHandler(this.mnuView_Click);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(240, 30);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblTitle.Font = new System.Drawing.Font(Program.font, 11F, System.Drawing.FontStyle.Regular);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 24);
            this.lblTitle.Text = "Select lines";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lvLines
            // 
            this.lvLines.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLines.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvLines.Location = new System.Drawing.Point(-1, 30);
            this.lvLines.Name = "lvLines";
            this.lvLines.Size = new System.Drawing.Size(242, 238);
            this.lvLines.TabIndex = 2;
            this.lvLines.SelectedIndexChanged += new System.EventHandler(this.lvLines_SelectedIndexChanged);
            // 
            // FrmSelectLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lvLines);
            this.Controls.Add(this.pnlTitle);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSelectLine";
            this.Text = "City Advisor";
            this.Load += new System.EventHandler(this.FrmSelectLine_Load);
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        private System.Windows.Forms.ImageList il = new System.Windows.Forms.ImageList();
        public FrmSelectLine()
        {
            InitializeComponent();
        }

        private void FrmSelectLine_Load(object sender, EventArgs e)
        {
            il.ImageSize = new System.Drawing.Size(100, 48);
            this.lvLines.SmallImageList = il;
            this.lvLines.LargeImageList = il;
            foreach (TransportLine line in Program.currentCity.TransportLines.Values)
            {
                // If two lines share a Name, only the first one met gets a tile, and a line
                // without a logo is never listed.
                if (!lines.Contains(line.Name) && line.Logo != null)
                {
                    lines.Add(line.Name);
                    il.Images.Add(line.Logo);
                    System.Windows.Forms.ListViewItem lv = new System.Windows.Forms.ListViewItem();
                    // The new image is always last, so item i shows image i.
                    lv.ImageIndex = il.Images.Count-1;
                    // A single space stands in for the label, so only the logo is shown.
                    lv.Text = " ";
                    lvLines.Items.Add(lv);
                    lv.Tag=line;
                }
            }
        }
        private void mnuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void lvLines_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This event also fires when a tile is deselected, and then the count is 0.
            if (this.lvLines.SelectedIndices.Count > 0)
            {
                selectedIndex = this.lvLines.SelectedIndices[0];
                Program.AvoidLine = lines[selectedIndex];
                Program.AvoidLineImage = il.Images[selectedIndex];
                TransportLine line = (TransportLine)this.lvLines.Items[selectedIndex].Tag;
                Program.AvoidLineHash = line.NameHash;
                // Clearing first means at most one line is avoided, and Add never meets a
                // duplicate key.
                SearchEngine.AvoidedLines.Clear();
                SearchEngine.AvoidedLines.Add(Program.AvoidLineHash, line);
                this.DialogResult = DialogResult.OK;
            }
        }

        private void mnuView_Click(object sender, EventArgs e)
        {
            // Cycles LargeIcon to SmallIcon to List and back; any other view is left unchanged.
            switch (lvLines.View)
            {
                case View.LargeIcon:
                    lvLines.View = View.SmallIcon;
                    break;
                case View.SmallIcon:
                    lvLines.View = View.List;
                    break;
                case View.List:
                    lvLines.View = View.LargeIcon;
                    break;
            }
        }
    }
}
