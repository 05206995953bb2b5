/*
 * Tests the advanced search dialog that FrmMain's option button opens, and the summary that
 * lblSearchOption shows afterwards. It covers a departure set with arrows (a held arrow repeats),
 * lines and stations to avoid, Reset departure, Clear All, and the result optimisation from
 * settings. Options answers the next FrmAdvancedSearch with an action and taps the button.
 * Program.DepartureTime, in minutes since midnight so 600 is 10:00, and SearchEngine.AvoidedLines
 * are static state that the dialog writes and that the routes from SearchTests.Search read. Each
 * test resets first and departs at 600.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class SearchOptionTests
    {
        private static string OptionLabel(FrmMain main)
        {
            return UI.Get<Label>(main, "lblSearchOption").Text;
        }

        /// <summary>
        /// The action has to be set up before the tap, because the tap opens the dialog.
        /// </summary>
        private static void Options(FrmMain main, Action<FrmAdvancedSearch> action)
        {
            UI.OnDialog<FrmAdvancedSearch>(action);
            UI.Tap(main, "btnSearchOption");
        }

        private static void AvoidLine(FrmAdvancedSearch options, string name)
        {
            UI.OnDialog<FrmSelectLine>(lines =>
            {
                // Selects every item in lvLines whose TransportLine is named the given name, for
                // the picAvoidLine tap below.
                foreach (ListViewItem item in UI.Get<ListView>(lines, "lvLines").Items)
                {
                    if (((TransportLine)item.Tag).Name == name)
                        item.Selected = true;
                }
            });
            UI.Tap(options, "picAvoidLine");
        }

        /// <summary>
        /// A tap on a panel's text, as the text itself receives it.
        /// </summary>
        private static void TapText(FrmAdvancedSearch options, string label)
        {
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            // Calls the label's own OnMouseDown and OnMouseUp rather than the form's handlers.
            UI.Call(UI.Get<Label>(options, label), "OnMouseDown", tap);
            UI.Call(UI.Get<Label>(options, label), "OnMouseUp", tap);
        }

        [Fact]
        public void TheArrowsSetTheDepartureAndAHoldRepeats()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            FrmMain main = new FrmMain();
            Options(main, options =>
            {
                // One minute up: 10:00 becomes 10:01.
                UI.Tap(options, "picMinuteUp");
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                // Hour down is pressed and held while the timer ticks twice, and the result of
                // 08:01 shows that the press and the ticks together took off two hours.
                UI.Call(options, "picHourDown_MouseDown", null, press);
                UI.Call(options, "tmrChangeValue_Tick", null, EventArgs.Empty);
                UI.Call(options, "tmrChangeValue_Tick", null, EventArgs.Empty);
                // After two ticks the repeat timer runs every 200 ms.
                Assert.Equal(200, UI.Get<Timer>(options, "tmrChangeValue").Interval);
                UI.Call(options, "picHourDown_MouseUp", null, press);
                UI.Call(options, "mnuOK_Click", null, EventArgs.Empty);
            });
            // 8 * 60 + 1 = 481 minutes, which is 08:01.
            Assert.Equal(8 * 60 + 1, Program.DepartureTime);
            // The first summary line is the departure, and the last line is the search mode.
            Assert.StartsWith(Properties.Resources.SearchOptionDeparture + " 08:01\n", OptionLabel(main));
            Assert.EndsWith(Properties.Resources.SearchOptionNormal, OptionLabel(main));
        }

        [Fact]
        public void AnAvoidedLineIsKeptOffUntilClearAll()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            FrmMain main = new FrmMain();
            string message;
            // Without anything avoided, the trip from "airp" to "old" gives a length of 2.
            Assert.Equal(2, SearchTests.Search(main, "airp", "old", out message).Length);

            Options(main, options =>
            {
                AvoidLine(options, "M1");
                UI.Call(options, "mnuOK_Click", null, EventArgs.Empty);
            });
            Assert.Contains(Properties.Resources.SearchOptionAvoid + " M1", OptionLabel(main));
            // This overload searches with the boxes the last search filled.
            Path path = SearchTests.Search(main, out message);
            Assert.Single(path.Connectings);
            // With M1 avoided, the route is one ride on bus 30.
            Assert.Equal("30", Program.currentCity.FindLineById(path.Connectings[0].LineID).Name);

            // Reset departure keeps the avoided line; Clear All drops it.
            Options(main, options => UI.Call(options, "mnuResetDepart_Click", null, EventArgs.Empty));
            // Reset departure sets -1, which the summary shows as Now, and keeps the avoided line.
            Assert.Equal(-1, Program.DepartureTime);
            Assert.Single(SearchEngine.AvoidedLines);
            // Cancel here is Clear All: it empties AvoidedLines and restores the plain summary.
            Options(main, options => UI.Call(options, "mnuCancel_Click", null, EventArgs.Empty));
            Assert.Empty(SearchEngine.AvoidedLines);
            Assert.Equal(Properties.Resources.SearchOptionDeparture + " " + Properties.Resources.SearchOptionNow + "\n"
                + Properties.Resources.SearchOptionNormal, OptionLabel(main));

            // A line chosen, then the choice cancelled from a tap on the panel's text: no line is avoided.
            Options(main, options =>
            {
                AvoidLine(options, "M1");
                // The line list that the tap reopens is cancelled, and this drops M1, which was
                // chosen just before.
                UI.OnDialog<FrmSelectLine>(lines => UI.Call(lines, "mnuCancel_Click", null, EventArgs.Empty));
                TapText(options, "lblTypeHere");
                UI.Call(options, "mnuOK_Click", null, EventArgs.Empty);
            });
            Assert.Empty(SearchEngine.AvoidedLines);
            Assert.EndsWith(Properties.Resources.SearchOptionNormal, OptionLabel(main));
        }

        [Fact]
        public void NoChangeIsMadeAtAnAvoidedStation()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            FrmMain main = new FrmMain();
            Options(main, options =>
            {
                UI.PickStation("cen");
                // Station "cen" is prepared, and the tap on the station text adds Central Station
                // to the avoided stations.
                TapText(options, "lblStationToAvoid");
                UI.Call(options, "mnuOK_Click", null, EventArgs.Empty);
            });
            Assert.Contains(Properties.Resources.SearchOptionAvoid + " Central Station", OptionLabel(main));
            string message;
            // The metro still runs through Central Station; the change there to bus 12 is gone.
            Path path = SearchTests.Search(main, "airp", "old", out message);
            Assert.Single(path.Connectings);
            Assert.Equal("30", Program.currentCity.FindLineById(path.Connectings[0].LineID).Name);
            // The trip to "mark" now leaves its first line at station 2, not at Central Station,
            // station 1.
            Assert.Equal(2, SearchTests.Search(main, "airp", "mark", out message).Connectings[0].EndStationID);

            // Clear All: the station tab shows nothing avoided.
            Options(main, options => UI.Call(options, "mnuCancel_Click", null, EventArgs.Empty));
            string shown = null;
            Options(main, options =>
            {
                shown = UI.Get<Label>(options, "lblStationToAvoid").Text;
                options.Close();
            });
            // After Clear All, the station tab shows its prompt again.
            Assert.Equal(Properties.Resources.AdvSearch_TypeToAdd, shown);
        }

        [Fact]
        public void TheOptimizationWeighsTheChanges()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            // Settings: Result Optimization, tapped twice, goes from 1 to 3.
            FrmSettings settings = new FrmSettings();
            UI.Call(settings, "FrmSettings_Load", null, EventArgs.Empty);
            Label row = UI.Get<Label>(settings, "lblResultOptimizationTitle");
            // Each tap moves the setting one step, so two taps take it from 1 to 3. Save then
            // stores it.
            for (int i = 0; i < 2; i++)
            {
                MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, row.Top + 5, 0);
                UI.Call(settings, "FrmSettings_MouseDown", null, tap);
                UI.Call(settings, "FrmSettings_MouseUp", null, tap);
            }
            UI.Call(settings, "mnuMainSave_Click", null, EventArgs.Empty);
            Assert.Equal(3, Program.ProgramSettings.GetTimeOptimization());

            string message;
            // The direct bus 30 takes 26 minutes, the metro and bus 12 take 22 with a change.
            Path path = SearchTests.Search(new FrmMain(), "airp", "old", out message);
            // At level 3, the 26 minute direct trip wins over the 22 minute trip with a change, so
            // a change counts for more than the 4 minutes between them.
            Assert.Single(path.Connectings);
            Assert.Equal(26, path.Time);
        }
    }
}
