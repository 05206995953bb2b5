/*
 * Renders a computed route as one tall bitmap shown in a picture box inside a scrolling form. The
 * constructor fixes the layout sizes and the first picture height from the path length. Each
 * resize of the form then rebuilds the bitmap through pnlResize_Resize, which draws a start
 * banner, one fixed-height row per connection and an arrival banner. The hidden labels only hold
 * localized format strings and fonts for that drawing. Clicking the form or the picture closes it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using branenor.CityAdvisor.Properties;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// 结果显示窗体，实际大小为图片大小
    /// </summary>
    public class FrmResult : System.Windows.Forms.Form
    {
        /// <summary>
        /// Off-screen canvas handed to ImgResult; each redraw replaces it after disposing the
        /// previous one, and Dispose releases the last one.
        /// </summary>
        private Bitmap bufferBitmap;
        /// <summary>
        /// Valid only during a redraw: it is created from bufferBitmap and disposed at the end of
        /// pnlResize_Resize.
        /// </summary>
        private Graphics bufferGraphics;

        /// <summary>
        /// Route being shown; its Connectings list gives the rows, its Length the row count and its
        /// Time the total minutes.
        /// </summary>
        private Path currentPath;
        /// <summary>
        /// Height of the top and bottom banners; the first route row starts right below the top
        /// one.
        /// </summary>
        private int offsetTop;
        /// <summary>
        /// Height of one connection row, the sum of the three bands below.
        /// </summary>
        private int cellheight;
        private int offsetLeft;
        /// <summary>
        /// Padding around the line logo or walk icon inside a row.
        /// </summary>
        private int imageBorder;

        /// <summary>
        /// The three vertical bands of a row, top to bottom: line title, destination station,
        /// departure time.
        /// </summary>
        private int lineTitleHeight;
        private int stationHeight;
        private int timeHeight;

        /// <summary>
        /// 结果显示窗口初始化，加载Path路径数据，添加UI控件，设置起始时间。
        /// </summary>
        /// <param name="c">Path路径</param>
        /// <param name="startat">起始时间</param>
        public FrmResult(Path c, DateTime startat)
        {
            currentPath = c;
            startTime = startat;
            
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            // The labels are never shown; lblSmallFont and lblEstimatedTime hold composite format
            // strings whose {0} is a clock time and {1} a minute count.
            lblSmallFont.Text = Properties.Resources.Result_SmallFont;
            lblEstimatedTime.Text = Properties.Resources.Result_EstimatedTime;
            lblWalkConnect.Text = Properties.Resources.Result_Walk_To_Station;
            
            //修改了Dpi适配的方案，调整所有拉伸数值
            this.lineTitleHeight = Program.IsHighResolution ? 50 : 25;
            this.stationHeight = Program.IsHighResolution ? 44 : 22;
            this.timeHeight = Program.IsHighResolution ? 20 : 10;

            // 25 + 22 + 10 = 57 pixels per row at normal resolution, 50 + 44 + 20 = 114 at high
            // resolution.
            this.cellheight = lineTitleHeight + stationHeight + timeHeight;
            this.offsetLeft = Program.IsHighResolution ? 30 : 15;
            this.imageBorder = Program.IsHighResolution ? 6 : 3;

            //改变图片规格时确像素数不变，格式调整后按照裁剪后图片计算
            this.offsetTop = Program.IsHighResolution ? Images.search_result_title.Height : Images.search_result_title.Height / 2;
            // First estimate only; for three connections at normal resolution it is 2 * offsetTop
            // + 171. Each redraw sets the size again from the bitmap.
            this.ImgResult.Height = this.offsetTop * 2 + this.cellheight * this.currentPath.Length;

        }

        private void FrmResult_Load(object sender, EventArgs e)
        {
           
        }

        private void FrmResult_Resize(object sender, EventArgs e)
        {
            // The hidden panel is not laid out, so the form's own resize redraws the result.
            this.pnlResize_Resize(sender, e);
        }



        /// <summary>
        /// Any click on the form background or on the picture closes the result view.
        /// </summary>
        private void FrmResult_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ImgResult_Click(object sender, EventArgs e)
        {
            this.Close();
        }



        private void ImgResult_Resize(object sender, EventArgs e)
        {
  
        }

        /// <summary>
        /// Rebuilds the whole picture at the current client width. Its height is the larger of the
        /// content height and the client height, so a short route still fills the window and the
        /// arrival banner sits at its bottom.
        /// </summary>
        private void pnlResize_Resize(object sender, EventArgs e)
        {
            //改变图片大小
            int ResultHeight = this.offsetTop * 2 + this.cellheight * this.currentPath.Length;
            // Each redraw allocates a new bitmap, so the previous one is released first.
            if (this.bufferBitmap != null)
            {
                this.bufferBitmap.Dispose();
            }
            // Example: five connections at normal resolution with a 30-pixel banner need 60 + 285
            // = 345 pixels, more than the 294-pixel default client, so the bitmap grows and the
            // form scrolls.
            if (ResultHeight > this.ClientSize.Height)
            {
                this.bufferBitmap = new Bitmap(this.ClientSize.Width, this.offsetTop * 2 + this.cellheight * this.currentPath.Length);
            }
            else
            {
                this.bufferBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }
            //设置画布 格式
            this.bufferGraphics = Graphics.FromImage(this.bufferBitmap);
            this.bufferGraphics.Clear(Color.White);
            StringFormat CenterCenter = new StringFormat();
            CenterCenter.Alignment = StringAlignment.Center;
            CenterCenter.LineAlignment = StringAlignment.Center;
            StringFormat NearCenter = new StringFormat();
            NearCenter.Alignment = StringAlignment.Near;
            NearCenter.LineAlignment = StringAlignment.Center;
            StringFormat FarCenter = new StringFormat();
            FarCenter.Alignment = StringAlignment.Far;
            FarCenter.LineAlignment = StringAlignment.Center;
            // Station names use the program font at the form's size but regular weight, unlike the
            // bold form font.
            Font StationFont = new Font(Program.font, this.Font.Size, FontStyle.Regular);

            // Dashed separator drawn under each row.
            Pen greyPen = new Pen(Color.Gray);
            greyPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // 绘制默认格式图片加图片
            // 在此基础若输入检索后Path不为空，绘制Path路径图，走向表示-开始车站点-经过车站点-终止车站点-时间段
            if (currentPath != null)
            {
                List<Connecting> connList = currentPath.Connectings;
                // Indexing the first connection throws on an empty list; it is kept to draw the
                // start station's name in the top banner after the loop.
                Connecting first = connList[0];
                bufferGraphics.DrawImage(Images.search_result_title, new Rectangle(0, 0, this.ClientSize.Width, offsetTop), new Rectangle(0, 0, Images.search_result_title.Width, Images.search_result_title.Height), GraphicsUnit.Pixel);
                // Counts drawn rows; the top of each row is offsetTop + cellheight * row.
                int row = 0;
                foreach (Connecting conn in connList)
                {
                    TransportLine line = Program.currentCity.FindLineById(conn.LineID);
                    TransportStation endStation = Program.currentCity.FindStationById(conn.EndStationID);

                    //绘制时间  
                    int imgsize = Program.IsHighResolution ? 24 : 12;
                    // StartTime is in minutes: 1510 gives hour 25 and minute 10, and the next
                    // check turns it into 01:10. Only one day is subtracted.
                    int hour = conn.StartTime / 60;
                    int minute = conn.StartTime - hour * 60;
                    if (hour >= 24)
                    {
                        hour -= 24;
                    }
                    //如果是步行连接，显示连接车站，绘制步行图片
                    if (line.Name == "WALK_CONNECT")
                    {
                        // At normal resolution images are drawn at half their pixel size, matching
                        // the halved layout constants.
                        int ImgWidth = Program.IsHighResolution ? Images.WALK_CONNECT.Width : Images.WALK_CONNECT.Width / 2;
                        int ImgHeight = Program.IsHighResolution ? Images.WALK_CONNECT.Height : Images.WALK_CONNECT.Height / 2;

                        bufferGraphics.DrawImage(Images.WALK_CONNECT, new Rectangle(imageBorder, offsetTop + cellheight * row + imageBorder, ImgWidth, ImgHeight), new Rectangle(0, 0, Images.WALK_CONNECT.Width, Images.WALK_CONNECT.Height), GraphicsUnit.Pixel);
                        bufferGraphics.DrawString(lblWalkConnect.Text, this.Font, new SolidBrush(this.ForeColor), new Rectangle(ImgWidth + 2 * imageBorder, cellheight * row + offsetTop + imageBorder, this.ClientSize.Width - ImgWidth - 2 * imageBorder, lineTitleHeight), NearCenter);
                        // Walk rows show the destination without the Result_To prefix that transit
                        // rows use.
                        bufferGraphics.DrawString(endStation.Name, StationFont, new SolidBrush(Color.FromArgb(48, 48, 48)), new Rectangle(this.offsetLeft, cellheight * row + offsetTop + this.lineTitleHeight, this.ClientSize.Width - this.offsetLeft, this.stationHeight), NearCenter);
                        // When the destination is marked handicap-friendly (value 1), the time
                        // text is narrowed by imgsize + 2 so the icon fits into the row's
                        // bottom-right corner.
                        if (endStation.HandicapFriendly == 1)
                        {
                            bufferGraphics.DrawString(string.Format(lblSmallFont.Text, hour.ToString("D2") + ":" + minute.ToString("D2"), conn.Time), lblSmallFont.Font, new SolidBrush(this.ForeColor), new Rectangle(0, cellheight * row + offsetTop + cellheight - timeHeight, this.ClientSize.Width - imgsize - 2, timeHeight), FarCenter);
                            bufferGraphics.DrawImage(Images.handicap, new Rectangle(this.ClientSize.Width - imgsize, cellheight * row + offsetTop + cellheight - imgsize, imgsize, imgsize), new Rectangle(0, 0, Images.handicap.Width, Images.handicap.Height), GraphicsUnit.Pixel);
                        }
                        else
                        {
                            bufferGraphics.DrawString(string.Format(lblSmallFont.Text, hour.ToString("D2") + ":" + minute.ToString("D2"), conn.Time), lblSmallFont.Font, new SolidBrush(this.ForeColor), new Rectangle(0, cellheight * row + offsetTop + cellheight - timeHeight, this.ClientSize.Width, timeHeight), FarCenter);

                        }
                        // Line at the bottom edge of this row, which is also the top of the next.
                        bufferGraphics.DrawLine(greyPen, 0, offsetTop + cellheight * (1 + row), this.ClientSize.Width, offsetTop + cellheight * (1 + row));
                        row++;
                    }
                    //否则绘制线路图
                    else
                    {
                        //获取地铁线路图
                        int imgWidth = Program.IsHighResolution ? 100 : 50;
                        int imgHeight = Program.IsHighResolution ? 50 : 25;
                        // With a logo the title shows only the direction beside it; without one it
                        // reads "Name -> Direction".
                        if (line.Logo != null)
                        {
                            imgWidth = Program.IsHighResolution ? line.Logo.Width : line.Logo.Width / 2;
                            imgHeight = Program.IsHighResolution ? line.Logo.Height : line.Logo.Height / 2;
                            bufferGraphics.DrawImage(line.Logo, new Rectangle(imageBorder, offsetTop + cellheight * row + imageBorder, imgWidth, imgHeight), new Rectangle(0, 0, line.Logo.Width, line.Logo.Height), GraphicsUnit.Pixel);
                            bufferGraphics.DrawString(line.Direction, this.Font, new SolidBrush(this.ForeColor), new Rectangle(imgWidth + 2 * imageBorder, cellheight * row + offsetTop + imageBorder, this.ClientSize.Width - imgWidth - 2 * imageBorder, lineTitleHeight), NearCenter);
                        }
                        else
                        {
                            bufferGraphics.DrawString(line.Name + " -> " + line.Direction, this.Font, new SolidBrush(this.ForeColor), new Rectangle(imageBorder, cellheight * row + offsetTop + imageBorder, this.ClientSize.Width - imgWidth - 2 * imageBorder, lineTitleHeight), NearCenter);
                        }
                        bufferGraphics.DrawString(Properties.Resources.Result_To + endStation.Name, StationFont, new SolidBrush(Color.FromArgb(48, 48, 48)), new Rectangle(this.offsetLeft, cellheight * row + offsetTop + this.lineTitleHeight, this.ClientSize.Width - this.offsetLeft, this.stationHeight), NearCenter);
                        if (endStation.HandicapFriendly == 1)
                        {
                            bufferGraphics.DrawString(string.Format(lblSmallFont.Text, hour.ToString("D2") + ":" + minute.ToString("D2"), conn.Time), lblSmallFont.Font, new SolidBrush(this.ForeColor), new Rectangle(0, cellheight * row + offsetTop + cellheight - timeHeight, this.ClientSize.Width - imgsize - 2, timeHeight), FarCenter);
                            bufferGraphics.DrawImage(Images.handicap, new Rectangle(this.ClientSize.Width - imgsize, cellheight * row + offsetTop + cellheight - imgsize, imgsize, imgsize), new Rectangle(0, 0, Images.handicap.Width, Images.handicap.Height), GraphicsUnit.Pixel);
                        }
                        else
                        {
                            bufferGraphics.DrawString(string.Format(lblSmallFont.Text, hour.ToString("D2") + ":" + minute.ToString("D2"), conn.Time), lblSmallFont.Font, new SolidBrush(this.ForeColor), new Rectangle(0, cellheight * row + offsetTop + cellheight - timeHeight, this.ClientSize.Width, timeHeight), FarCenter);

                        }
                        bufferGraphics.DrawLine(greyPen, 0, offsetTop + cellheight * (1 + row), this.ClientSize.Width, offsetTop + cellheight * (1 + row));
                        row++;
                    }
                }
                //起始车站


                bufferGraphics.DrawString(Program.currentCity.FindStationById(first.StartStationID).Name, this.Font, new SolidBrush(Color.White), new RectangleF(0, 0, this.Width, this.offsetTop), CenterCenter);

            }
            //绘图最后绘图 预计到达时间
            {
                // Arrival is the chosen start time plus the path's total minutes. Only hour and
                // minute are shown, so a trip past midnight shows the next day's clock time with
                // no date.
                DateTime arrivalTime = startTime.AddMinutes(currentPath.Time);
                string timeString = arrivalTime.Hour.ToString("D2") + ":" + arrivalTime.Minute.ToString("D2");
                // When the content is taller than the client area, the bottom banner goes at the
                // end of the content, otherwise at the bottom of the window.
                if (ResultHeight > this.ClientSize.Height)
                {
                    bufferGraphics.DrawImage(Images.search_result_title, new Rectangle(0, ResultHeight - offsetTop, this.ClientSize.Width, offsetTop), new Rectangle(0, 0, Images.search_result_title.Width, Images.search_result_title.Height), GraphicsUnit.Pixel);
                    bufferGraphics.DrawString(string.Format(lblEstimatedTime.Text, timeString, currentPath.Time), this.Font, new SolidBrush(Color.White), new Rectangle(0, ResultHeight - offsetTop, this.ClientSize.Width, offsetTop), CenterCenter);
                }
                else
                {
                    bufferGraphics.DrawImage(Images.search_result_title, new Rectangle(0, this.ClientSize.Height - offsetTop, this.ClientSize.Width, offsetTop), new Rectangle(0, 0, Images.search_result_title.Width, Images.search_result_title.Height), GraphicsUnit.Pixel);
                    bufferGraphics.DrawString(string.Format(lblEstimatedTime.Text, timeString, currentPath.Time), lblEstimatedTime.Font, new SolidBrush(Color.White), new Rectangle(0, this.ClientSize.Height - offsetTop, this.ClientSize.Width, offsetTop), CenterCenter);

                }
            }
            // Matching ImgResult to the bitmap gives the auto-scrolling form the right scroll
            // range. The form keeps the bitmap; only the Graphics is released.
            this.ImgResult.Height = this.bufferBitmap.Height;
            this.ImgResult.Width = this.bufferBitmap.Width;
            this.ImgResult.Image = this.bufferBitmap;
            this.bufferGraphics.Dispose();
        }






        #region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // The buffer bitmap is not in components, so it is released here explicitly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (this.bufferBitmap != null)
                {
                    this.bufferBitmap.Dispose();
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
            this.ImgResult = new System.Windows.Forms.PictureBox();
            this.lblSmallFont = new System.Windows.Forms.Label();
            this.lblEstimatedTime = new System.Windows.Forms.Label();
            this.lblWalkConnect = new System.Windows.Forms.Label();
            this.pnlResize = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ImgResult
            // 
            this.ImgResult.BackColor = Color.White;
            this.ImgResult.Location = new System.Drawing.Point(0, 0);
            this.ImgResult.Name = "ImgResult";
            this.ImgResult.Size = new System.Drawing.Size(100, 50);
            this.ImgResult.Click += new System.EventHandler(this.ImgResult_Click);
            this.ImgResult.Resize += new System.EventHandler(this.ImgResult_Resize);
            // 
            // lblSmallFont
            // 
            this.lblSmallFont.Font = new System.Drawing.Font("Century Gothic", 8F);
            this.lblSmallFont.Location = new System.Drawing.Point(23, 54);
            this.lblSmallFont.Name = "lblSmallFont";
            this.lblSmallFont.Size = new System.Drawing.Size(187, 20);
            this.lblSmallFont.Text = "at {0}, about {1} minutes";
            this.lblSmallFont.Visible = false;
            // 
            // lblEstimatedTime
            // 
            this.lblEstimatedTime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblEstimatedTime.ForeColor = System.Drawing.Color.White;
            this.lblEstimatedTime.Location = new System.Drawing.Point(3, 74);
            this.lblEstimatedTime.Name = "lblEstimatedTime";
            this.lblEstimatedTime.Size = new System.Drawing.Size(234, 32);
            this.lblEstimatedTime.Text = "Arrive at {0}, about {1} minutes";
            this.lblEstimatedTime.Visible = false;
            // 
            // lblWalkConnect
            // 
            this.lblWalkConnect.Location = new System.Drawing.Point(23, 106);
            this.lblWalkConnect.Name = "lblWalkConnect";
            this.lblWalkConnect.Size = new System.Drawing.Size(100, 20);
            this.lblWalkConnect.Text = "Walk to station";
            this.lblWalkConnect.Visible = false;
            // 
            // pnlResize
            // 
            this.pnlResize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlResize.Location = new System.Drawing.Point(0, 194);
            this.pnlResize.Name = "pnlResize";
            this.pnlResize.Size = new System.Drawing.Size(240, 100);
            this.pnlResize.Visible = false;
            this.pnlResize.Resize += new System.EventHandler(this.pnlResize_Resize);
            // 
            // FrmResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.pnlResize);
            this.Controls.Add(this.lblWalkConnect);
            this.Controls.Add(this.lblEstimatedTime);
            this.Controls.Add(this.lblSmallFont);
            this.Controls.Add(this.ImgResult);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.Name = "FrmResult";
            this.Load += new System.EventHandler(this.FrmResult_Load);
            this.Click += new System.EventHandler(this.FrmResult_Click);
            this.Resize += new System.EventHandler(this.FrmResult_Resize);
            this.ResumeLayout(false);

		}
		#endregion
		
		#endregion

        /// <summary>
        /// Departure time that the path's total minutes are added to.
        /// </summary>
        DateTime startTime;
        private System.ComponentModel.IContainer components;
        private PictureBox ImgResult;
        private Label lblSmallFont;
        private Label lblEstimatedTime;
        private Label lblWalkConnect;
        /// <summary>
        /// Invisible but anchored on all sides; its Resize handler is the redraw routine, which
        /// FrmResult_Resize also calls.
        /// </summary>
        private Panel pnlResize;
    }
}
