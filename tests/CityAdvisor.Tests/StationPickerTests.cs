/*
 * Tests the station picker, the main form's station boxes and the favourites page by driving the
 * forms through the UI helpers. Each test starts from UI.Reset on the sample map and queues a
 * dialog handler with UI.OnDialog or UI.OnMessageBox before the call that opens that dialog,
 * because the handler's timer only ticks inside the dialog's modal loop. It then checks list
 * contents, form fields or the stored settings. A failure inside a handler only closes the dialog;
 * it is rethrown by UI.Check, which every UI.Call runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class StationPickerTests
    {
        /// <summary>
        /// Sets the text and reads the list at once, so it relies on the text change alone filling
        /// lstStation. Each entry comes back as "Value:Key", for example "Central Station:1".
        /// </summary>
        private static List<string> Listed(FrmSelectStation picker, string typed)
        {
            picker.txtStationName.Text = typed;
            List<string> names = new List<string>();
            foreach (ListBoxItem item in UI.Get<ListBox>(picker, "lstStation").Items)
                names.Add(item.Value + ":" + item.Key);
            return names;
        }

        [Fact]
        public void TypingListsStationsAliasesAndSitesByNameOrKey()
        {
            UI.Reset();
            FrmSelectStation picker = new FrmSelectStation(Program.currentCity);
            // Upper-case "CEN" is expected to match Central Station, so the search is expected to
            // ignore case.
            Assert.Equal(new[] { "Central Station:1" }, Listed(picker, "CEN"));
            // An alias shows its own name and leads to its station.
            Assert.Equal(new[] { "Riverside:3", "Railway Station:1" }, Listed(picker, "r"));
            // By key: "museum" is the key of Maritime Museum, a tourist site at Harbour.
            Assert.Equal(new[] { "Market Square:2", "Mill Lane:10", "Maritime Museum:6" }, Listed(picker, "m"));
            Assert.Equal(new[] { "Maritime Museum:6" }, Listed(picker, "mus"));
            // No match and an empty text are both expected to give an empty list.
            Assert.Empty(Listed(picker, "zz"));
            Assert.Empty(Listed(picker, ""));
        }

        [Fact]
        public void UpAndDownAtTheEndsAndEnterOnNothingDoNotCrashAndDownPicksTheFirst()
        {
            UI.Reset();
            FrmSelectStation picker = new FrmSelectStation(Program.currentCity);
            // Queued before ShowDialog, which is where its timer first gets to run. The final Down
            // is expected to select the first match for "m" and close the picker with OK.
            UI.OnDialog<FrmSelectStation>(shown =>
            {
                // Enter with nothing selected leaves the picker open, and the next letter is searched.
                shown.txtStationName.Text = "h";
                // Enter is pressed while "h" is typed but nothing is selected.
                UI.Call(shown, "txtStationName_KeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.Equal(new[] { "Hill Park:7" }, Listed(shown, "hi"));
                // Nothing matches: Down leaves the picker open.
                shown.txtStationName.Text = "zz";
                UI.Call(shown, "txtStationName_KeyDown", null, new KeyEventArgs(Keys.Down));
                shown.txtStationName.Text = "m";
                UI.Call(shown, "txtStationName_KeyDown", null, new KeyEventArgs(Keys.Up));
                Assert.True(shown.Visible);
                UI.Call(shown, "txtStationName_KeyDown", null, new KeyEventArgs(Keys.Down));
            });
            DialogResult result = picker.ShowDialog();
            // ShowDialog returns once the handler has closed the picker. Check rethrows any
            // assertion that failed inside the handler, which would otherwise only have closed it.
            UI.Check();
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Market Square", Program.selectedStation.Value);
        }

        [Fact]
        public void ReopenedItTakesTypingAndCancelLeavesTheBoxAsItWas()
        {
            UI.Reset();
            FrmMain main = new FrmMain();
            // Each of the two handlers is queued just before the click that opens the picker. The
            // second one checks that a reopened picker puts the focus back in the text box, even
            // though the first run left it in the list.
            UI.OnDialog<FrmSelectStation>(picker =>
            {
                // A tap on the entry leaves the focus in the list.
                picker.txtStationName.Text = "cen";
                UI.Get<ListBox>(picker, "lstStation").Focus();
                UI.Get<ListBox>(picker, "lstStation").SelectedIndex = 0;
            });
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            UI.OnDialog<FrmSelectStation>(picker =>
            {
                Assert.Same(picker.txtStationName, picker.ActiveControl);
                picker.txtStationName.Text = "zz";
                UI.Call(picker, "mnuCancel_Click", null, EventArgs.Empty);
            });
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            // After Cancel, box A still holds the first pick, Central Station with ID 1, and
            // nothing from "zz".
            Assert.Equal("Central Station", UI.Get<string>(main, "selectedStationA"));
            Assert.Equal(1, UI.Get<short>(main, "selectedStationIDA"));
        }

        /// <summary>
        /// The press and release go to the settings form's own mouse handlers, with a point 5
        /// pixels below the top of the favourites title row. The position of that point decides
        /// what opens.
        /// </summary>
        private static void Favorites(FrmSettings settings, Action<FrmFavorites> action)
        {
            Label row = UI.Get<Label>(settings, "lblMyFavoritesTitle");
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, row.Top + 5, 0);
            UI.OnDialog<FrmFavorites>(action);
            UI.Call(settings, "FrmSettings_MouseDown", null, tap);
            UI.Call(settings, "FrmSettings_MouseUp", null, tap);
        }

        [Fact]
        public void FavoritesAreAddedRemovedAndKept()
        {
            UI.Reset();
            FrmSettings settings = new FrmSettings();
            // Load is called by hand because the form is never shown.
            UI.Call(settings, "FrmSettings_Load", null, EventArgs.Empty);
            Favorites(settings, favorites =>
            {
                UI.PickStation("mark");
                UI.Tap(favorites, "picAdd");
                UI.PickStation("uni");
                UI.Tap(favorites, "picAdd");
                UI.Get<ListBox>(favorites, "lstStations").SelectedIndex = 0;
                UI.Tap(favorites, "picRemove");
                UI.Tap(favorites, "picConfirm");
            });
            // After the remove and the confirm, the stored favourites for this map are expected to
            // be station 5 alone.
            Assert.Equal(new short[] { 5 }, Program.ProgramSettings.GetFavorite(Program.currentCity.MapGuid));
            Assert.Equal(Properties.Resources.Settings_ClickHereToView, UI.Get<Label>(settings, "lblMyFavoritesValue").Text);

            // Clear asks first; No keeps the list.
            string question = null;
            Favorites(settings, favorites =>
            {
                // Expects the reopened page to list University first with nothing selected.
                Assert.Equal("University", UI.Get<ListBox>(favorites, "lstStations").SelectedItem() == null
                    ? ((ListBoxItem)UI.Get<ListBox>(favorites, "lstStations").Items[0]).Value : null);
                // No is the answer to the clear question, so the stored list stays at station 5.
                UI.OnMessageBox(DialogResult.No, text => question = text);
                UI.Tap(favorites, "picClear");
                UI.Tap(favorites, "picConfirm");
            });
            Assert.Equal(Properties.Resources.Confirm_Clear_Favorites, question);
            Assert.Equal(new short[] { 5 }, Program.ProgramSettings.GetFavorite(Program.currentCity.MapGuid));
            Favorites(settings, favorites =>
            {
                UI.OnMessageBox(DialogResult.Yes, text => question = text);
                UI.Tap(favorites, "picClear");
                UI.Tap(favorites, "picConfirm");
            });
            Assert.Empty(Program.ProgramSettings.GetFavorite(Program.currentCity.MapGuid));
        }

        [Fact]
        public void AFavoriteTheMapNoLongerHasLeavesTheOthersListedAndKept()
        {
            UI.Reset();
            // 99 is expected to have no station on the sample map. The page is expected to list
            // the other 2 and to store only 2 and 5 after confirm.
            Program.ProgramSettings.SaveFavorite(Program.currentCity.MapGuid, new List<short> { 2, 5, 99 });
            FrmSettings settings = new FrmSettings();
            UI.Call(settings, "FrmSettings_Load", null, EventArgs.Empty);
            int listed = 0;
            // Answers with OK any message box that appears while the page is open.
            UI.OnMessageBox(DialogResult.OK, text => { });
            Favorites(settings, favorites =>
            {
                listed = UI.Get<ListBox>(favorites, "lstStations").Items.Count;
                UI.Tap(favorites, "picConfirm");
            });
            Assert.Equal(2, listed);
            Assert.Equal(new short[] { 2, 5 }, Program.ProgramSettings.GetFavorite(Program.currentCity.MapGuid));
        }

        [Fact]
        public void AFavoriteBecomesTheDestination()
        {
            UI.Reset();
            // At index 1 of this list is station 7, which the test expects to be Hill Park.
            Program.ProgramSettings.SaveFavorite(Program.currentCity.MapGuid, new List<short> { 9, 7 });
            FrmMain main = new FrmMain();
            UI.OnDialog<FrmQuickStation>(quick =>
            {
                UI.OnDialog<FrmFavorites>(favorites => UI.Get<ListBox>(favorites, "lstStations").SelectedIndex = 1);
                UI.Call(quick, "btnToFavorite_Click", null, EventArgs.Empty);
            });
            // The tap is expected to open the quick-station dialog. Its queued handler in turn
            // queues the favourites handler before pressing btnToFavorite.
            UI.Tap(main, "BtnHome");
            Assert.Equal(7, UI.Get<short>(main, "selectedStationIDB"));
            Assert.Equal("Hill Park", UI.Get<string>(main, "selectedStationB"));
        }
    }
}
