/*
 * Lists the current city's tourist sites in a list box above a toolbar with info and confirm
 * buttons, and is meant to run as a modal dialog. Choosing a site stores it in
 * Program.SelectedTouristSite and opens a detail dialog. If that dialog is not cancelled, this
 * form closes with OK. The selected flag is shared by the handlers and decides the result that the
 * Closing handler reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// 控制台类
    /// </summary>
    public class FrmTourists : System.Windows.Forms.Form
    {
        /// <summary>
        /// 控制台构造器，初始化旅游点资源列表UI
        /// </summary>
        public FrmTourists(City currentCity)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            // The list is built in code after InitializeComponent, so any Resize raised before
            // this point finds it null.
            LstTouristSite = new TouristListBox(currentCity.TouristSites);
            LstTouristSite.Left = 0;
            LstTouristSite.Top = 0;
            // Starts as large as the whole form; the Resize handler later fits it to the client
            // area above the toolbar.
            LstTouristSite.Width = this.Width;
            LstTouristSite.Height = this.Height;
            

            LstTouristSite.SelectedIndexChanged += new EventHandler(LstTouristSite_SelectedIndexChanged);
            this.Controls.Add(LstTouristSite);
        }

        /// <summary>
        /// listbox资源选择控制方法，当选中旅游点时，现实对框
        /// </summary>
        private void LstTouristSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.SelectedTouristSite = LstTouristSite.SelectedItem();
            // Set before the detail dialog opens, so it stays true even when that dialog is
            // cancelled, and a later close still reports OK.
            this.selected = true;
            FrmTouristSite frmTouristSite = new FrmTouristSite(Program.SelectedTouristSite);
            // ShowDialog does not dispose the form it shows, so both paths dispose it here.
            if (frmTouristSite.ShowDialog() == DialogResult.Cancel)
            {
                frmTouristSite.Dispose();
                return;
            }
            frmTouristSite.Dispose();
            this.selected = true;
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        private bool selected = false;
        private TouristListBox LstTouristSite;

        /// <summary>
        /// 关闭控制台
        /// </summary>
        private void FrmTourists_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The reported result depends only on whether a site was ever chosen, overriding any
            // value set before closing.
            if (this.selected)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            this.DialogResult = DialogResult.Cancel;
        }

 
        /// <summary>
        /// 取消并关闭控制台
        /// </summary>
        private void picConfirm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A press closes the dialog with Cancel; the Closing handler then turns this into OK
            // if a site was chosen.
            this.DialogResult = DialogResult.Cancel;
        }

        private void FrmTourists_Resize(object sender, EventArgs e)
        {
            if (LstTouristSite != null)
            {
                // The list leaves room for the toolbar at the bottom.
                LstTouristSite.Height = this.ClientSize.Height - picToolBar.Height;
                LstTouristSite.Width = this.ClientSize.Width;
                LstTouristSite.Refresh();
            }
        }

        private void picInfo_Click(object sender, EventArgs e)
        {
            // Info opens only after a site has been chosen.
            if (this.selected)
            {
                FrmTouristSite frmTouristSite = new FrmTouristSite(LstTouristSite.SelectedItem());
                frmTouristSite.ShowDialog();
                frmTouristSite.Dispose();
            }
        }



        private void picConfirm_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressed look; it is not reset because the release closes the form.
            this.picConfirm.Image = Images.favorites_button_ok_selected;
        }

        private void FrmTourists_Load(object sender, EventArgs e)
        {
            this.picToolBar.Image = Images.favorites_toolbar;
            this.picConfirm.Image = Images.favorites_button_ok;
            this.picInfo.Image = Images.button_information_normal;
        }

        private System.Windows.Forms.PictureBox picConfirm;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.PictureBox picToolBar;

        #region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		
		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.picConfirm = new System.Windows.Forms.PictureBox();
            this.picToolBar = new System.Windows.Forms.PictureBox();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // picConfirm
            // 
            this.picConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picConfirm.Location = new System.Drawing.Point(205, 259);
            this.picConfirm.Name = "picConfirm";
            this.picConfirm.Size = new System.Drawing.Size(35, 35);
            this.picConfirm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picConfirm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picConfirm_MouseDown);
            this.picConfirm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picConfirm_MouseUp);
            // 
            // picInfo
            // 
            this.picInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picInfo.Location = new System.Drawing.Point(170, 259);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(35, 35);
            this.picInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInfo.Click += new System.EventHandler(this.picInfo_Click);
            // 
            // picToolBar
            // 
            this.picToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picToolBar.Location = new System.Drawing.Point(0, 256);
            this.picToolBar.Name = "picToolBar";
            this.picToolBar.Size = new System.Drawing.Size(240, 38);
            this.picToolBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // FrmTourists
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.picConfirm);
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.picToolBar);
            this.Name = "FrmTourists";
            this.Text = "City Advisor";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmTourists_Closing);
            this.Load += new System.EventHandler(this.FrmTourists_Load);
            this.Resize += new System.EventHandler(this.FrmTourists_Resize);
            this.ResumeLayout(false);

		}
		#endregion
		
        

		#endregion

        private System.ComponentModel.IContainer components;
	}
}
