/*
 * Shows one station's name, zone and accessibility icon, then lists every line leaving that
 * station with its logo, direction and the waits until its next two departures. The constructor
 * looks the station up by id in the current city before the designer builds the controls, and the
 * Load handler fills everything from that station. Load scans the city's arc table for arcs
 * starting at the station, gathers their lines once each, and sorts them by mode and then name.
 * For each line it appends a direction row and a gray status row whose minutes come from rush or
 * normal intervals, or from a timetable in minutes since midnight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace branenor.CityAdvisor
{
    public class FrmStationInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once in the constructor and read only by the Load handler.
        /// </summary>
        private TransportStation station;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblStationTitle;
        private System.Windows.Forms.Label lblGeneralInformation;
        private System.Windows.Forms.Label lblZone;
        private System.Windows.Forms.PictureBox picHandicap;
        private System.Windows.Forms.Label lblTransportInformation;
        private System.Windows.Forms.ListView lvTransports;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuClose;

        public FrmStationInfo(short stationid)
        {
            station = Program.currentCity.FindStationById(stationid);
			
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Sort comparison: lines of the same mode are ordered by name under the current culture,
        /// otherwise by the difference of the mode values, so smaller modes come first.
        /// </summary>
        private int linecomparer(TransportLine left, TransportLine right)
        {
            if (left.TransportMode == right.TransportMode)
                return Program.CurrentCulture.CompareInfo.Compare(left.Name, right.Name);
            return left.TransportMode - right.TransportMode;
        }

        private void FrmStationInfo_Load(object sender, System.EventArgs e)
        {
            this.lblStationTitle.Text = station.Name;
            this.lblZone.Text = "Zone: " + station.Zone;
            this.picHandicap.Image = Images.handicap;
            this.picHandicap.Visible = (station.HandicapFriendly != 0);
            // A line reached by several arcs from this station is added once, as judged by
            // Contains.
            List<TransportLine> alllines = new List<TransportLine>();
            foreach (ArcTableItem row in Program.currentCity.ArcTable)
            {
                if (row.FromStation != station.Id)
                    continue;
                TransportLine line = Program.currentCity.FindLineById(row.LineID);
                if (!alllines.Contains(line))
                    alllines.Add(line);
            }
            // One image list serves both views, and its image size is fixed from the logo of the
            // first line after sorting.
            ImageList imglist = new ImageList();
            lvTransports.SmallImageList = imglist;
            lvTransports.LargeImageList= imglist; // for querying
            bool isfirst = true;

            alllines.Sort(linecomparer);

            foreach (TransportLine line in alllines)
            {
                try
                {
                    if (isfirst == true)
                    {
                        imglist.ImageSize = line.Logo.Size;
                        isfirst = false;
                    }

                    ListViewItem lineitem;
                    imglist.Images.Add(line.Logo);

                    lineitem = new ListViewItem(line.Direction);
                    // Each line's logo is appended, so its row uses the index just added.
                    lineitem.ImageIndex = imglist.Images.Count - 1;
                    lvTransports.Items.Add(lineitem);

                    int firsttime, secondtime;
                    // Minutes since midnight, for example 14:35 gives 875.
                    int nowtime = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                    if (line.TimeMode == 1)
                    {
                        // Both peak bounds are exclusive, so exactly at Peek1Start the normal
                        // interval is used.
                        if (line.Peek1Start < nowtime && nowtime < line.Peek1End
                            || line.Peek2Start < nowtime && nowtime < line.Peek2End)
                        {
                            // The first wait is half an interval and the second one interval
                            // later, for example 10 gives 5 and 15.
                            firsttime = line.IntervalRush / 2;
                            secondtime = firsttime + line.IntervalRush;
                        }
                        else
                        {
                            firsttime = line.IntervalNormal / 2;
                            secondtime = firsttime + line.IntervalNormal;
                        }
                    }
                    else
                    {
                        // If no entry is at or after now, these first-entry defaults stay and are
                        // wrapped to the next day below. A timetable with fewer than two entries
                        // throws here instead.
                        firsttime = line.TimeTable[0] - nowtime;
                        secondtime = line.TimeTable[1] - nowtime;

                        try
                        {
                            // At the first entry not earlier than now, the wait uses that entry
                            // and the one after it; past the last entry the catch takes the
                            // first one of the next day.
                            for (int i = 1; i <= line.TimeTable.Length; i++)
                            {
                                if (nowtime <= line.TimeTable[i - 1])
                                {
                                    firsttime = line.TimeTable[i - 1] - nowtime;
                                    secondtime = line.TimeTable[i] - nowtime;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            secondtime = line.TimeTable[0] - nowtime;
                        }

                        // Wraps a negative wait by one day. For example, at 23:50 (1430) with a
                        // first entry at 330, the wait is 330 - 1430 + 1440 = 340.
                        if (firsttime < 0)
                            firsttime += 1440;
                        if (secondtime < 0)
                            secondtime += 1440;
                    }

                    ListViewItem lineupdateinfo;
                    // Waits above 600 minutes are shown as ended and those above 300 as not
                    // started, so 340 gives "Service not started".
                    if (firsttime > 600)
                        lineupdateinfo = new ListViewItem("Service Ended");
                    else if (firsttime > 300)
                        lineupdateinfo = new ListViewItem("Service not started");
                    else
                        lineupdateinfo = new ListViewItem("1st: " + firsttime + " min, 2nd: " + secondtime + " min");

                    // The gray row sits right after the line's direction row.
                    lineupdateinfo.ForeColor = Color.Gray;
                    lvTransports.Items.Add(lineupdateinfo);
                }
                catch
                {
                    // Any exception ends only this line's rows, and any rows it already added
                    // remain. The next line is still processed.
                    ; // just ignore it
                }
            }
		}

        /// <summary>
        /// Tapping the header closes the form, as the Close menu does.
        /// </summary>
        private void pnlHeader_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void mnuClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The image list of the logos is made on load.
            if (disposing && lvTransports.SmallImageList != null)
                lvTransports.SmallImageList.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblStationTitle = new System.Windows.Forms.Label();
            this.lblGeneralInformation = new System.Windows.Forms.Label();
            this.lblZone = new System.Windows.Forms.Label();
            this.picHandicap = new System.Windows.Forms.PictureBox();
            this.lblTransportInformation = new System.Windows.Forms.Label();
            this.lvTransports = new System.Windows.Forms.ListView();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(48)), ((System.Byte)(48)), ((System.Byte)(48)));
            this.pnlHeader.Controls.Add(this.lblStationTitle);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(240, 30);
            this.pnlHeader.Click += new System.EventHandler(this.pnlHeader_Click);
            // 
            // lblStationTitle
            // 
            this.lblStationTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStationTitle.Font = new System.Drawing.Font("Century Gothic", 11F, System.Drawing.FontStyle.Regular);
            this.lblStationTitle.ForeColor = System.Drawing.Color.White;
            this.lblStationTitle.Location = new System.Drawing.Point(0, 6);
            this.lblStationTitle.Name = "lblStationTitle";
            this.lblStationTitle.Size = new System.Drawing.Size(240, 24);
            this.lblStationTitle.Text = "Station Name";
            this.lblStationTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblGeneralInformation
            // 
            this.lblGeneralInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGeneralInformation.BackColor = System.Drawing.Color.Silver;
            this.lblGeneralInformation.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.lblGeneralInformation.Location = new System.Drawing.Point(0, 30);
            this.lblGeneralInformation.Name = "lblGeneralInformation";
            this.lblGeneralInformation.Size = new System.Drawing.Size(241, 20);
            this.lblGeneralInformation.Text = "General Information";
            // 
            // lblZone
            // 
            this.lblZone.Location = new System.Drawing.Point(4, 54);
            this.lblZone.Name = "lblZone";
            this.lblZone.Size = new System.Drawing.Size(100, 20);
            this.lblZone.Text = "Zone: 1";
            // 
            // picHandicap
            // 
            this.picHandicap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHandicap.Location = new System.Drawing.Point(223, 57);
            this.picHandicap.Name = "picHandicap";
            this.picHandicap.Size = new System.Drawing.Size(12, 12);
            this.picHandicap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblTransportInformation
            // 
            this.lblTransportInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTransportInformation.BackColor = System.Drawing.Color.Silver;
            this.lblTransportInformation.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.lblTransportInformation.Location = new System.Drawing.Point(0, 74);
            this.lblTransportInformation.Name = "lblTransportInformation";
            this.lblTransportInformation.Size = new System.Drawing.Size(241, 20);
            this.lblTransportInformation.Text = "Transport Information";
            // 
            // lvTransports
            // 
            this.lvTransports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTransports.Font = new System.Drawing.Font("Century Gothic", 10F, System.Drawing.FontStyle.Bold);
            this.lvTransports.Location = new System.Drawing.Point(-1, 94);
            this.lvTransports.Name = "lvTransports";
            this.lvTransports.Size = new System.Drawing.Size(242, 175);
            this.lvTransports.TabIndex = 8;
            this.lvTransports.View = System.Windows.Forms.View.SmallIcon;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuClose);
            // 
            // mnuClose
            // 
            this.mnuClose.Text = "Close";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // FrmStationInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lvTransports);
            this.Controls.Add(this.lblTransportInformation);
            this.Controls.Add(this.picHandicap);
            this.Controls.Add(this.lblZone);
            this.Controls.Add(this.lblGeneralInformation);
            this.Controls.Add(this.pnlHeader);
            this.Menu = this.mainMenu1;
            this.Name = "FrmStationInfo";
            this.Text = "City Advisor";
            this.Load += new System.EventHandler(this.FrmStationInfo_Load);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
