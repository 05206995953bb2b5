namespace branenor.CityAdvisor
{
    partial class FrmSelectMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuMainSelect = new System.Windows.Forms.MenuItem();
            this.mnuMainMenu = new System.Windows.Forms.MenuItem();
            this.mnuMainRefresh = new System.Windows.Forms.MenuItem();
            this.mnuMainCancel = new System.Windows.Forms.MenuItem();
            this.ScrollBar = new System.Windows.Forms.VScrollBar();
            this.TmrTouch = new System.Windows.Forms.Timer();
            this.lblSmallFont = new System.Windows.Forms.Label();
            this.mnuDownload = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuMainSelect);
            this.mainMenu1.MenuItems.Add(this.mnuMainMenu);
            // 
            // mnuMainSelect
            // 
            this.mnuMainSelect.Text = "Select";
            this.mnuMainSelect.Click += new System.EventHandler(this.mnuMainSelect_Click);
            // 
            // mnuMainMenu
            // 
            this.mnuMainMenu.MenuItems.Add(this.mnuMainRefresh);
			this.mnuMainMenu.MenuItems.Add(this.mnuDownload);
            this.mnuMainMenu.MenuItems.Add(this.mnuMainCancel);
            this.mnuMainMenu.Text = "Menu";
            // 
            // mnuMainRefresh
            // 
            this.mnuMainRefresh.Text = "Refresh";
            this.mnuMainRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
            // 
            // mnuMainCancel
            // 
            this.mnuMainCancel.Text = "Cancel";
            this.mnuMainCancel.Click += new System.EventHandler(this.mnuMainCancel_Click);
            // 
            // ScrollBar
            // 
			this.ScrollBar.LargeChange = 1;
			this.ScrollBar.Location = new System.Drawing.Point(227, 0);
			this.ScrollBar.Maximum = 4;
            this.ScrollBar.Name = "ScrollBar";
            this.ScrollBar.Size = new System.Drawing.Size(13, 268);
            this.ScrollBar.TabIndex = 0;
            this.ScrollBar.Visible = false;
            this.ScrollBar.ValueChanged += new System.EventHandler(this.ScrollBar_ValueChanged);
            // 
            // TmrTouch
            // 
            this.TmrTouch.Tick += new System.EventHandler(this.TmrTouch_Tick);
            // 
            // lblSmallFont
            // 
            this.lblSmallFont.BackColor = System.Drawing.Color.Transparent;
			this.lblSmallFont.Font = new System.Drawing.Font("Century Gothic", 8F, System.Drawing.FontStyle.Regular);
            this.lblSmallFont.ForeColor = System.Drawing.Color.Silver;
            this.lblSmallFont.Location = new System.Drawing.Point(113, 100);
            this.lblSmallFont.Name = "lblSmallFont";
            this.lblSmallFont.Size = new System.Drawing.Size(100, 20);
            this.lblSmallFont.Text = "smallfont";
            this.lblSmallFont.Visible = false;
            // 
            // mnuDownload
            // 
            this.mnuDownload.Text = "Download maps";
            this.mnuDownload.Click += new System.EventHandler(this.mnuDownload_Click);

            //
            // FrmSelectMap
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(48, 48, 48);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lblSmallFont);
			this.Controls.Add(this.ScrollBar);
			this.ForeColor = System.Drawing.Color.White;
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "FrmSelectMap";
			this.Text = "City Advisor";
			this.Load += new System.EventHandler(this.FrmSelectMap_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmSelectMap_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmSelectMap_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmSelectMap_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSelectMap_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSelectMap_KeyDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmSelectMap_MouseMove);
			this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuMainSelect;
        private System.Windows.Forms.MenuItem mnuMainCancel;
        private System.Windows.Forms.VScrollBar ScrollBar;
        private System.Windows.Forms.Timer TmrTouch;
        private System.Windows.Forms.Label lblSmallFont;
        private System.Windows.Forms.MenuItem mnuMainMenu;
        private System.Windows.Forms.MenuItem mnuMainRefresh;
		private System.Windows.Forms.MenuItem mnuDownload;
    }
}
