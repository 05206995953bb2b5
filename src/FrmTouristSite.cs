using System;
using System.Drawing;
using System.Windows.Forms;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// Shows one tourist site and lets the user take it as departure or destination. The choice
    /// is handed back in Program.SetTouristSiteAs: 1 departure, 2 destination.
    /// </summary>
    public class FrmTouristSite : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.Label lblFree;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuDestination;
        private System.Windows.Forms.MenuItem mnuMenu;
        private System.Windows.Forms.MenuItem mnuDeparture;
        private System.Windows.Forms.MenuItem mnuCancel;

        public FrmTouristSite(TouristSite site)
        {
            InitializeComponent();
            // A page left without Departure or Destination hands on no earlier choice.
            Program.SetTouristSiteAs = 0;

            this.lblTitle.Text = site.SiteName;
            this.lblDescription.Text = site.SiteDescription;
            this.lblUrl.Text = site.SiteUrl;
            // A non-zero IsFree means the site can be visited for free.
            this.lblFree.Text = site.IsFree != 0 ? "Free entry" : "Entry fee";
        }

        private void mnuDeparture_Click(object sender, EventArgs e)
        {
            Program.SetTouristSiteAs = 1;
            this.DialogResult = DialogResult.OK;
        }

        private void mnuDestination_Click(object sender, EventArgs e)
        {
            Program.SetTouristSiteAs = 2;
            this.DialogResult = DialogResult.OK;
        }

        private void mnuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblUrl = new System.Windows.Forms.Label();
            this.lblFree = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuDestination = new System.Windows.Forms.MenuItem();
            this.mnuMenu = new System.Windows.Forms.MenuItem();
            this.mnuDeparture = new System.Windows.Forms.MenuItem();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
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
            this.lblTitle.Text = "Tourist site";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(4, 36);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(232, 150);
            // 
            // lblUrl
            // 
            this.lblUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUrl.ForeColor = System.Drawing.Color.Blue;
            this.lblUrl.Location = new System.Drawing.Point(4, 190);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(232, 36);
            // 
            // lblFree
            // 
            this.lblFree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFree.Font = new System.Drawing.Font(Program.font, 9F, System.Drawing.FontStyle.Bold);
            this.lblFree.Location = new System.Drawing.Point(4, 230);
            this.lblFree.Name = "lblFree";
            this.lblFree.Size = new System.Drawing.Size(232, 20);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuDestination);
            this.mainMenu1.MenuItems.Add(this.mnuMenu);
            // 
            // mnuDestination
            // 
            this.mnuDestination.Text = "Set as destination";
            this.mnuDestination.Click += new System.EventHandler(this.mnuDestination_Click);
            // 
            // mnuMenu
            // 
            this.mnuMenu.MenuItems.Add(this.mnuDeparture);
            this.mnuMenu.MenuItems.Add(this.mnuCancel);
            this.mnuMenu.Text = "Menu";
            // 
            // mnuDeparture
            // 
            this.mnuDeparture.Text = "Set as departure";
            this.mnuDeparture.Click += new System.EventHandler(this.mnuDeparture_Click);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
            // 
            // FrmTouristSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblFree);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pnlTitle);
            this.Menu = this.mainMenu1;
            this.Name = "FrmTouristSite";
            this.Text = "City Advisor";
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
