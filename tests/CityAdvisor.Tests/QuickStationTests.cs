/*
 * Tests the quick station dialog that FrmMain's home button opens. It covers trips from and to the
 * home station, reverse and return, the message shown when no home is set, and tourist sites
 * chosen as departure or destination through FrmTourists and FrmTouristSite. Quick answers the
 * next FrmQuickStation by calling one button's click handler and then taps BtnHome, while
 * SetHomeInSettings stores a home station through the settings form. Results are read from
 * FrmMain's private fields selectedStationIDA, selectedStationIDB, selectedStationA and
 * selectedStationB, where -1 marks an empty box. A site fills a box with its own name but with its
 * station's id.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class QuickStationTests
    {
        private static void Quick(FrmMain main, string button)
        {
            // The handler's name is the button's name plus "_Click", so the argument must match a
            // button on FrmQuickStation.
            UI.OnDialog<FrmQuickStation>(quick => UI.Call(quick, button + "_Click", null, EventArgs.Empty));
            UI.Tap(main, "BtnHome");
        }

        private static void SetHomeInSettings(string typed)
        {
            FrmSettings settings = new FrmSettings();
            UI.Call(settings, "FrmSettings_Load", null, EventArgs.Empty);
            Label row = UI.Get<Label>(settings, "lblHomeStationTitle");
            // A tap five pixels into the home station row, which the form's mouse handlers turn
            // into that row's action.
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, row.Top + 5, 0);
            UI.PickStation(typed);
            UI.Call(settings, "FrmSettings_MouseDown", null, tap);
            UI.Call(settings, "FrmSettings_MouseUp", null, tap);
            // Cancel is used, yet the home station stays stored, as the next test relies on, so
            // picking it already saved it.
            UI.Call(settings, "mnuMainCancel_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void HomeFillsTheBoxesAndReverseSwapsThem()
        {
            UI.Reset();
            SetHomeInSettings("uni");
            FrmMain main = new FrmMain();
            // University is station 5 and becomes the departure.
            Quick(main, "btnFromHome");
            Assert.Equal(5, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Equal("University", UI.Get<string>(main, "selectedStationA"));
            UI.PickStation("har");
            UI.Call(main, "ImgStationTextB_Click", null, EventArgs.Empty);

            // Reverse swaps the boxes: Harbour, id 6, goes to A and University to B.
            Quick(main, "btnReverseTrip");
            Assert.Equal(6, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Equal("University", UI.Get<string>(main, "selectedStationB"));
            // Leaving by Enter, then by Return, changes nothing.
            UI.OnDialog<FrmQuickStation>(quick => UI.Call(quick, "FrmQuickStation_KeyDown", null, new KeyEventArgs(Keys.Return)));
            UI.Tap(main, "BtnHome");
            Quick(main, "btnReturn");
            Assert.Equal(6, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Equal(5, UI.Get<short>(main, "selectedStationIDB"));
            // To home puts the home station in B, which already held 5.
            Quick(main, "btnToHome");
            Assert.Equal(5, UI.Get<short>(main, "selectedStationIDB"));
        }

        [Fact]
        public void WithNoHomeItSaysSo()
        {
            UI.Reset();
            FrmMain main = new FrmMain();
            string message = null;
            UI.OnMessageBox(DialogResult.OK, text => message = text);
            // Without a home the dialog shows Main_Home_Not_Set, and box A stays -1.
            Quick(main, "btnFromHome");
            Assert.Equal(Properties.Resources.Main_Home_Not_Set, message);
            Assert.Equal(-1, UI.Get<short>(main, "selectedStationIDA"));
        }

        /// <summary>
        /// Picks the site at the index in the list and answers its page with the menu item.
        /// </summary>
        private static void PickSite(FrmTourists tourists, int index, string answer)
        {
            // The answer is set up before the index changes, because selecting a row opens the
            // site's page.
            UI.OnDialog<FrmTouristSite>(site => UI.Call(site, answer, null, EventArgs.Empty));
            UI.Get<TouristListBox>(tourists, "LstTouristSite").SelectedIndex = index;
        }

        [Fact]
        public void ATouristSiteBecomesDepartureOrDestination()
        {
            UI.Reset();
            FrmMain main = new FrmMain();
            // Maritime Museum: its details, cancelled; then Tower Gardens as destination.
            UI.OnDialog<FrmTourists>(tourists =>
            {
                TouristListBox sites = UI.Get<TouristListBox>(tourists, "LstTouristSite");
                UI.OnDialog<FrmTouristSite>(site =>
                {
                    // Index 0 is the Maritime Museum. Its page shows a fee, and it is cancelled.
                    Assert.Equal("Maritime Museum", UI.Get<Label>(site, "lblTitle").Text);
                    Assert.Equal("Entry fee", UI.Get<Label>(site, "lblFree").Text);
                    // Set up before the cancel, so the page that index 1 opens next is answered
                    // with Destination.
                    UI.OnDialog<FrmTouristSite>(other => UI.Call(other, "mnuDestination_Click", null, EventArgs.Empty));
                    UI.Call(site, "mnuCancel_Click", null, EventArgs.Empty);
                });
                sites.SelectedIndex = 0;
                // Cancelling the page leaves the list open.
                Assert.True(tourists.Visible);
                sites.SelectedIndex = 1;
            });
            Quick(main, "btnToTourists");
            // Tower Gardens stands at station 7, and box B shows the site's name, not the
            // station's.
            Assert.Equal(7, UI.Get<short>(main, "selectedStationIDB"));
            Assert.Equal("Tower Gardens", UI.Get<string>(main, "selectedStationB"));

            UI.OnDialog<FrmTourists>(tourists => PickSite(tourists, 0, "mnuDeparture_Click"));
            Quick(main, "btnToTourists");
            // The Maritime Museum stands at station 6, the id Harbour has.
            Assert.Equal(6, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Equal("Maritime Museum", UI.Get<string>(main, "selectedStationA"));

            // A site picked and its page cancelled: the toolbar's confirm leaves without a change.
            UI.OnDialog<FrmTourists>(tourists =>
            {
                PickSite(tourists, 1, "mnuCancel_Click");
                // Nothing was chosen on the page, so confirm closes the list and leaves both boxes
                // as they were.
                UI.Tap(tourists, "picConfirm");
            });
            Quick(main, "btnToTourists");
            Assert.Equal(6, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Equal(7, UI.Get<short>(main, "selectedStationIDB"));

            // Its page cancelled, then opened again by the info button: Destination there, then confirm.
            UI.OnDialog<FrmTourists>(tourists =>
            {
                PickSite(tourists, 0, "mnuCancel_Click");
                UI.OnDialog<FrmTouristSite>(site => UI.Call(site, "mnuDestination_Click", null, EventArgs.Empty));
                // The info button reopens the page of the selected site, index 0, and Destination
                // there fills box B once confirm closes the list.
                UI.Call(tourists, "picInfo_Click", null, EventArgs.Empty);
                UI.Tap(tourists, "picConfirm");
            });
            Quick(main, "btnToTourists");
            Assert.Equal(6, UI.Get<short>(main, "selectedStationIDB"));
            Assert.Equal("Maritime Museum", UI.Get<string>(main, "selectedStationB"));
        }
    }
}
