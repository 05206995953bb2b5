/*
 * Windows Forms main screen where the user picks a departure and a destination station, then runs
 * a route search between them. On load it sets the button images and starts loading the saved city
 * map on a separate thread, which posts the map name back through Invoke. The handlers share two
 * name/ID pairs for the chosen stations, where an ID of -1 means none is chosen yet. They also
 * exchange data with the dialogs through Program's static members: a dialog fills currentCity,
 * selectedStation, DepartureTime or the tourist-site fields, and the handler reads them once the
 * dialog returns. A search passes both IDs, the departure minute and the optimization setting to
 * SearchEngine.Search and shows FrmResult.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using branenor.CityAdvisor.Properties;

namespace branenor.CityAdvisor
{
	/// <summary>
	/// 主窗体
	/// </summary>
	public class FrmMain : Form
	{
		/// <summary>
		/// Heights in pixels, doubled on high-resolution screens; FrmMain_Resize and
		/// pnlToolbar_Paint use ButtonBarHeight to keep the station panel and bar image clear of
		/// each other.
		/// </summary>
		private int ButtonBarHeight = Program.IsHighResolution ? 126 : 63;
		private int ButtonHeight = Program.IsHighResolution ? 120 : 60;
		
		/// <summary>
		/// Created on the first Home click and then reused for every later opening.
		/// </summary>
		private FrmQuickStation quickstation;
		/// <summary>
		/// Bound to setSelectMap so that LoadMap, running off the UI thread, can update the label
		/// through Invoke.
		/// </summary>
		private SelectMap changeSelectMap;
		
		private IContainer components;
		private PictureBox BtnInformation;
		private PictureBox BtnMap;
		private PictureBox BtnHome;
		private PictureBox BtnSettings;
		private PictureBox ImgStationA;
		private PictureBox ImgStationB;
		private PictureBox ImgStationTextA;
		private PictureBox ImgStationTextB;
		private Panel PnlStations;
		private PictureBox BtnSearch;
		private Label lblSelectedMap;
		private PictureBox btnSearchOption;
		private Panel pnlToolbar;
		private Label lblSearchOption;
		
		/// <summary>
		/// 起始站点名称
		/// </summary>
		private string selectedStationA = "";
		/// <summary>
		/// 终止站点名称
		/// </summary>
		private string selectedStationB = "";
		/// <summary>
		/// 起始站点ID
		/// </summary>
		private short selectedStationIDA = -1;
		/// <summary>
		/// 终止站点ID
		/// </summary>
		private short selectedStationIDB = -1;

        public FrmMain()
        {
			InitializeComponent();
			// The delegate must exist before FrmMain_Load starts the LoadMap thread, which calls
			// Invoke with it.
			changeSelectMap = new SelectMap(this.setSelectMap);
        }
		
		/// <summary>
		/// 窗体载入事件
		/// </summary>
		private void FrmMain_Load(object sender, EventArgs e)
		{
			BtnInformation.Image = Images.button_information_normal;
			BtnMap.Image = Images.button_map_normal;
			BtnHome.Image = Images.button_home_normal;
			BtnSettings.Image = Images.button_settings_normal;
			ImgStationA.Image = Images.station_a;
			ImgStationB.Image = Images.station_b;
			ImgStationTextA.Image = Images.station_box;
			ImgStationTextB.Image = Images.station_box;
			BtnSearch.Image = Images.button_search_normal;
			btnSearchOption.Image = Images.button_search_option_normal;
			
			// Shows a loading text until LoadMap replaces it with the map name through
			// setSelectMap.
			lblSelectedMap.Text = Resources.Main_Loading;
			
			// The map is built on a separate thread so loading does not block the form from
			// showing.
			new Thread(new ThreadStart(LoadMap)).Start();
			
			// Matches the default search options of leaving now with no lines or stations avoided;
			// btnSearchOption_MouseUp rebuilds this text after the options change.
			lblSearchOption.Text = Resources.SearchOptionDeparture + Resources.SearchOptionNow + "\n" + Resources.SearchOptionNormal;
		}

		#region 自定义事件
		private void BtnInformation_MouseDown(object sender, MouseEventArgs e)
		{
			BtnInformation.Image = Images.button_information_pushed;
		}
		
		private void BtnInformation_MouseUp(object sender, MouseEventArgs e)
		{
			BtnInformation.Image = Images.button_information_normal;
		}
		
		private void BtnMap_MouseDown(object sender, MouseEventArgs e)
		{
			BtnMap.Image = Images.button_map_pushed;
		}
		
		private void BtnMap_MouseUp(object sender, MouseEventArgs e)
		{
			BtnMap.Image = Images.button_map_normal;
			FrmSelectMap frmSelectMap = new FrmSelectMap();
			// The city is rebuilt only if the dialog returns OK and reports a different city; any
			// other result just closes the dialog.
			if (frmSelectMap.ShowDialog() == DialogResult.OK && Program.selectedCityChanged)
			{
				Cursor.Current = Cursors.WaitCursor;
				
				string city = Program.selectedCity;
				// The old city is disposed before it is replaced.
				Program.currentCity.Dispose();
				Program.currentCity = new City(city);
				this.lblSelectedMap.Text = Program.currentCity.MapName;
				
				// The cached station picker was built from the old city, so it is dropped and
				// ImgStationTextA_Click creates a new one. The IDs go back to -1, which stops
				// BtnSearch_Click until new stations are picked.
				Program.frmSelectStation = null;
				this.selectedStationA = "";
				this.selectedStationB = "";
				this.selectedStationIDA = -1;
				this.selectedStationIDB = -1;
				
				Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
				Program.DrawStringOnImage(Images.station_box, ImgStationTextB, this.selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
				Cursor.Current = Cursors.Default;
			}
			frmSelectMap.Dispose();
		}
		
		private void BtnHome_MouseDown(object sender, MouseEventArgs e)
		{
			BtnHome.Image = Images.button_home_pushed;
		}
		
		private void BtnHome_MouseUp(object sender, MouseEventArgs e)
		{
			BtnHome.Image = Images.button_home_normal;
			
			if (quickstation == null)
			{
				quickstation = new FrmQuickStation();
			}
			// Cleared before each opening, so leaving by Return or the close box changes nothing.
			this.quickstation.ReturnValue = 0;
			this.quickstation.ShowDialog();
			// Codes set by FrmQuickStation: 1 uses the home station as departure, 2 as
			// destination, 3 picks a favorite as destination, 4 picks a tourist site, and 5 swaps
			// the two ends.
			switch (quickstation.ReturnValue)
			{
				case 1:
					// A home station ID of 0 or less means none is saved for this map, so a
					// message is shown instead.
					if (Program.ProgramSettings.GetHomeStation(Program.currentCity.MapGuid) > 0)
					{
						selectedStationIDA = Program.ProgramSettings.GetHomeStation(Program.currentCity.MapGuid);
						selectedStationA = Program.currentCity.FindStationById(this.selectedStationIDA).Name;
						// Names over 27 characters are cut to 25 and "..." is added, so a
						// 30-character name becomes 28 characters on screen. Only the display
						// string is shortened; the ID is kept whole.
						if (selectedStationA.Length > 27)
						{
							selectedStationA = selectedStationA.Substring(0, 25) + "...";
						}
						Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
					}
					else
					{
						MessageBox.Show(Resources.Main_Home_Not_Set);
					}
					break;
				case 2:
					if (Program.ProgramSettings.GetHomeStation(Program.currentCity.MapGuid) > 0)
					{
						selectedStationIDB = Program.ProgramSettings.GetHomeStation(Program.currentCity.MapGuid);
						selectedStationB = Program.currentCity.FindStationById(this.selectedStationIDB).Name;
						if (selectedStationB.Length > 27)
						{
							selectedStationB = selectedStationB.Substring(0, 25) + "...";
						}
						Program.DrawStringOnImage(Images.station_box, ImgStationTextB, selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
					}
					else
					{
						MessageBox.Show(Resources.Main_Home_Not_Set);
					}
					break;
				case 3:
					FrmFavorites frmFavorites = new FrmFavorites(false, Program.currentCity, true);
					if (frmFavorites.ShowDialog() == DialogResult.OK)
					{
						try
						{
							// Program.selectedStation is filled by FrmFavorites as a key/value
							// pair of station ID and name.
							selectedStationIDB = Program.selectedStation.Key;
							selectedStationB = Program.selectedStation.Value;
							if (selectedStationB.Length > 27)
							{
								selectedStationB = selectedStationB.Substring(0, 25) + "...";
							}
							Program.DrawStringOnImage(Images.station_box, ImgStationTextB, this.selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
						}
						catch
						{
							// Intentionally left blank
						}
					}
					frmFavorites.Dispose();
					break;
				case 4:
					FrmTourists frmTourists = new FrmTourists(Program.currentCity);
					if (frmTourists.ShowDialog() == DialogResult.OK)
					{
						try
						{
                            // Program.SetTouristSiteAs is 1 for departure and 2 for destination;
                            // any other value leaves both ends unchanged. The departure or
                            // destination then holds the site's name together with its station ID.
                            if (Program.SetTouristSiteAs == 1)
                            {
                                 selectedStationIDA = Program.SelectedTouristSite.StationId;
                                 selectedStationA = Program.SelectedTouristSite.SiteName;
                                 if (this.selectedStationA.Length > 27)
                                 {
                                    this.selectedStationA = this.selectedStationA.Substring(0, 25) + "...";
                                 }
                                 Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
                            }
                            else if (Program.SetTouristSiteAs == 2)
                            {
                                 selectedStationIDB = Program.SelectedTouristSite.StationId;
                                 selectedStationB = Program.SelectedTouristSite.SiteName;
                                 if (selectedStationB.Length > 27)
                                 {
                                     selectedStationB = selectedStationB.Substring(0, 25) + "...";
                                 }
                                 Program.DrawStringOnImage(Images.station_box, ImgStationTextB, this.selectedStationB, this.ForeColor, this.Font, 0, 0, 0);                                
                            }

						}
						catch
						{
							// Intentionally left blank
						}
					}
					frmTourists.Dispose();
					break;
				case 5:
					// Swaps the IDs and names together so each name stays paired with its ID, then
					// redraws both boxes.
					short stationID = selectedStationIDA;
					selectedStationIDA = selectedStationIDB;
					selectedStationIDB = stationID;
					
					string station = selectedStationB;
					selectedStationB = selectedStationA;
					selectedStationA = station;
					
					Program.DrawStringOnImage(Images.station_box, ImgStationTextB, this.selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
					Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
					break;
			}
		}
		
		private void BtnSettings_MouseDown(object sender, MouseEventArgs e)
		{
			BtnSettings.Image = Images.button_settings_pushed;
		}
		
		private void BtnSettings_MouseUp(object sender, MouseEventArgs e)
		{
			BtnSettings.Image = Images.button_settings_normal;
			FrmSettings frm = new FrmSettings();
			frm.ShowDialog();
			frm.Dispose();
		}
		
		private void FrmMain_Resize(object sender, EventArgs e)
		{
			int screenWidth;
			int screenHeight;
			
			// Working-area size, which leaves out the taskbar.
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			screenWidth = screen.Width;
			screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
			// Centers the panel horizontally, and vertically in the space above the button bar.
			// For example, height 588, bar 63 and panel 400 give Top = (588 - 63 - 400) / 2 = 62.
			this.PnlStations.Left = (screenWidth - this.PnlStations.Width) / 2;
			this.PnlStations.Top = (screenHeight - this.ButtonBarHeight - this.PnlStations.Height) / 2;
			// When the panel is taller than the free space, its top is kept at 0 so the top edge
			// stays visible.
			if (this.PnlStations.Top < 0)
			{
				this.PnlStations.Top = 0;
			}
		}
		
		private void BtnSearch_MouseDown(object sender, MouseEventArgs e)
		{
			BtnSearch.Image = Images.button_search_pushed;
		}
		
		private void BtnSearch_MouseUp(object sender, MouseEventArgs e)
		{
			BtnSearch.Image = Images.button_search_normal;
		}
		
		private void ImgStationTextA_Click(object sender, EventArgs e)
		{
			// Does nothing while no city is loaded, such as before LoadMap finishes.
			if (Program.currentCity == null)
			{
				return;
			}
			
			// One picker is shared by both station boxes through Program.frmSelectStation. Its
			// search text is cleared before each opening so the last query does not carry over.
			if (Program.frmSelectStation == null)
			{
				Program.frmSelectStation = new FrmSelectStation(Program.currentCity);
			}
			Program.frmSelectStation.txtStationName.Text = "";
			Program.frmSelectStation.IMPanel.Enabled = true;
			
			if (Program.frmSelectStation.ShowDialog() == DialogResult.OK)
			{
				selectedStationA = Program.selectedStation.Value;
				if (selectedStationA.Length > 27)
				{
					selectedStationA = selectedStationA.Substring(0, 25) + "...";
				}
				// The ID comes from the pair's key; only the displayed name may be shortened.
				selectedStationIDA = Program.selectedStation.Key;
				
				Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
			}
		}
		
		private void ImgStationTextB_Click(object sender, EventArgs e)
		{
			if (Program.currentCity == null)
			{
				return;
			}
			
			if (Program.frmSelectStation == null)
			{
				Program.frmSelectStation = new FrmSelectStation(Program.currentCity);
			}
			Program.frmSelectStation.txtStationName.Text = "";
			Program.frmSelectStation.IMPanel.Enabled = true;
			
			if (Program.frmSelectStation.ShowDialog() == DialogResult.OK)
			{
				selectedStationB = Program.selectedStation.Value;
				if (selectedStationB.Length > 27)
				{
					selectedStationB = selectedStationB.Substring(0, 25) + "...";
				}
				selectedStationIDB = Program.selectedStation.Key;
				Program.DrawStringOnImage(Images.station_box, ImgStationTextB, selectedStationB, this.ForeColor, this.Font, 0, 0, 0);	
			}
		}
		
		/// <summary>
		/// [搜索]按钮点击事件
		/// </summary>
		private void BtnSearch_Click(object sender, EventArgs e)
		{
			// Searches only when both ends are chosen (not -1) and differ; otherwise the click
			// does nothing.
			if (selectedStationIDA != -1 && selectedStationIDB != -1 && selectedStationIDA != selectedStationIDB)
			{			
                #region 搜索
                //当次搜索出发时间
                DateTime now = DateTime.Now;
                // Departure is counted in minutes since midnight, so 14:35 gives 14 * 60 + 35 =
                // 875. A Program.DepartureTime of 0 or more, set through the search options,
                // replaces the current time.
                short departure = (short)(now.Hour * 60 + now.Minute);

                if (Program.DepartureTime >= 0)
                {
                    departure = Program.DepartureTime;
                }

                //调用SearchEngine
                int distance = 0;
                short travelTime = 0;
                short connectingLength;
                short pathLength = 0;
                Path path = new Path();      
                Connecting[] connectings;
                Stops[] stops;
                //获得optimzation
                short optimization = Settings.GetInstance().GetTimeOptimization();

                // Results come back through out parameters; the connectings array may hold unused
                // entries after the real ones.
                SearchEngine.Search(Program.currentCity, this.selectedStationIDA, this.selectedStationIDB, departure, optimization,
                                    out distance, out travelTime, out connectingLength, out connectings, out pathLength, out stops);


                foreach (Connecting connecting in connectings)
                {
                    // An entry whose time and both station IDs are zero ends the list of real
                    // connectings, so copying stops there.
                    if (connecting.Time == 0 && connecting.StartStationID == 0 && connecting.EndStationID == 0)
                        break;
                    else
                        path.Connectings.Add(connecting);
                }

                path.Length = connectingLength;
                path.Time = travelTime;

                //设置出发时间
                DateTime timeDepart = new DateTime(1999, 1, 1, departure / 60, departure % 60, 0);

                               

                #endregion

                // A zero path length means no route, so the result form is not shown.
                if (pathLength != 0)
				{
				    FrmResult frmResult = new FrmResult(path, timeDepart);
					frmResult.ShowDialog();
					frmResult.Dispose();
				}
				else
				{
					MessageBox.Show(Resources.Main_Path_Not_Found);
				}
			}
		}
		
		/// <summary>
		/// The pressed box image is drawn with the current name. MouseUp draws the normal image
		/// back with the same text.
		/// </summary>
		private void ImgStationTextA_MouseDown(object sender, MouseEventArgs e)
		{
			Program.DrawStringOnImage(Images.station_box_pushed, ImgStationTextA, selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
		}
		
		private void ImgStationTextB_MouseDown(object sender, MouseEventArgs e)
		{
			Program.DrawStringOnImage(Images.station_box_pushed, ImgStationTextB, selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
		}
		
		private void ImgStationTextB_MouseUp(object sender, MouseEventArgs e)
		{
			Program.DrawStringOnImage(Images.station_box, ImgStationTextB, this.selectedStationB, this.ForeColor, this.Font, 0, 0, 0);
		}
		
		private void ImgStationTextA_MouseUp(object sender, MouseEventArgs e)
		{
			Program.DrawStringOnImage(Images.station_box, ImgStationTextA, this.selectedStationA, this.ForeColor, this.Font, 0, 0, 0);
		}
		#endregion

		/// <summary>
		/// [信息]按钮点击事件
		/// </summary>
		private void BtnInformation_Click(object sender, EventArgs e)
		{
			FrmInformation frmInformation = new FrmInformation();
			frmInformation.ShowDialog();
			frmInformation.Dispose();
		}

		/// <summary>
		/// 初始化地图
		/// </summary>
		private void LoadMap()
		{
			try
			{
				// The map file path is the map folder plus the file name saved in the settings.
				Program.selectedCity = Program.MapPath + Program.ProgramSettings.GetMap();
				if (Program.currentCity != null)
				{
					Program.currentCity.Dispose();
				}
				Program.currentCity = new City(Program.selectedCity);
				// Invoke runs setSelectMap on the UI thread, because this method runs on the
				// thread started in FrmMain_Load.
				this.Invoke(this.changeSelectMap, new string[] { Program.currentCity.MapName });
			}
			catch
			{
				// If loading fails for any reason, the user is asked to pick a city. Cancelling,
				// or confirming without a change, shows a message and exits the application.
				string city;
				FrmSelectMap frmSelectMap = new FrmSelectMap();
				if (frmSelectMap.ShowDialog() == DialogResult.OK && Program.selectedCityChanged)
				{
					city = Program.selectedCity;
				}
				else
				{
					MessageBox.Show(Resources.Main_Default_City_Non_Valid);
					Application.Exit();
					return;
				}
				
				frmSelectMap.Dispose();
				if (Program.currentCity != null)
				{
					Program.currentCity.Dispose();
				}
				Program.currentCity = new City(city);
				this.Invoke(this.changeSelectMap, new string[] { Program.currentCity.MapName });
				// Only the file name after the last backslash or slash is stored, so a path ending
				// in "\x.map" saves "x.map".
				Program.ProgramSettings.SaveMap(
					Program.selectedCity.Substring(Program.selectedCity.LastIndexOfAny(new char[] { '\\', '/' }) + 1),
					Program.currentCity.MapGuid);
				// After this fallback choice, the saved time optimization is also set to 1.
				Program.ProgramSettings.SaveTimeOptimization(1);
			}
		}
		
		/// <summary>
		/// 设置当前地图
		/// </summary>
		/// <param name="text">地图标题</param>
		private void setSelectMap(string text)
		{
			this.lblSelectedMap.Text = text;
			// Puts a gray prompt into the departure box once the map is ready.
			Program.DrawStringOnImage(Images.station_box, ImgStationTextA, Resources.Main_SetDepartureHere, Color.Gray, this.Font, 0, 0, 0);
		}
		
		/// <summary>
		/// [搜索选项]按钮按下事件
		/// </summary>
		private void btnSearchOption_MouseDown(object sender, MouseEventArgs e)
		{
			btnSearchOption.Image = Images.button_search_option_pushed;
		}
		
		/// <summary>
		/// [搜索选项]按钮弹起事件
		/// </summary>
		private void btnSearchOption_MouseUp(object sender, MouseEventArgs e)
		{
			btnSearchOption.Image = Images.button_search_option_normal;
			FrmAdvancedSearch frmAdvancedSearch = new FrmAdvancedSearch();
			if (frmAdvancedSearch.ShowDialog() == DialogResult.OK)
			{
				// Builds the options label one line at a time: the departure, then the avoided
				// lines and stations, or the normal text if nothing is avoided.
				string result = Resources.SearchOptionDeparture + " ";
				// -1 means leave now; any other value is shown as hours and minutes, so 545
				// becomes "09:05".
				if (Program.DepartureTime == -1)
				{
					result += Resources.SearchOptionNow + "\n";
				}
				else
				{
					result += String.Format("{0:00}", Program.DepartureTime / 60) + ":" + String.Format("{0:00}", Program.DepartureTime % 60) + "\n";
				}
				
				bool hasOption = false;
				string value;
				if (SearchEngine.AvoidedLines.Count > 0)
				{
					hasOption = true;
					value = String.Empty;
                    // Names are added with ", " until the text passes 10 characters. The trailing
                    // ", " is then removed, so "A1", "B22" and "C333" give "A1, B22, C333".
                    foreach (TransportLine line in SearchEngine.AvoidedLines.Values)
                    {
                        value += line.Name + ", ";
                        if (value.Length > 10)
                        {
                            break;
                        }
                    }
					value = value.Substring(0, value.Length - 2);
					result += Resources.SearchOptionAvoid + " " + value + "\n";
				}
				if (SearchEngine.AvoidedStations.Count > 0)
				{
					hasOption = true;
					value = String.Empty;
					// Several avoided stations are shown as a count. A single one is shown by the
					// name from Program.AvoidStationName; over 15 characters it is cut to 14 and
					// "..." is added.
					if (SearchEngine.AvoidedStations.Count > 1)
					{
						result += Resources.SearchOptionAvoid + " " + SearchEngine.AvoidedStations.Count + " Station(s)";
					}
					else
					{
						value = Program.AvoidStationName;
						result += Resources.SearchOptionAvoid + " " + (value.Length > 15 ? value.Substring(0, 14) + "..." : value) + "\n";
					}
				}
				if (!hasOption)
				{
					result += Resources.SearchOptionNormal;
				}
				
				this.lblSearchOption.Text = result;
			}
			frmAdvancedSearch.Dispose();
		}
		
		/// <summary>
		/// 大小改变事件
		/// </summary>
		private void pnlToolbar_Resize(object sender, EventArgs e)
		{
			// The screen is split into four equal columns with one button centered in each. With
			// width 480 and a button 100 wide, the columns are 120 wide and the buttons sit at 10,
			// 130, 250 and 370. All four positions use BtnInformation's width.
			int columnWidth = Screen.PrimaryScreen.WorkingArea.Width / 4;
			
			this.BtnInformation.Left = (columnWidth - this.BtnInformation.Width) / 2;
			this.BtnMap.Left = (columnWidth - this.BtnInformation.Width) / 2 + columnWidth;
			this.BtnHome.Left = (columnWidth - this.BtnInformation.Width) / 2 + columnWidth * 2;
			this.BtnSettings.Left = (columnWidth - this.BtnInformation.Width) / 2 + columnWidth * 3;
		}
		
		/// <summary>
		/// 图像绘制事件
		/// </summary>
		private void pnlToolbar_Paint(object sender, PaintEventArgs e)
		{
			// Stretches the 480x126 source area of the bar image over the full screen width and
			// ButtonBarHeight.
			e.Graphics.DrawImage(
				Images.button_bar,
				new Rectangle(0, 0, Screen.PrimaryScreen.WorkingArea.Width, this.ButtonBarHeight),
				new Rectangle(0, 0, 480, 126),
				GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Disposes the designer components container when the form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places the controls and hooks up their events. Sizes, positions and texts
		/// come from the form's resources through ApplyResources, and DPI scaling is based on 96
		/// dpi.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMain));
			this.PnlStations = new Panel();
			this.lblSearchOption = new Label();
			this.btnSearchOption = new PictureBox();
			this.lblSelectedMap = new Label();
			this.BtnSearch = new PictureBox();
			this.ImgStationTextA = new PictureBox();
			this.ImgStationTextB = new PictureBox();
			this.ImgStationA = new PictureBox();
			this.ImgStationB = new PictureBox();
			this.BtnSettings = new PictureBox();
			this.BtnHome = new PictureBox();
			this.BtnMap = new PictureBox();
			this.BtnInformation = new PictureBox();
			this.pnlToolbar = new Panel();
			this.PnlStations.SuspendLayout();
			this.pnlToolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// PnlStations
			// 
			resources.ApplyResources(this.PnlStations, "PnlStations");
			this.PnlStations.BackColor = Color.FromArgb(48, 48, 48);
			this.PnlStations.Controls.Add(this.lblSearchOption);
			this.PnlStations.Controls.Add(this.btnSearchOption);
			this.PnlStations.Controls.Add(this.lblSelectedMap);
			this.PnlStations.Controls.Add(this.BtnSearch);
			this.PnlStations.Controls.Add(this.ImgStationTextA);
			this.PnlStations.Controls.Add(this.ImgStationTextB);
			this.PnlStations.Controls.Add(this.ImgStationA);
			this.PnlStations.Controls.Add(this.ImgStationB);
			this.PnlStations.Name = "PnlStations";
			// 
			// lblSearchOption
			// 
			resources.ApplyResources(this.lblSearchOption, "lblSearchOption");
			this.lblSearchOption.ForeColor = Color.GreenYellow;
			this.lblSearchOption.Name = "lblSearchOption";
			// 
			// btnSearchOption
			// 
			resources.ApplyResources(this.btnSearchOption, "btnSearchOption");
			this.btnSearchOption.Name = "btnSearchOption";
			this.btnSearchOption.MouseDown += new MouseEventHandler(this.btnSearchOption_MouseDown);
			this.btnSearchOption.MouseUp += new MouseEventHandler(this.btnSearchOption_MouseUp);
			// 
			// lblSelectedMap
			// 
			resources.ApplyResources(this.lblSelectedMap, "lblSelectedMap");
			this.lblSelectedMap.ForeColor = Color.White;
			this.lblSelectedMap.Name = "lblSelectedMap";
			// 
			// BtnSearch
			// 
			resources.ApplyResources(this.BtnSearch, "BtnSearch");
			this.BtnSearch.Name = "BtnSearch";
			this.BtnSearch.Click += new EventHandler(this.BtnSearch_Click);
			this.BtnSearch.MouseDown += new MouseEventHandler(this.BtnSearch_MouseDown);
			this.BtnSearch.MouseUp += new MouseEventHandler(this.BtnSearch_MouseUp);
			// 
			// ImgStationTextA
			// 
			resources.ApplyResources(this.ImgStationTextA, "ImgStationTextA");
			this.ImgStationTextA.Name = "ImgStationTextA";
			this.ImgStationTextA.Click += new EventHandler(this.ImgStationTextA_Click);
			this.ImgStationTextA.MouseDown += new MouseEventHandler(this.ImgStationTextA_MouseDown);
			this.ImgStationTextA.MouseUp += new MouseEventHandler(this.ImgStationTextA_MouseUp);
			// 
			// ImgStationTextB
			// 
			resources.ApplyResources(this.ImgStationTextB, "ImgStationTextB");
			this.ImgStationTextB.Name = "ImgStationTextB";
			this.ImgStationTextB.Click += new EventHandler(this.ImgStationTextB_Click);
			this.ImgStationTextB.MouseDown += new MouseEventHandler(this.ImgStationTextB_MouseDown);
			this.ImgStationTextB.MouseUp += new MouseEventHandler(this.ImgStationTextB_MouseUp);
			// 
			// ImgStationA
			// 
			resources.ApplyResources(this.ImgStationA, "ImgStationA");
			this.ImgStationA.Name = "ImgStationA";
			// 
			// ImgStationB
			// 
			resources.ApplyResources(this.ImgStationB, "ImgStationB");
			this.ImgStationB.Name = "ImgStationB";
			// 
			// BtnSettings
			// 
			resources.ApplyResources(this.BtnSettings, "BtnSettings");
			this.BtnSettings.Name = "BtnSettings";
			this.BtnSettings.MouseDown += new MouseEventHandler(this.BtnSettings_MouseDown);
			this.BtnSettings.MouseUp += new MouseEventHandler(this.BtnSettings_MouseUp);
			// 
			// BtnHome
			// 
			resources.ApplyResources(this.BtnHome, "BtnHome");
			this.BtnHome.Name = "BtnHome";
			this.BtnHome.MouseDown += new MouseEventHandler(this.BtnHome_MouseDown);
			this.BtnHome.MouseUp += new MouseEventHandler(this.BtnHome_MouseUp);
			// 
			// BtnMap
			// 
			resources.ApplyResources(this.BtnMap, "BtnMap");
			this.BtnMap.Name = "BtnMap";
			this.BtnMap.MouseDown += new MouseEventHandler(this.BtnMap_MouseDown);
			this.BtnMap.MouseUp += new MouseEventHandler(this.BtnMap_MouseUp);
			// 
			// BtnInformation
			// 
			resources.ApplyResources(this.BtnInformation, "BtnInformation");
			this.BtnInformation.Name = "BtnInformation";
			this.BtnInformation.Click += new EventHandler(this.BtnInformation_Click);
			this.BtnInformation.MouseDown += new MouseEventHandler(this.BtnInformation_MouseDown);
			this.BtnInformation.MouseUp += new MouseEventHandler(this.BtnInformation_MouseUp);
			// 
			// pnlToolbar
			// 
			resources.ApplyResources(this.pnlToolbar, "pnlToolbar");
			this.pnlToolbar.BackColor = Color.FromArgb(48, 48, 48);
			this.pnlToolbar.Controls.Add(this.BtnInformation);
			this.pnlToolbar.Controls.Add(this.BtnMap);
			this.pnlToolbar.Controls.Add(this.BtnSettings);
			this.pnlToolbar.Controls.Add(this.BtnHome);
			this.pnlToolbar.Name = "pnlToolbar";
			this.pnlToolbar.Paint += new PaintEventHandler(this.pnlToolbar_Paint);
			this.pnlToolbar.Resize += new EventHandler(this.pnlToolbar_Resize);
			// 
			// FrmMain
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = Color.FromArgb(48, 48, 48);
			this.Controls.Add(this.pnlToolbar);
			this.Controls.Add(this.PnlStations);
			this.Name = "FrmMain";
			this.Load += new EventHandler(this.FrmMain_Load);
			this.Resize += new EventHandler(this.FrmMain_Resize);
			this.PnlStations.ResumeLayout(false);
			this.pnlToolbar.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
