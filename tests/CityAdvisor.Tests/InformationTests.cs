/*
 * Drives the information screen through its entries. Each test calls UI.Reset, passes
 * FrmInformation's load and mouse handler names to UI.Call, and reads whatever page a tap brings
 * up. Callbacks for the expected dialog are handed to UI.OnDialog before the tap, and what they
 * capture is asserted after the tap returns. One test rewrites a timetable line of millbrook.cax
 * around the current time. The last test runs the main form in a real message loop and reads its
 * window state with the X11 tools xwininfo and xprop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class InformationTests
    {
        /// <summary>
        /// Looks only at the form's direct children and returns the first control of type T, or
        /// null. A control nested in a panel is not found, and callers that read the result at once
        /// would then throw a NullReferenceException.
        /// </summary>
        private static T Find<T>(Form form) where T : Control
        {
            foreach (Control control in form.Controls)
            {
                if (control is T)
                    return (T)control;
            }
            return null;
        }

        private static void Press(FrmInformation information, string entry)
        {
            // A single left-button click at (5, 5). The same sender and arguments go first to the
            // down handler and then to the up handler, in that order.
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            object sender = UI.Get<PictureBox>(information, entry);
            UI.Call(information, "picEntry_MouseDown", sender, tap);
            UI.Call(information, "picEntry_MouseUp", sender, tap);
        }

        private static void Open(string entry, Action<Form> page)
        {
            FrmInformation information = new FrmInformation();
            UI.Call(information, "FrmInformation_Load", null, EventArgs.Empty);
            UI.OnDialog<Form>(page);
            Press(information, entry);
        }

        [Fact]
        public void MapInfoShowsTheMapsOwnFigures()
        {
            UI.Reset();
            string text = null;
            Open("picMapInfo", page =>
            {
                text = Find<Label>(page).Text;
                page.Close();
            });
            // Each expected line goes through the resource format string, so only the inserted
            // figures are pinned and not the wording around them.
            Assert.Contains(string.Format(Properties.Resources.MapInfo_Version, "1.2"), text);
            Assert.Contains(string.Format(Properties.Resources.MapInfo_BuildDate, "2026-11-02"), text);
            Assert.Contains(string.Format(Properties.Resources.MapInfo_Author, "Millbrook Transit (sample data)"), text);
        }

        [Fact]
        public void AStationShowsItsLinesAndNextDepartures()
        {
            UI.Reset();
            ListView transports = null;
            UI.PickStation("uni");
            UI.OnDialog<FrmStationInfo>(info =>
            {
                transports = UI.Get<ListView>(info, "lvTransports");
                Assert.Equal("Zone: 2", UI.Get<Label>(info, "lblZone").Text);
                info.Close();
            });
            Open("picViewStations", page => { });
            // University: the metro both ways and the tram towards Mill Lane, each with its departures.
            Assert.Equal(6, transports.Items.Count);
            // The six rows are three directions with one departures row each. Rows 0, 2 and 4 name
            // the direction, and the odd row after each holds its times, which is why MillLaneTram
            // reads row 1.
            Assert.Equal("North Gate", transports.Items[0].Text);
            Assert.Equal("Airport", transports.Items[2].Text);
            Assert.Equal("Mill Lane", transports.Items[4].Text);
        }

        [Fact]
        public void TheTimetableGivesTheNextTwoDepartures()
        {
            UI.Reset();
            // A tram from Mill Lane every quarter of an hour from 06:05: at most 15 minutes away.
            int now = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
            string tram = MillLaneTram();
            // 365 and 1385 are 06:05 and 23:05 in minutes since midnight.
            if (now >= 365 && now <= 1385)
            {
                // For "1st: 7 min, 2nd: 22 min" the replaces leave "7 22", giving 7 and 22, and 22
                // = 7 + 15.
                string[] parts = tram.Replace("1st: ", "").Replace(" min, 2nd: ", " ").Replace(" min", "").Split(' ');
                int first = int.Parse(parts[0]);
                Assert.InRange(first, 0, 15);
                Assert.Equal(first + 15, int.Parse(parts[1]));
            }
            // The day's last tram still to come is the next one, whatever left before it.
            if (now >= 20 && now < 1430)
            {
                string line = Array.Find(File.ReadAllLines(Program.MapPath + "millbrook.cax"), text => text.StartsWith("6\tT\t"));
                string[] fields = line.Split('\t');
                // With now = 600 the field becomes "580,605": one tram gone 20 minutes ago and one
                // due in 5, so a first departure must still show. The bounds 20 and 1430 keep both
                // times between 0 and 1434.
                fields[11] = (now - 20) + "," + (now + 5);
                Program.currentCity = UI.SampleMapWith(line, string.Join("\t", fields));
                Assert.StartsWith("1st: ", MillLaneTram());
            }
        }

        /// <summary>
        /// The departures of the tram towards University that Mill Lane's page shows.
        /// </summary>
        private static string MillLaneTram()
        {
            ListView transports = null;
            UI.OnDialog<FrmStationInfo>(info =>
            {
                transports = UI.Get<ListView>(info, "lvTransports");
                info.Close();
            });
            UI.PickStation("mill");
            Open("picViewStations", page => { });
            return transports.Items[1].Text;
        }

        [Fact]
        public void ALineListsItsStationsInOrder()
        {
            UI.Reset();
            ListView stations = null;
            Open("picViewLines", page =>
            {
                // ListBox here resolves to branenor.CityAdvisor.ListBox, because the enclosing
                // namespace is searched before the using directives. Find therefore matches only
                // that subclass, SelectedIndex uses its range-checked setter, and each item's text
                // is the ListBoxItem's Value.
                ListBox lines = Find<ListBox>(page);
                // There is no break, so a duplicate label selects the last match, and a missing
                // one leaves the selection as it was.
                for (int i = 0; i < lines.Items.Count; i++)
                {
                    if (lines.Items[i].ToString() == "12 -> Harbour")
                        lines.SelectedIndex = i;
                }
                UI.OnDialog<Form>(line =>
                {
                    stations = Find<ListView>(line);
                    line.Close();
                });
                page.Menu.MenuItems[0].PerformClick();
                page.Close();
            });
            Assert.Equal(4, stations.Items.Count);
            string[] expected = { "Central Station|1|Yes", "Riverside|1|No", "Old Town|1|Partial", "Harbour|2|No" };
            for (int i = 0; i < expected.Length; i++)
            {
                ListViewItem item = stations.Items[i];
                Assert.Equal(expected[i], item.Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[2].Text);
            }
        }

        [Fact]
        public void AboutAndCheckUpdate()
        {
            UI.Reset();
            string text = null;
            Open("picAbout", page =>
            {
                text = Find<Label>(page).Text;
                page.Close();
            });
            Assert.StartsWith(string.Format(Properties.Resources.AboutVersion, typeof(Program).Assembly.GetName().Version), text);

            string message = null;
            // This FrmInformation is pressed without its load handler having run.
            UI.OnMessageBox(DialogResult.OK, shown => message = shown);
            FrmInformation information = new FrmInformation();
            Press(information, "picCheckUpdate");
            Assert.Equal(Properties.Resources.Info_CheckUpdateNotAvailable, message);
        }

        [Fact]
        public void MinimizeMinimizesTheMainWindow()
        {
            UI.Reset();
            // Run as the program runs it, with the shell stand-in: Mono does not report a minimized
            // window, so the state the shell sets is read from the screen.
            FrmMain main = new FrmMain();
            string state = null;
            Exception failure = null;
            // Timer is the Windows Forms timer, since System.Threading is only named in full. Its
            // Tick runs on the UI thread once Application.Run has started the message loop.
            Timer start = new Timer();
            start.Interval = 1000;
            start.Tick += delegate
            {
                // Disposing the timer first makes the body run once.
                start.Dispose();
                // Anything thrown is kept in failure rather than escaping into the message loop.
                // main.Close always runs, so Application.Run returns and the asserts below are
                // reached.
                try
                {
                    UI.OnDialog<FrmInformation>(information => Press(information, "picMinimize"));
                    UI.Call(main, "BtnInformation_Click", null, EventArgs.Empty);
                    // About one second of pumped events (10 × 100 ms) before the state is read.
                    for (int i = 0; i < 10; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }
                    // The shell's state is on the main window's own X window, the parent of its client area.
                    string tree = UI.Output("xwininfo", "-children -id " + main.Handle);
                    string window = System.Text.RegularExpressions.Regex.Match(tree, "Parent window id: (\\S+)").Groups[1].Value;
                    state = UI.Output("xprop", "-id " + window + " WM_STATE");
                }
                catch (Exception e)
                {
                    failure = e;
                }
                main.Close();
            };
            start.Start();
            Application.Run(main);
            Assert.Null(failure);
            // Iconic is the WM_STATE value of a minimized X11 window.
            Assert.Contains("Iconic", state);
        }
    }
}
