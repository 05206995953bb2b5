/*
 * Lets the user pick a city map from the .cax files in the maps folder, using arrow keys, a tap or
 * a vertical drag. RefreshMaps runs on Load and after a download: it reads the map.txt cache when
 * no .cax file is newer than it, otherwise it parses every .cax, rewrites the cache and fills
 * cities. Paint draws the rows into an off-screen bitmap and copies that to the form. Row i
 * appears at (i - ScrollBar.Value) * cellheight, so selected, the scroll value and cellcount must
 * stay consistent. A drag is tracked from MouseDown through TmrTouch ticks to MouseUp.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Drawing;
using branenor.CityAdvisor.Properties;

namespace branenor.CityAdvisor
{
	public partial class FrmSelectMap : Form
	{
		List<CityInfo> cities = new List<CityInfo>();
		/// <summary>
		/// Index into cities, or -1 while no row is chosen.
		/// </summary>
		int selected = -1;
		int cellheight;
		int cellborder;
		int logowidth;
		/// <summary>
		/// Number of whole rows that fit the working area; with a height of 268 and cellheight 50
		/// this is 5.
		/// </summary>
		int cellcount;
		/// <summary>
		/// holdingY is the last pointer Y seen by MouseMove; pressY is where the last drag step was
		/// counted from.
		/// </summary>
		int holdingY;
		int pressY;
		bool stopTimer = false;
		/// <summary>
		/// Set when a drag scrolled the list, so the following MouseUp does not also select a row.
		/// </summary>
		bool selectNothing = false;
		Bitmap bufferBitmap = null;
		Graphics bufferGraphics = null;

		public FrmSelectMap()
		{
			InitializeComponent();
			cellheight = Program.IsHighResolution ? 100 : 50;
			cellborder = Program.IsHighResolution ? 18 : 9;
			logowidth = Program.IsHighResolution ? 64 : 32;
			cellcount = Screen.PrimaryScreen.WorkingArea.Height / cellheight;
			bufferBitmap = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
			bufferGraphics = Graphics.FromImage(bufferBitmap);
			mnuMainSelect.Text = Resources.SelectMap_Select;
			mnuMainCancel.Text = Resources.SelectMap_Cancel;
			mnuMainMenu.Text = Resources.SelectMap_Menu;
			mnuMainRefresh.Text = Resources.SelectMap_Refresh;
		}

		/// <summary>
		/// Up stops at row 0 and Down stops at the last row; with nothing selected, Up does nothing
		/// and Down selects row 0. The scroll value then moves by one row to keep the selection
		/// visible, and ValueChanged repaints.
		/// </summary>
		private void FrmSelectMap_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
				if (selected > 0)
				{
					selected--;
					FrmSelectMap_Paint(null, null);
				}
			}
			if (e.KeyCode == Keys.Down)
			{
				if (selected < cities.Count - 1)
				{
					selected++;
					FrmSelectMap_Paint(null, null);
				}
			}
			if (selected != -1 && selected < ScrollBar.Value)
				ScrollBar.Value -= 1;
			else if (selected != -1 && selected >= ScrollBar.Value + cellcount)
				ScrollBar.Value += 1;
		}

		private void FrmSelectMap_Load(object sender, EventArgs e)
		{
			RefreshMaps();
		}

		/// <summary>
		/// The cache counts as current only if map.txt exists and no .cax file was written after
		/// it. A deleted .cax file does not change the result; mnuMainSelect_Click handles that
		/// case when a row is picked.
		/// </summary>
		bool MapCacheIsValid()
		{
			if (!File.Exists(Program.ApplicationPath + @"\maps\map.txt"))
				return false;

			FileInfo fiCache = new FileInfo(Program.ApplicationPath + @"\maps\map.txt");
			DateTime cacheDate = fiCache.LastWriteTime;

			DirectoryInfo di = new DirectoryInfo(Program.ApplicationPath + @"\maps");
			List<FileInfo> files = new List<FileInfo>();
			files.AddRange(di.GetFiles("*.cax"));
			foreach (FileInfo f in files)
			{
				if (f.LastWriteTime > cacheDate)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Reads either an XML file, taking attributes from the root element and normalising the
		/// build date to yyyy-MM-dd, or a line-based file. In the line-based file the first line is
		/// skipped and the next eleven lines are read in a fixed order. In both cases the logo
		/// comes from MapPath plus the image name, or a built-in placeholder when that file is
		/// missing.
		/// </summary>
		private CityInfo GetCityInfo(FileInfo f)
		{
			if (f.Name.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
			{
				//Deal with XML structure
				CityInfo c = new CityInfo();
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.Load(f.FullName);
				System.Xml.XmlElement root = doc.DocumentElement;
			   
				string map_name = root.GetAttribute("map_name");
				string country = root.GetAttribute("country_code");
				string logo = root.GetAttribute("logo");
				string version = root.GetAttribute("map_version");
				string description = root.GetAttribute("description").Replace("\r\n", " ");
				DateTime builddate = DateTime.Parse(root.GetAttribute("map_builddate"));
				string guid = root.GetAttribute("guid");

				c.description = description;
				c.map_name = map_name;
				c.country_code = country;
				c.map_builddate = builddate.ToString("yyyy-MM-dd");
				c.version = version;
				c.FileName = f.FullName;
				c.map_image = logo;
				c.guid = guid;
				if (File.Exists(Program.MapPath + logo))
					c.Logo = new Bitmap(Program.MapPath + logo);
				else
					c.Logo = Images.City_No_Logo;
				return c;
			}
			else
			{
				CityInfo c = new CityInfo();
				StreamReader reader = new StreamReader(f.FullName, Encoding.UTF8);
				reader.ReadLine();
				c.version = reader.ReadLine();
				c.guid = reader.ReadLine();
				c.language_code = reader.ReadLine();
				c.country_code = reader.ReadLine();
				c.map_name = reader.ReadLine();
				c.map_version = reader.ReadLine();
				c.map_builddate = reader.ReadLine();
				c.map_image = reader.ReadLine();
				c.data_provider = reader.ReadLine();
				// Description lines in the .cax text store line breaks as "||".
				c.description = reader.ReadLine().Replace("||", " ");
				c.coordinate = new Coordinate(reader.ReadLine());
				reader.Close();
				c.FileName = f.FullName;
				if (File.Exists(Program.MapPath + c.map_image))
					c.Logo = new Bitmap(Program.MapPath + c.map_image);
				else
					c.Logo = Images.City_No_Logo;
				return c;
			}
		}

		/// <summary>
		/// Rebuilds a city from one cache line, whose fields must follow the order RefreshMaps
		/// writes: name, country, logo, version, description, build date, file name, guid.
		/// Language, map version, provider and coordinate are not restored from the cache.
		/// </summary>
		private CityInfo GetCityInfo(string s)
		{
			CityInfo c = new CityInfo();
			string[] infoarr = s.Split(Program.DivChar);
			string map_name = infoarr[0];
			string country = infoarr[1];
			string logo = infoarr[2];
			string version = infoarr[3];
			string description = infoarr[4];
			DateTime builddate = DateTime.Parse(infoarr[5]);
			string fileName = infoarr[6];
			string guid = infoarr[7];
			c.description = description;
			c.map_name = map_name;
			c.country_code = country;
			c.map_builddate = builddate.ToString();
			c.version = version;
			c.FileName = fileName;
			c.map_image = logo;
			c.guid = guid;
			if (File.Exists(Program.MapPath + logo))
				c.Logo = new Bitmap(Program.MapPath + logo);
			else
				c.Logo = Images.City_No_Logo;
			return c;
		}

		/// <summary>
		/// Called with null arguments from several handlers, so it never uses e and draws through
		/// CreateGraphics. The loop breaks only once i - Value exceeds cellcount, so cellcount + 1
		/// rows are drawn; with cellcount 5 and Value 2, rows 2 to 7.
		/// </summary>
		private void FrmSelectMap_Paint(object sender, PaintEventArgs e)
		{
			bufferGraphics.Clear(BackColor);
			Font boldFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
			ImageAttributes imgattrib = new ImageAttributes();
			// Makes pixels in the form's background colour transparent when logos are drawn.
			imgattrib.SetColorKey(Color.FromArgb(48, 48, 48), Color.FromArgb(48, 48, 48));
			for (int i = ScrollBar.Value; i < cities.Count; i++)
			{
				if (i - ScrollBar.Value > cellcount)
					break;
				CityInfo c = cities[i];
				
				if(selected == i)
					bufferGraphics.DrawImage(
						Images.city_selected,
						new Rectangle(
							0,
							(i - ScrollBar.Value) * cellheight,
							Screen.PrimaryScreen.Bounds.Width,
							cellheight),
						new Rectangle(0, 0, 480, 100),
						GraphicsUnit.Pixel);

				// Takes a 64x64 source area of the logo and scales it into a logowidth square
				// inset by cellborder.
				bufferGraphics.DrawImage(c.Logo, 
					new Rectangle(cellborder,(i - ScrollBar.Value) * cellheight + cellborder,logowidth, logowidth), 
					0, 0, 64, 64,
					GraphicsUnit.Pixel, imgattrib);
				bufferGraphics.DrawString(c.map_name + " : " + c.country_code, boldFont, new SolidBrush(ForeColor), cellheight, (i - ScrollBar.Value) * cellheight + cellborder);
				// Descriptions over 35 characters are cut to 32 plus "...".
				bufferGraphics.DrawString(c.description.Length > 35 ? c.description.Substring(0, 32) + "..." : c.description, lblSmallFont.Font, new SolidBrush(Color.WhiteSmoke), cellheight, (i - ScrollBar.Value) * cellheight + (cellheight / 2));
				Pen p = new Pen(Color.White);
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				bufferGraphics.DrawLine(p, 0, (i - ScrollBar.Value) * cellheight, Screen.PrimaryScreen.Bounds.Width, (i - ScrollBar.Value) * cellheight);
			}
			// Draws a thin thumb at the right edge. With height 268, cellheight 50, cellcount 5
			// and 8 cities (Maximum 4) at Value 2: y = 2*268/9 = 59 and height = 268*268/50/8 =
			// 179.
			if (ScrollBar.Maximum > 0)
			{

				int scrollbarWidth = Program.IsHighResolution ? 6 : 3;
				int y = ScrollBar.Value * this.ClientSize.Height / (ScrollBar.Maximum + cellcount);
				int height = this.ClientSize.Height * this.ClientSize.Height / cellheight / (ScrollBar.Maximum + cellcount - 1);
				Brush b = new SolidBrush(Color.FromArgb(128, 128, 128));
				bufferGraphics.FillRectangle(b, this.Width - scrollbarWidth, y, scrollbarWidth, height);
			}

			Graphics g = this.CreateGraphics();
			g.DrawImage(bufferBitmap, 0, 0);
			g.Dispose();
		}

		/// <summary>
		/// Disabling the timer before enabling it again restarts the 100 ms interval for each new
		/// press.
		/// </summary>
		private void FrmSelectMap_MouseDown(object sender, MouseEventArgs e)
		{
			selectNothing = false;
			TmrTouch.Enabled = false;
			
			pressY = e.Y;
			stopTimer = false;
			TmrTouch.Interval = 100;
			

			TmrTouch.Enabled = true;
		}

		/// <summary>
		/// On OK the chosen file is published through Program.selectedCity, and setting
		/// DialogResult closes the modal form.
		/// </summary>
		private void mnuMainSelect_Click(object sender, EventArgs e)
		{
			if (selected >= 0)
			{
				if (File.Exists(cities[selected].FileName))
				{
				Program.selectedCity = cities[selected].FileName;
				Program.selectedCityChanged = true;
				DialogResult = DialogResult.OK;
			}
				else
				{
					MessageBox.Show("A refresh will be done because the map you've selected has been deleted.");
					this.menuRefresh_Click(null, null);
				}
		}
		}

		private void mnuMainCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void ScrollBar_ValueChanged(object sender, EventArgs e)
		{
			FrmSelectMap_Paint(null, null);
		}

		/// <summary>
		/// The tapped row is e.Y / cellheight + Value; at Y 120 with cellheight 50 and Value 2 that
		/// is row 4. A tap below the last row keeps the old selection.
		/// </summary>
		private void FrmSelectMap_MouseUp(object sender, MouseEventArgs e)
		{
			stopTimer = true;
			if (selectNothing == false)
			{
				int oldSelected = selected;
				selected = e.Y / cellheight + ScrollBar.Value;
				if (selected >= cities.Count)
				{
					selected = oldSelected;
					return;
				}
				if (oldSelected != selected)
					FrmSelectMap_Paint(null, null);
			
				if (selected != -1 && selected < ScrollBar.Value)
					ScrollBar.Value -= 1;
				else if (selected != -1 && selected >= ScrollBar.Value + cellcount)
					ScrollBar.Value += 1;
			}
			selectNothing = false;
		}
	
		/// <summary>
		/// After release each tick adds 50 ms, so the interval goes 150, 200, 250, and the timer
		/// stops on the third tick. Until then, each 30 px of drag since the last step scrolls one
		/// row. Dragging upward moves toward later rows.
		/// </summary>
		private void TmrTouch_Tick(object sender, EventArgs e)
		{
			if (stopTimer)
				TmrTouch.Interval += 50;
			if (TmrTouch.Interval > 200)
			{
				TmrTouch.Enabled = false;
				TmrTouch.Interval = 100;
				selectNothing = false;
			}
			if ((pressY - holdingY) > 30 && ScrollBar.Value < ScrollBar.Maximum)
			{
				ScrollBar.Value += 1;
				selectNothing = true;
				pressY = holdingY;
			}
			if ((holdingY - pressY) > 30 && ScrollBar.Value > ScrollBar.Minimum)
			{
				ScrollBar.Value -= 1;
				selectNothing = true;
				pressY = holdingY;
			}

		}

		private void FrmSelectMap_MouseMove(object sender, MouseEventArgs e)
		{
			holdingY = e.Y;
		}

		/// <summary>
		/// Unlike RefreshMaps this always rebuilds from the .cax files and ignores the cache.
		/// </summary>
		private void menuRefresh_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			cities.Clear();
			// The list is read anew and sorted, so no earlier selection stands.
			selected = -1;
			DirectoryInfo di = new DirectoryInfo(Program.ApplicationPath + @"\maps");
			List<FileInfo> files = new List<FileInfo>();
			files.AddRange(di.GetFiles("*.cax"));
			StreamWriter writer = new StreamWriter(Program.ApplicationPath + @"\maps\map.txt", false, Encoding.UTF8);
			foreach (FileInfo f in files)
			{
				CityInfo c = GetCityInfo(f);
				try{
					// Turns a country code into its English name; a code RegionInfo rejects is
					// kept as it is.
					RegionInfo r = new RegionInfo(c.country_code);
					c.country_code = r.EnglishName;
				}catch{}
				// The cache keeps the entries in directory order, because sorting happens only
				// after writing.
				writer.WriteLine(c.map_name + Program.DivString + c.country_code + Program.DivString + c.map_image + Program.DivString + c.version + Program.DivString + c.description.Replace("\r\n", " ") + Program.DivString + c.map_builddate + Program.DivString + c.FileName + Program.DivString + c.guid);
				cities.Add(c);
			}
			writer.Close();
			ScrollBar.Minimum = 0;
			ScrollBar.Maximum = 0;
			if (cities.Count - cellcount > 0)
				ScrollBar.Maximum = cities.Count - cellcount + 1;
			cities.Sort();
			FrmSelectMap_Paint(null, null);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Compares two files by name without regard to case, by lowercasing both names with the
		/// current culture.
		/// </summary>
		private int compareFileInfo(FileInfo f1,FileInfo f2)
		{
			return (f1.Name.ToLower()).CompareTo(f2.Name.ToLower());
		}

		/// <summary>
		/// Releases the off-screen buffer. The OK result stands only when a row is selected; every
		/// other close becomes Cancel.
		/// </summary>
		private void FrmSelectMap_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bufferBitmap.Dispose();
			bufferGraphics.Dispose();
			if (selected >= 0 && DialogResult == System.Windows.Forms.DialogResult.OK)
				return;
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// A download adds .cax files newer than the cache, so the following RefreshMaps rebuilds
		/// it.
		/// </summary>
		private void mnuDownload_Click(object sender, EventArgs e)
		{
			FrmDownloadMap frm = new FrmDownloadMap();
			if (frm.ShowDialog() == DialogResult.OK)
				this.RefreshMaps();
		}

		/// <summary>
		/// Does not reset selected or repaint; on Load, the form's first Paint event draws the
		/// list.
		/// </summary>
		private void RefreshMaps()
		{
			cities.Clear();

			if (this.MapCacheIsValid())
			{
				// Each cache line becomes one city through GetCityInfo(string).
				StreamReader sr = new StreamReader(Program.ApplicationPath + @"\maps\map.txt");
				while (!sr.EndOfStream)
				{
					string info = sr.ReadLine();
					CityInfo c = GetCityInfo(info);
					cities.Add(c);
				}
				sr.Close();
			}
			else
			{
				Cursor.Current = Cursors.WaitCursor;
				DirectoryInfo di = new DirectoryInfo(Program.ApplicationPath + @"\maps");
				List<FileInfo> files = new List<FileInfo>();
				files.AddRange(di.GetFiles("*.cax"));
				StreamWriter writer = new StreamWriter(Program.ApplicationPath + @"\maps\map.txt", false, Encoding.UTF8);
				foreach (FileInfo f in files)
				{
					CityInfo c = GetCityInfo(f);
					try
					{
						RegionInfo r = new RegionInfo(c.country_code);
						c.country_code = r.EnglishName;
					}
					catch { }
					writer.WriteLine(c.map_name + Program.DivString + c.country_code + Program.DivString + c.map_image + Program.DivString + c.version + Program.DivString + c.description.Replace("\r\n", " ") + Program.DivString + c.map_builddate + Program.DivString + c.FileName + Program.DivString + c.guid);
					cities.Add(c);
				}
				writer.Close();
				Cursor.Current = Cursors.Default;
			}
			ScrollBar.Minimum = 0;
			ScrollBar.Maximum = 0;
			if (cities.Count - cellcount > 0)
				ScrollBar.Maximum = cities.Count - cellcount + 1;
			cities.Sort();
		}
	}
}
