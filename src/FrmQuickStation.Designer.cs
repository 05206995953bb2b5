namespace branenor.CityAdvisor
{
    partial class FrmQuickStation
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnFromHome = new System.Windows.Forms.PictureBox();
            this.btnToHome = new System.Windows.Forms.PictureBox();
            this.btnToFavorite = new System.Windows.Forms.PictureBox();
            this.btnToTourists = new System.Windows.Forms.PictureBox();
            this.btnReverseTrip = new System.Windows.Forms.PictureBox();
            this.btnReturn = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblInformation = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 30);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font(Program.font, 11F, System.Drawing.FontStyle.Regular);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 24);
            this.lblTitle.Text = "Quick Stations";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnFromHome
            // 
            this.btnFromHome.Location = new System.Drawing.Point(25, 56);
            this.btnFromHome.Name = "btnFromHome";
            this.btnFromHome.Size = new System.Drawing.Size(85, 45);
            this.btnFromHome.Click += new System.EventHandler(this.btnFromHome_Click);
            this.btnFromHome.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFromHome_MouseDown);
            this.btnFromHome.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFromHome_MouseUp);
            // 
            // btnToHome
            // 
            this.btnToHome.Location = new System.Drawing.Point(131, 56);
            this.btnToHome.Name = "btnToHome";
            this.btnToHome.Size = new System.Drawing.Size(85, 45);
            this.btnToHome.Click += new System.EventHandler(this.btnToHome_Click);
            this.btnToHome.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnToHome_MouseDown);
            this.btnToHome.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnToHome_MouseUp);
            // 
            // btnToFavorite
            // 
            this.btnToFavorite.Location = new System.Drawing.Point(25, 125);
            this.btnToFavorite.Name = "btnToFavorite";
            this.btnToFavorite.Size = new System.Drawing.Size(85, 45);
            this.btnToFavorite.Click += new System.EventHandler(this.btnToFavorite_Click);
            this.btnToFavorite.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnToFavorite_MouseDown);
            this.btnToFavorite.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnToFavorite_MouseUp);
            // 
            // btnToTourists
            // 
            this.btnToTourists.Location = new System.Drawing.Point(131, 125);
            this.btnToTourists.Name = "btnToTourists";
            this.btnToTourists.Size = new System.Drawing.Size(85, 45);
            this.btnToTourists.Click += new System.EventHandler(this.btnToTourists_Click);
            this.btnToTourists.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnToTourists_MouseDown);
            this.btnToTourists.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnToTourists_MouseUp);
            // 
            // btnReverseTrip
            // 
            this.btnReverseTrip.Location = new System.Drawing.Point(25, 194);
            this.btnReverseTrip.Name = "btnReverseTrip";
            this.btnReverseTrip.Size = new System.Drawing.Size(85, 45);
            this.btnReverseTrip.Click += new System.EventHandler(this.btnReverseTrip_Click);
            this.btnReverseTrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnReverseTrip_MouseDown);
            this.btnReverseTrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnReverseTrip_MouseUp);
            // 
            // btnReturn
            // 
            this.btnReturn.Location = new System.Drawing.Point(131, 194);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(85, 45);
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            this.btnReturn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnReturn_MouseDown);
            this.btnReturn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnReturn_MouseUp);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel2.Controls.Add(this.lblInformation);
            this.panel2.Location = new System.Drawing.Point(0, 264);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 30);
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformation.Font = new System.Drawing.Font(Program.font, 9F, System.Drawing.FontStyle.Regular);
            this.lblInformation.ForeColor = System.Drawing.Color.White;
            this.lblInformation.Location = new System.Drawing.Point(0, 8);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(240, 22);
            // 
            // FrmQuickStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.btnReverseTrip);
            this.Controls.Add(this.btnToTourists);
            this.Controls.Add(this.btnToFavorite);
            this.Controls.Add(this.btnToHome);
            this.Controls.Add(this.btnFromHome);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.KeyPreview = true;
            this.Name = "FrmQuickStation";
            this.Text = "City Advisor";
            this.Load += new System.EventHandler(this.FrmQuickStation_Load);
            this.Resize += new System.EventHandler(this.FrmQuickStation_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmQuickStation_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox btnFromHome;
        private System.Windows.Forms.PictureBox btnToHome;
        private System.Windows.Forms.PictureBox btnToFavorite;
        private System.Windows.Forms.PictureBox btnToTourists;
        private System.Windows.Forms.PictureBox btnReverseTrip;
        private System.Windows.Forms.PictureBox btnReturn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblInformation;
    }
}
