/*
 * Drives map choice through the forms. It covers the dialog a first start opens, FrmSelectMap
 * reached from FrmMain's map button, a map file deleted while the list is open, the default map
 * and per-map home station and favourites set in FrmSettings, and a download from a local map
 * service. The tests share the map folder: AddEastport copies the three Eastport files from the
 * service stub into Program.MapPath, and Dispose, which xUnit calls after each test because the
 * class is IDisposable, deletes them and any logos folder. Dialogs are answered by actions passed
 * to UI.OnDialog before the call that opens them. Private handlers and fields are reached by name
 * through UI.Call, UI.Get and reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class MapTests : IDisposable
    {
        /// <summary>
        /// Climbs five folders up from the application path to reach the service stub and its maps.
        /// </summary>
        private static readonly string ServiceFolder = Program.ApplicationPath + "/../../../../../stubs/MapService";
        /// <summary>
        /// The files one Eastport map brings. AddEastport copies exactly this list and Dispose
        /// deletes exactly this list.
        /// </summary>
        private static readonly string[] Eastport = { "eastport.cax", "eastport.png", "eastport_e1.png" };

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so tests that never added Eastport
            // still dispose without error.
            foreach (string file in Eastport)
                File.Delete(Program.MapPath + file);
            // Directory.Delete would throw on a missing folder, hence the check. The recursive
            // flag removes the logos inside it.
            if (Directory.Exists(Program.MapPath + "logos"))
                Directory.Delete(Program.MapPath + "logos", true);
        }

        private static void AddEastport()
        {
            foreach (string file in Eastport)
                File.Copy(ServiceFolder + "/maps/" + file, Program.MapPath + file, true);
        }

        private static void SelectMap(string name)
        {
            UI.OnDialog<FrmSelectMap>(maps =>
            {
                // The picked map is set by name, before Select runs.
                Choose(maps, name);
                UI.Call(maps, "mnuMainSelect_Click", null, EventArgs.Empty);
            });
        }

        private static void Choose(FrmSelectMap maps, string name)
        {
            List<CityInfo> cities = UI.Get<List<CityInfo>>(maps, "cities");
            // Sets the form's private selected index to the position of the map name in its cities
            // list. FindIndex gives -1 when no map has that name.
            typeof(FrmSelectMap).GetField("selected", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(maps, cities.FindIndex(city => city.map_name == name));
        }

        private static void TapRow(FrmSettings settings, string row)
        {
            // A left press five pixels below the row label's top, sent as down then up, so the
            // form's own handlers decide which row was tapped.
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 5, UI.Get<Label>(settings, row).Top + 5, 0);
            UI.Call(settings, "FrmSettings_MouseDown", null, tap);
            UI.Call(settings, "FrmSettings_MouseUp", null, tap);
        }

        /// <summary>
        /// A start as the program makes it: the main form's loader, run to its end.
        /// </summary>
        private static FrmMain Start()
        {
            // Reloads settings.xml first, as a real start would.
            UI.RestartSettings();
            FrmMain main = new FrmMain();
            // Reading Handle creates the window before LoadMap runs.
            IntPtr handle = main.Handle;
            UI.Call(main, "LoadMap");
            return main;
        }

        [Fact]
        public void TheFirstStartAsksForAMapAndTheNextOpensIt()
        {
            UI.Reset();
            // Without settings.xml no map is stored, so the start has to ask, and SelectMap
            // answers.
            File.Delete(Program.ApplicationPath + "/settings.xml");
            SelectMap("Millbrook");
            FrmMain main = Start();
            Assert.Equal("millbrook.cax", Program.ProgramSettings.GetMap());
            Assert.Equal("Millbrook", UI.Get<Label>(main, "lblSelectedMap").Text);

            bool asked = false;
            // A handler stands ready, and asked staying false shows that the second start opened
            // the stored map without showing the list.
            UI.OnDialog<FrmSelectMap>(maps => { asked = true; UI.Call(maps, "mnuMainSelect_Click", null, EventArgs.Empty); });
            main = Start();
            Assert.False(asked);
            Assert.Equal("Millbrook", UI.Get<Label>(main, "lblSelectedMap").Text);
        }

        [Fact]
        public void SelectChangesTheCityAndClearsTheBoxes()
        {
            UI.Reset();
            AddEastport();
            FrmMain main = new FrmMain();
            // The station text "cen" is set up, and the click fills box A, so there is something
            // for the map change to clear.
            UI.PickStation("cen");
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            SelectMap("Eastport");
            // BtnMap opens the list, which SelectMap has already answered with Eastport.
            UI.Tap(main, "BtnMap");
            Assert.Equal("Eastport", Program.currentCity.MapName);
            Assert.Equal("Eastport", UI.Get<Label>(main, "lblSelectedMap").Text);
            // -1 marks an empty box. The cached station picker is dropped too, so the next picker
            // lists the new city's stations.
            Assert.Equal(-1, UI.Get<short>(main, "selectedStationIDA"));
            Assert.Null(Program.frmSelectStation);
            // The list was written to the cache, which the next opening reads.
            Assert.Contains("Eastport", File.ReadAllText(Program.MapPath + "map.txt"));
        }

        [Fact]
        public void AMapDeletedAfterItWasChosenIsRefreshedAway()
        {
            UI.Reset();
            string westport = Program.MapPath + "westport.cax";
            // Westport is Eastport's file under another name, so the list holds one extra map.
            File.WriteAllText(westport, File.ReadAllText(ServiceFolder + "/maps/eastport.cax").Replace("Eastport", "Westport"));
            string said = null;
            string handles = null;
            DialogResult result = DialogResult.None;
            UI.OnDialog<FrmSelectMap>(maps =>
            {
                // The list read the map files and let go of them.
                handles = UI.Output("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd");
                // Westport, the last of the list, goes before Select: the list is read again, and
                // Select then waits for a new choice.
                Choose(maps, "Westport");
                File.Delete(westport);
                UI.OnMessageBox(DialogResult.OK, text => said = text);
                UI.Call(maps, "mnuMainSelect_Click", null, EventArgs.Empty);
                UI.Call(maps, "mnuMainSelect_Click", null, EventArgs.Empty);
                // None here means neither Select closed the dialog. Close then ends it, so BtnMap
                // returns and Millbrook stays loaded.
                result = maps.DialogResult;
                maps.Close();
            });
            // A new main form's map button opens the list, which the action above handles.
            UI.Tap(new FrmMain(), "BtnMap");
            // handles holds the listing of the process's open file descriptors while the list is
            // shown, and westport.cax being absent shows the file was closed after it was read.
            Assert.DoesNotContain("westport.cax", handles);
            // The first Select found the file gone and showed a message.
            Assert.NotNull(said);
            Assert.Equal(DialogResult.None, result);
            Assert.Equal("Millbrook", Program.currentCity.MapName);
        }

        [Fact]
        public void SettingsChangeTheDefaultMapAndTheCityOfTheQuickStations()
        {
            UI.Reset();
            AddEastport();
            FrmMain main = new FrmMain();
            UI.PickStation("cen");
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            FrmSettings settings = new FrmSettings();
            UI.Call(settings, "FrmSettings_Load", null, EventArgs.Empty);
            // A home station stored for Eastport that its stations lack shows as none.
            Program.ProgramSettings.SaveHomeStation("2b9e7c44-0d1a-4f3b-8e52-6a7c9d0e1f35", 9);
            SelectMap("Eastport");
            // The customise row opens the map list, answered with Eastport. The label then reads
            // "IE : Eastport".
            TapRow(settings, "lblCustomizeMapTitle");
            Assert.Equal("IE : Eastport", UI.Get<Label>(settings, "lblCustomizeMapValue").Text);
            Assert.Equal(Properties.Resources.Settings_None, UI.Get<Label>(settings, "lblHomeStationValue").Text);
            // The home station is picked among Eastport's stations: "bea" gives Beacon Hill, whose
            // id, 4, is checked at the end.
            UI.PickStation("bea");
            TapRow(settings, "lblHomeStationTitle");
            Assert.Equal("Beacon Hill", UI.Get<Label>(settings, "lblHomeStationValue").Text);
            // Favourites of the other city list its stations; the main window's boxes keep the loaded map's.
            UI.OnDialog<FrmFavorites>(favorites =>
            {
                UI.PickStation("bea");
                UI.Tap(favorites, "picAdd");
                UI.Tap(favorites, "picConfirm");
            });
            TapRow(settings, "lblMyFavoritesTitle");
            // Box B is filled from Millbrook, the loaded map, even though settings now point at
            // Eastport.
            UI.PickStation("har");
            UI.Call(main, "ImgStationTextB_Click", null, EventArgs.Empty);
            Assert.Equal("Harbour", UI.Get<string>(main, "selectedStationB"));
            SelectMap("Eastport");
            // The default map row takes the Eastport choice, and Save stores it.
            TapRow(settings, "lblDefaultMapTitle");
            UI.Call(settings, "mnuMainSave_Click", null, EventArgs.Empty);

            Assert.Equal("eastport.cax", Program.ProgramSettings.GetMap());
            City eastport = new City(Program.MapPath + "eastport.cax", true);
            // Beacon Hill's 4 has replaced the 9 stored under Eastport's MapGuid before.
            Assert.Equal(4, Program.ProgramSettings.GetHomeStation(eastport.MapGuid));
            Assert.Equal(new short[] { 4 }, Program.ProgramSettings.GetFavorite(eastport.MapGuid));
            // Millbrook has no home station stored, and GetHomeStation gives 0 for it.
            Assert.Equal(0, Program.ProgramSettings.GetHomeStation(Program.currentCity.MapGuid));
            // A fresh start reads the saved default and opens Eastport.
            Assert.Equal("Eastport", UI.Get<Label>(Start(), "lblSelectedMap").Text);
        }

        [Fact]
        public void DownloadFetchesAMapFromTheService()
        {
            UI.Reset();
            // The folder the stub service serves, built in the system temp path.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cityadvisor-service");
            Directory.CreateDirectory(folder + "/logos");
            foreach (string file in Eastport)
                File.Copy(ServiceFolder + "/maps/" + file, folder + "/" + file, true);
            // The line's logo in a folder of the archive that has no entry of its own.
            File.Copy(ServiceFolder + "/maps/eastport_e1.png", folder + "/logos/eastport_e1.png", true);
            // The map's tab-separated logo entry now names logos/eastport_e1.png, so the download
            // has to unpack a file inside a folder.
            File.WriteAllText(folder + "/eastport.cax", File.ReadAllText(folder + "/eastport.cax").Replace("\teastport_e1.png", "\tlogos/eastport_e1.png"));
            // Starts the stub service over the folder on port 8086, the port the download link
            // below uses.
            Process service = Process.Start(new ProcessStartInfo("dotnet",
                "\"" + ServiceFolder + "/bin/Debug/net10.0/MapService.dll\" \"" + folder + "\" 8086") { UseShellExecute = false });
            try
            {
                // Waits two seconds for the service to start listening. Nothing checks that it is
                // ready.
                System.Threading.Thread.Sleep(2000);
                // The map the list offers, and the link the service gives for it. (In the test
                // host Mono does not read the service address from the program's config file,
                // so the list's entry and the link are set as the service gives them.)
                FrmDownloadMap download = new FrmDownloadMap();
                // Reading Handle creates the window before DownloadMap runs.
                IntPtr handle = download.Handle;
                net.cityadvisor.ws.MapInfo eastport = new net.cityadvisor.ws.MapInfo();
                eastport.ProductId = "1";
                eastport.Name = "Eastport";
                eastport.Guid = "2b9e7c44-0d1a-4f3b-8e52-6a7c9d0e1f35";
                // Sets the private map choice and link directly, bypassing the list the form would
                // fetch.
                typeof(FrmDownloadMap).GetField("selectedMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(download, eastport);
                typeof(FrmDownloadMap).GetField("downloadlink", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(download, "http://localhost:8086/maps/eastport.zip");
                string failure = null;
                // Any message box during the download is recorded as the failure.
                UI.OnMessageBox(DialogResult.OK, text => failure = text);
                UI.Call(download, "DownloadMap");
                // The label text is read before Dispose, which runs ahead of the assertions.
                string waiting = UI.Get<Label>(download, "lblWait").Text;
                download.Dispose();
                Assert.Null(failure);
                Assert.Equal("The map was successfully downloaded", waiting);
                // The downloaded files land in Program.MapPath, and Dispose removes them and the
                // logos folder after the test.
                Assert.True(File.Exists(Program.MapPath + "eastport.png"));
                City city = new City(Program.MapPath + "eastport.cax");
                Assert.Equal("Eastport", city.MapName);
                Assert.NotNull(city.FindLineById(1).Logo);
            }
            finally
            {
                // Killing the service in finally stops it even when an assertion fails.
                service.Kill();
            }
        }
    }
}
