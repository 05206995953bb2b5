/*
 * Provides an advanced-search form where the user sets a departure time with hour and minute
 * spinners and picks either one line or one station to avoid. Press-and-hold on a spinner starts a
 * repeat timer that speeds up, and releasing the button stops it. Choices are written to static
 * fields on Program and to the SearchEngine avoided-lines and avoided-stations collections, and
 * the dialog closes with OK. The same file defines a linked list kept sorted by Value, which
 * serves as a min-first queue, and a plain record of arc fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using branenor.CityAdvisor.Properties;
using System.Collections.Generic;
namespace branenor.CityAdvisor
{
	public class FrmAdvancedSearch : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDepartureAt;
		private System.Windows.Forms.Panel pnlTime;
		private System.Windows.Forms.PictureBox picHour;
		private System.Windows.Forms.PictureBox picHourDown;
		private System.Windows.Forms.PictureBox picHourUp;
		private System.Windows.Forms.PictureBox picMinuteDown;
		private System.Windows.Forms.PictureBox picMinuteUp;
		private System.Windows.Forms.PictureBox picMinute;
		/// <summary>
		/// Held within 0–23 and 0–59 by the wrap in ChangeHour and ChangeMinute; written back to
		/// Program only when Apply is pressed.
		/// </summary>
		private int hour;
		private int minute;
		/// <summary>
		/// Created in the constructor and owned by the form, so Dispose releases it.
		/// </summary>
		private System.Drawing.Font timefont;
		private System.Windows.Forms.Timer tmrChangeValue;
		/// <summary>
		/// Step of +1 or -1 set by the pressed spinner button and added by ChangeHour or
		/// ChangeMinute.
		/// </summary>
		private int change;
		/// <summary>
		/// Tells the shared timer whether it moves the hour or the minute.
		/// </summary>
		private bool isHour;
		/// <summary>
		/// Becomes true once the timer has fired during the current press; MouseUp reads it to
		/// decide whether the press still needs its single step.
		/// </summary>
		private bool tick;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuOK;
		private System.Windows.Forms.MenuItem mnuCancel;
		private System.Windows.Forms.PictureBox picAvoidLine;
		private System.Windows.Forms.Label lblTypeHere;
		private System.Windows.Forms.Panel pnlAvoidLine;
		private System.Windows.Forms.Panel pnlAvoidStation;
		private System.Windows.Forms.Label lblStationToAvoid;
		private System.Windows.Forms.PictureBox picLine;
		private System.Windows.Forms.Label lblAvoidTitle;
		private System.Windows.Forms.PictureBox picStation;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuResetDepart;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
				timefont.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDepartureAt = new System.Windows.Forms.Label();
			this.pnlTime = new System.Windows.Forms.Panel();
			this.picMinuteDown = new System.Windows.Forms.PictureBox();
			this.picMinuteUp = new System.Windows.Forms.PictureBox();
			this.picMinute = new System.Windows.Forms.PictureBox();
			this.picHourDown = new System.Windows.Forms.PictureBox();
			this.picHourUp = new System.Windows.Forms.PictureBox();
			this.picHour = new System.Windows.Forms.PictureBox();
			this.tmrChangeValue = new System.Windows.Forms.Timer();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.lblTypeHere = new System.Windows.Forms.Label();
			this.picAvoidLine = new System.Windows.Forms.PictureBox();
			this.pnlAvoidLine = new System.Windows.Forms.Panel();
			this.pnlAvoidStation = new System.Windows.Forms.Panel();
			this.lblStationToAvoid = new System.Windows.Forms.Label();
			this.picLine = new System.Windows.Forms.PictureBox();
			this.lblAvoidTitle = new System.Windows.Forms.Label();
			this.picStation = new System.Windows.Forms.PictureBox();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuResetDepart = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.pnlTime.SuspendLayout();
			this.pnlAvoidLine.SuspendLayout();
			this.pnlAvoidStation.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(48, 48, 48);
			this.panel1.Controls.Add(this.lblTitle);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 30);
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.Location = new System.Drawing.Point(0, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(240, 24);
			this.lblTitle.Text = "Advanced Search";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblDepartureAt
			// 
			this.lblDepartureAt.Location = new System.Drawing.Point(0, 30);
			this.lblDepartureAt.Name = "lblDepartureAt";
			this.lblDepartureAt.Size = new System.Drawing.Size(240, 18);
			this.lblDepartureAt.Text = "Set departure time:";
			// 
			// pnlTime
			// 
			this.pnlTime.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
			this.pnlTime.Controls.Add(this.picMinuteDown);
			this.pnlTime.Controls.Add(this.picMinuteUp);
			this.pnlTime.Controls.Add(this.picMinute);
			this.pnlTime.Controls.Add(this.picHourDown);
			this.pnlTime.Controls.Add(this.picHourUp);
			this.pnlTime.Controls.Add(this.picHour);
			this.pnlTime.Location = new System.Drawing.Point(44, 51);
			this.pnlTime.Name = "pnlTime";
			this.pnlTime.Size = new System.Drawing.Size(147, 59);
			this.pnlTime.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTime_Paint);
			// 
			// picMinuteDown
			// 
			this.picMinuteDown.Location = new System.Drawing.Point(118, 29);
			this.picMinuteDown.Name = "picMinuteDown";
			this.picMinuteDown.Size = new System.Drawing.Size(23, 23);
			this.picMinuteDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMinuteDown_MouseDown);
			this.picMinuteDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMinuteDown_MouseUp);
			// 
			// picMinuteUp
			// 
			this.picMinuteUp.Location = new System.Drawing.Point(118, 7);
			this.picMinuteUp.Name = "picMinuteUp";
			this.picMinuteUp.Size = new System.Drawing.Size(23, 22);
			this.picMinuteUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMinuteUp_MouseDown);
			this.picMinuteUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMinuteUp_MouseUp);
			// 
			// picMinute
			// 
			this.picMinute.Location = new System.Drawing.Point(78, 7);
			this.picMinute.Name = "picMinute";
			this.picMinute.Size = new System.Drawing.Size(40, 45);
			// 
			// picHourDown
			// 
			this.picHourDown.Location = new System.Drawing.Point(45, 29);
			this.picHourDown.Name = "picHourDown";
			this.picHourDown.Size = new System.Drawing.Size(23, 23);
			this.picHourDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picHourDown_MouseDown);
			this.picHourDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picHourDown_MouseUp);
			// 
			// picHourUp
			// 
			this.picHourUp.Location = new System.Drawing.Point(45, 7);
			this.picHourUp.Name = "picHourUp";
			this.picHourUp.Size = new System.Drawing.Size(23, 22);
			this.picHourUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picHourUp_MouseDown);
			this.picHourUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picHourUp_MouseUp);
			// 
			// picHour
			// 
			this.picHour.Location = new System.Drawing.Point(5, 7);
			this.picHour.Name = "picHour";
			this.picHour.Size = new System.Drawing.Size(40, 45);
			// 
			// tmrChangeValue
			// 
			this.tmrChangeValue.Interval = 400;
			this.tmrChangeValue.Tick += new System.EventHandler(this.tmrChangeValue_Tick);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuOK);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "Apply";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Clear All";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// lblTypeHere
			// 
			this.lblTypeHere.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblTypeHere.ForeColor = System.Drawing.Color.Gray;
			this.lblTypeHere.Location = new System.Drawing.Point(66, 15);
			this.lblTypeHere.Name = "lblTypeHere";
			this.lblTypeHere.Size = new System.Drawing.Size(163, 20);
			this.lblTypeHere.Text = "Tap here to add";
			this.lblTypeHere.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidLine_MouseDown);
			this.lblTypeHere.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidLine_MouseUp);
			// 
			// picAvoidLine
			// 
			this.picAvoidLine.Location = new System.Drawing.Point(10, 11);
			this.picAvoidLine.Name = "picAvoidLine";
			this.picAvoidLine.Size = new System.Drawing.Size(50, 24);
			this.picAvoidLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picAvoidLine_MouseDown);
			this.picAvoidLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picAvoidLine_MouseUp);
			// 
			// pnlAvoidLine
			// 
			this.pnlAvoidLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlAvoidLine.Controls.Add(this.picAvoidLine);
			this.pnlAvoidLine.Controls.Add(this.lblTypeHere);
			this.pnlAvoidLine.Location = new System.Drawing.Point(0, 168);
			this.pnlAvoidLine.Name = "pnlAvoidLine";
			this.pnlAvoidLine.Size = new System.Drawing.Size(240, 45);
			this.pnlAvoidLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidLine_MouseDown);
			this.pnlAvoidLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidLine_MouseUp);
			// 
			// pnlAvoidStation
			// 
			this.pnlAvoidStation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlAvoidStation.Controls.Add(this.lblStationToAvoid);
			this.pnlAvoidStation.Location = new System.Drawing.Point(0, 220);
			this.pnlAvoidStation.Name = "pnlAvoidStation";
			this.pnlAvoidStation.Size = new System.Drawing.Size(240, 45);
			this.pnlAvoidStation.Visible = false;
			this.pnlAvoidStation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidStation_MouseDown);
			this.pnlAvoidStation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidStation_MouseUp);
			// 
			// lblStationToAvoid
			// 
			this.lblStationToAvoid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblStationToAvoid.ForeColor = System.Drawing.Color.Gray;
			this.lblStationToAvoid.Location = new System.Drawing.Point(10, 14);
			this.lblStationToAvoid.Name = "lblStationToAvoid";
			this.lblStationToAvoid.Size = new System.Drawing.Size(163, 20);
			this.lblStationToAvoid.Text = "Tap here to add";
			this.lblStationToAvoid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidStation_MouseDown);
			this.lblStationToAvoid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlAvoidStation_MouseUp);
			// 
			// picLine
			// 
			this.picLine.Location = new System.Drawing.Point(0, 136);
			this.picLine.Name = "picLine";
			this.picLine.Size = new System.Drawing.Size(120, 32);
			this.picLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLine_MouseDown);
			this.picLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picLine_MouseUp);
			// 
			// lblAvoidTitle
			// 
			this.lblAvoidTitle.Location = new System.Drawing.Point(0, 115);
			this.lblAvoidTitle.Name = "lblAvoidTitle";
			this.lblAvoidTitle.Size = new System.Drawing.Size(240, 18);
			this.lblAvoidTitle.Text = "Avoid one of the following:";
			// 
			// picStation
			// 
			this.picStation.Location = new System.Drawing.Point(120, 136);
			this.picStation.Name = "picStation";
			this.picStation.Size = new System.Drawing.Size(120, 32);
			this.picStation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picStation_MouseDown);
			this.picStation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picStation_MouseUp);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.mnuCancel);
			this.menuItem1.MenuItems.Add(this.mnuResetDepart);
			this.menuItem1.Text = "Menu";
			// 
			// mnuResetDepart
			// 
			this.mnuResetDepart.Text = "Reset departure";
			this.mnuResetDepart.Click += new System.EventHandler(this.mnuResetDepart_Click);
			// 
			// FrmAdvancedSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.picStation);
			this.Controls.Add(this.lblAvoidTitle);
			this.Controls.Add(this.picLine);
			this.Controls.Add(this.pnlAvoidStation);
			this.Controls.Add(this.pnlAvoidLine);
			this.Controls.Add(this.pnlTime);
			this.Controls.Add(this.lblDepartureAt);
			this.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.Color.Black;
			this.Menu = this.mainMenu1;
			this.Name = "FrmAdvancedSearch";
			this.Text = "City Advisor";
			this.Load += new System.EventHandler(this.FrmAdvancedSearch_Load);
			this.Resize += new System.EventHandler(this.FrmAdvancedSearch_Resize);
			this.panel1.ResumeLayout(false);
			this.pnlTime.ResumeLayout(false);
			this.pnlAvoidLine.ResumeLayout(false);
			this.pnlAvoidStation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public FrmAdvancedSearch()
		{
			InitializeComponent();
			lblDepartureAt.Text = Resources.AdvSearch_SetDepTime;
			mnuOK.Text = Resources.AdvSearch_Search;
			mnuCancel.Text = Resources.AdvSearch_Cancel;
			lblTitle.Text = Resources.AdvSearch_Title;
			lblAvoidTitle.Text = Resources.AdvSearch_AvoidFollowing;
			// A negative DepartureTime means no time has been set. Otherwise it counts minutes
			// since midnight, so 545 splits into 9 and 5.
			if (Program.DepartureTime < 0)
			{
				hour = DateTime.Now.Hour; minute = DateTime.Now.Minute;
			}
			else
			{
				hour = Program.DepartureTime / 60;
				minute = Program.DepartureTime % 60;
			}
			timefont = new Font(Program.font, 16, FontStyle.Regular);
			tick = false;
			mnuOK.Text = Resources.AdvSearch_Search;
			mnuCancel.Text = Resources.AdvSearch_Cancel;
			lblDepartureAt.Text = Resources.AdvSearch_SetDepTime;
			lblTypeHere.Text = Resources.AdvSearch_TypeToAdd;
			lblStationToAvoid.Text = Resources.AdvSearch_TypeToAdd;
		}

		private void FrmAdvancedSearch_Load(object sender, System.EventArgs e)
		{
			picHourUp.Image = Images.adv_timeup;
			picHourDown.Image = Images.adv_timedown;
			picHour.Image = Images.adv_timeclock;
			picMinuteUp.Image = Images.adv_timeup;
			picMinuteDown.Image = Images.adv_timedown;
			picMinute.Image = Images.adv_timeclock;
			// D2 pads to two digits, so 7 is drawn as "07" over the clock image.
			Program.DrawStringOnImage(Images.adv_timeclock, picHour, string.Format("{0:D2}", hour), Color.Black, timefont, 0, 0, 0);
			Program.DrawStringOnImage(Images.adv_timeclock, picMinute, string.Format("{0:D2}", minute), Color.Black, timefont, 0, 0, 0);
			Program.DrawStringOnImage(Images.adv_avoidline_mask, picAvoidLine, Resources.AdvSearch_Add, Color.Gray, this.Font, 0, 0, 0);

			// Both avoid panels sit at the same spot and only one is visible at a time; picLine
			// and picStation switch between them.
			pnlAvoidStation.Top = pnlAvoidLine.Top;
			Program.DrawStringOnColor(Color.FromArgb(48, 48, 48), picLine, Resources.AdvSearch_AvoidLine, Color.White, this.Font, 0, 0, 0);
			Program.DrawStringOnColor(Color.FromArgb(200, 200, 200), picStation, Resources.AdvSearch_AvoidStation, Color.Black, this.Font, 0, 0, 0);
			pnlAvoidLine.Visible = true;
			pnlAvoidStation.Visible = false;

			// When the form is reopened, an earlier line or station choice is shown again from the
			// values stored on Program.
			if (Program.AvoidLineHash != 0)
			{
				picAvoidLine.Image = Program.AvoidLineImage;
				lblTypeHere.Text = string.Format(Resources.AdvSearch_Avoid, Program.AvoidLine);
			}
			if (Program.AvoidStation > 0)
			{
				lblStationToAvoid.Text = Program.AvoidStationName;
			}

		}

		/// <summary>
		/// Wraps at the ends, so 23 + 1 gives 0 and 0 - 1 gives 23, then redraws the hour image.
		/// </summary>
		private void ChangeHour()
		{
			hour += change;
			if (hour > 23)
				hour = 0;
			else if (hour < 0)
				hour = 23;
			Program.DrawStringOnImage(Images.adv_timeclock, picHour, string.Format("{0:D2}", hour), Color.Black, timefont, 0, 0, 0);
		}

		/// <summary>
		/// Wraps without carrying into the hour, so 59 + 1 gives 0 and the hour stays the same.
		/// </summary>
		private void ChangeMinute()
		{
			minute += change;
			if (minute > 59)
				minute = 0;
			else if (minute < 0)
				minute = 59;
			Program.DrawStringOnImage(Images.adv_timeclock, picMinute, string.Format("{0:D2}", minute), Color.Black, timefont, 0, 0, 0);
		}

		/// <summary>
		/// Centres the time panel horizontally; a width of 240 with the panel's 147 gives a Left of
		/// 46.
		/// </summary>
		private void FrmAdvancedSearch_Resize(object sender, System.EventArgs e)
		{
			pnlTime.Top = lblDepartureAt.Top + lblDepartureAt.Height;
			pnlTime.Left = (this.Width - pnlTime.Width) / 2;
		}

		private void pnlTime_Paint(object sender, PaintEventArgs e)
		{
			// Stretches the whole background image over the panel; only the area being repainted
			// is drawn.
			e.Graphics.DrawImage(Images.adv_timeback, pnlTime.ClientRectangle, new Rectangle(0, 0, Images.adv_timeback.Width, Images.adv_timeback.Height), GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Sets the direction and starts the repeat timer. Resetting tick means a quick tap that
		/// ends before the first tick is counted at release.
		/// </summary>
		private void picHourUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picHourUp.Image = Images.adv_timeup_selected;
			isHour = true;
			change = 1;
			tmrChangeValue.Enabled = true;
			tick = false;
		}

		/// <summary>
		/// Restoring 400 ms makes the next press start slow again. If the timer never fired, one
		/// step is applied here, so a tap moves the value by exactly one and a hold adds no extra
		/// step on release.
		/// </summary>
		private void picHourUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picHourUp.Image = Images.adv_timeup;
			tmrChangeValue.Enabled = false;
			tmrChangeValue.Interval = 400;
			if (!tick) ChangeHour();
		}

		private void picMinuteUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picMinuteUp.Image = Images.adv_timeup_selected;
			isHour = false;
			change = 1;
			tmrChangeValue.Enabled = true;
			tick = false;
		}

		private void picMinuteUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picMinuteUp.Image = Images.adv_timeup;
			tmrChangeValue.Enabled = false;
			tmrChangeValue.Interval = 400;
			if (!tick) ChangeMinute();
		}

		private void picMinuteDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picMinuteDown.Image = Images.adv_timedown_selected;
			isHour = false;
			change = -1;
			tmrChangeValue.Enabled = true;
			tick = false;
		}

		private void picMinuteDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picMinuteDown.Image = Images.adv_timedown;
			tmrChangeValue.Enabled = false;
			tmrChangeValue.Interval = 400;
			if (!tick) ChangeMinute();
		}

		private void picHourDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picHourDown.Image = Images.adv_timedown_selected;
			isHour = true;
			change = -1;
			tmrChangeValue.Enabled = true;
			tick = false;
		}

		private void picHourDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picHourDown.Image = Images.adv_timedown;
			tmrChangeValue.Enabled = false;
			tmrChangeValue.Interval = 400;
			if (!tick) ChangeHour();
		}

		/// <summary>
		/// Each tick steps the chosen value and shortens the interval by 100 ms. The gaps run 400,
		/// 300, 200 and 100 ms, then stay at 100 because 100 is not above 100.
		/// </summary>
		private void tmrChangeValue_Tick(object sender, EventArgs e)
		{
			tick = true;
			if (isHour) ChangeHour(); else ChangeMinute();
			if (tmrChangeValue.Interval > 100) tmrChangeValue.Interval -= 100;
		}

		/// <summary>
		/// Stored as minutes since midnight, so 14:30 becomes 870; the largest value, 1439, fits in
		/// a short.
		/// </summary>
		private void mnuOK_Click(object sender, System.EventArgs e)
		{
			Program.DepartureTime = (short)(hour * 60 + minute);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Clears the departure time and both avoid choices, including the SearchEngine
		/// collections. It still returns OK, so the caller picks up the cleared state.
		/// </summary>
		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
			Program.DepartureTime = -1;
			Program.AvoidLine = "";
			Program.AvoidLineHash = 0;
			Program.AvoidStationName = ""; Program.AvoidStation = -1;
			SearchEngine.AvoidedStations.Clear();
			SearchEngine.AvoidedLines.Clear();
			DialogResult = DialogResult.OK;
		}

		private void picAvoidLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			pnlAvoidLine.BackColor = Color.FromArgb(48, 48, 48);
		}

		/// <summary>
		/// The panel and its label reuse the picture handlers; the null arguments are not read
		/// there.
		/// </summary>
		private void pnlAvoidLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picAvoidLine_MouseDown(null, null);
		}

		/// <summary>
		/// Opens the line picker. OK with a line set shows that line's image and name. Any other
		/// outcome removes the avoided line, so cancelling the picker also drops an earlier choice.
		/// The picker is disposed after each use.
		/// </summary>
		private void picAvoidLine_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			pnlAvoidLine.BackColor = Color.White;
			FrmSelectLine frmSelectLine = new FrmSelectLine();
			if (frmSelectLine.ShowDialog() == DialogResult.OK && Program.AvoidLine != null)
			{
				picAvoidLine.Image = Program.AvoidLineImage;
				lblTypeHere.Text = string.Format(Resources.AdvSearch_Avoid, Program.AvoidLine);
			}
			else
			{
				Program.DrawStringOnImage(Images.adv_avoidline_mask, picAvoidLine,
					Resources.AdvSearch_Add, Color.Gray, this.Font, 0, 0, 0);
				Program.AvoidLine = null; Program.AvoidLineHash = 0;
				SearchEngine.AvoidedLines.Clear();
				lblTypeHere.Text = Resources.AdvSearch_TypeToAdd;
			}
			frmSelectLine.Dispose();
		}

		private void pnlAvoidLine_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picAvoidLine_MouseUp(null, null);
		}

		/// <summary>
		/// Gray fill gives the pressed look until MouseUp redraws the tab.
		/// </summary>
		private void picLine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Program.DrawStringOnColor(Color.FromArgb(128, 128, 128), picLine, Resources.AdvSearch_AvoidLine, Color.Black, this.Font, 0, 0, 0);
		}

		/// <summary>
		/// Highlights the line tab, dims the station tab and shows the line panel in place of the
		/// station panel.
		/// </summary>
		private void picLine_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Program.DrawStringOnColor(Color.FromArgb(48, 48, 48), picLine, Resources.AdvSearch_AvoidLine, Color.White, this.Font, 0, 0, 0);
			Program.DrawStringOnColor(Color.FromArgb(200, 200, 200), picStation, Resources.AdvSearch_AvoidStation, Color.Black, this.Font, 0, 0, 0);
			pnlAvoidLine.Visible = true;
			pnlAvoidStation.Visible = false;
		}

		private void picStation_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Program.DrawStringOnColor(Color.FromArgb(128, 128, 128), picStation, Resources.AdvSearch_AvoidStation, Color.Black, this.Font, 0, 0, 0);
		}

		/// <summary>
		/// Mirror of picLine_MouseUp: highlights the station tab, dims the line tab and swaps the
		/// visible panel.
		/// </summary>
		private void picStation_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Program.DrawStringOnColor(Color.FromArgb(48, 48, 48), picStation, Resources.AdvSearch_AvoidStation, Color.White, this.Font, 0, 0, 0);
			Program.DrawStringOnColor(Color.FromArgb(200, 200, 200), picLine, Resources.AdvSearch_AvoidLine, Color.Black, this.Font, 0, 0, 0);
			pnlAvoidLine.Visible = false;
			pnlAvoidStation.Visible = true;
		}

		private void pnlAvoidStation_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			pnlAvoidStation.BackColor = Color.FromArgb(48, 48, 48);
		}

		/// <summary>
		/// The station picker is built once for the current city and then reused through
		/// Program.frmSelectStation. On OK with a selection, that station becomes the only entry in
		/// AvoidedStations, stored with value 0. Otherwise the avoided station is cleared.
		/// </summary>
		private void pnlAvoidStation_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			pnlAvoidStation.BackColor = Color.White;
			if (Program.frmSelectStation == null)
				Program.frmSelectStation = new FrmSelectStation(Program.currentCity);
			if (Program.frmSelectStation.ShowDialog() == DialogResult.OK && Program.selectedStation != null)
			{
				lblStationToAvoid.Text = Program.selectedStation.Value;
				Program.AvoidStationName = Program.selectedStation.Value;
				Program.AvoidStation = Program.selectedStation.Key;
				SearchEngine.AvoidedStations.Clear();
				SearchEngine.AvoidedStations.Add(Program.AvoidStation, 0);
			}
			else
			{
				lblStationToAvoid.Text = Resources.AdvSearch_TypeToAdd;
				Program.AvoidStationName = ""; Program.AvoidStation = -1;
				SearchEngine.AvoidedStations.Clear();
			}
		}

		/// <summary>
		/// Resets only the departure time and leaves any avoid choice in place.
		/// </summary>
		private void mnuResetDepart_Click(object sender, System.EventArgs e)
		{
			Program.DepartureTime = -1;
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Works as a min-first queue: AddNode keeps nodes in ascending Value order, so the head is
	/// always the smallest.
	/// </summary>
	public class SelectionLinkedList : LinkedList<SelectionData>
	{
		public SelectionData PopMinValueNode()
		{
			LinkedListNode<SelectionData> node = this.First;
			// An empty list yields null instead of throwing.
			if (node == null)
				return null;
			SelectionData result = node.Value;
			this.RemoveFirst();
			return result;
		}
		/// <summary>
		/// Linear scan from the head, so among matches it returns the one with the smallest Value;
		/// returns null if nothing matches.
		/// </summary>
		public SelectionData SearchByToStation(short station)
		{
			LinkedListNode<SelectionData> node = this.First;
			while (node != null)
			{
				if (node.Value.ToStation == station)
					return node.Value;
				node = node.Next;
			}
			return null;
		}
		public SelectionData SearchByArcIndex(short arcIndex)
		{
			LinkedListNode<SelectionData> node = this.First;
			while (node != null)
			{
				if (node.Value.ArcIndex == arcIndex)
					return node.Value;
				node = node.Next;
			}
			return null;
		}
		/// <summary>
		/// Keeps the list sorted ascending by Value, scanning from the tail; an equal Value goes
		/// before the existing ones, so the newest of a tie is popped first. With Values 3, 5, 8,
		/// adding 5 lands between 3 and the old 5.
		/// </summary>
		public void AddNode(SelectionData data)
		{
			LinkedListNode<SelectionData> node = this.Last;
			while (node != null)
			{
				if (data.Value > node.Value.Value)
				{
					this.AddAfter(node, data);
					return;
				}
				else
				{
					node = node.Previous;
				}
			}
			// Reached when the list is empty or no node has a smaller Value, so the new node
			// becomes the head.
			this.AddFirst(data);
		}
	}
	/// <summary>
	/// Plain record with public fields; the parameterless constructor leaves every field at zero.
	/// </summary>
	public class ArcTableItem
	{
		public short FromStation;
		public short ToStation;
		public short LineID;
		public short Distance;
		public short Time;
		public short TimeForConnecting;
		public short TimeOffset;
		public short TransportID;
		public int LineNameHash;

		/// <summary>
		/// The parameter order differs from the field order: the line-name hash comes before the
		/// transport ID.
		/// </summary>
		public ArcTableItem(short _fromstation, short _tostation, short _lineID, short _distance, short _time,
			short _timeforconnecting, short _timeoffset, int _LineNameHash, short _transportID)
		{
			FromStation = _fromstation;
			ToStation = _tostation;
			LineID = _lineID;
			Distance = _distance;
			Time = _time;
			TimeForConnecting = _timeforconnecting;
			TimeOffset = _timeoffset;
			LineNameHash = _LineNameHash;
			TransportID = _transportID;
		}
		public ArcTableItem(){}
	}
}
