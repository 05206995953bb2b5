using System;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Picks both stations in the main form, searches, and hands back the shown route, or null
        /// with the message that was shown instead.
        /// </summary>
        public static Path Search(FrmMain main, string from, string to, out string message)
        {
            UI.PickStation(from);
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            UI.PickStation(to);
            UI.Call(main, "ImgStationTextB_Click", null, EventArgs.Empty);
            return Search(main, out message);
        }

        public static Path Search(FrmMain main, out string message)
        {
            Path path = null;
            string shown = null;
            UI.OnDialog<FrmResult>(result =>
            {
                result.ClientSize = new System.Drawing.Size(232, 277);
                Assert.NotNull(UI.Get<PictureBox>(result, "ImgResult").Image);
                path = UI.Get<Path>(result, "currentPath");
                result.Close();
            });
            UI.OnMessageBox(DialogResult.OK, text => shown = text);
            UI.Call(main, "BtnSearch_Click", null, EventArgs.Empty);
            message = shown;
            return path;
        }

        [Fact]
        public void SearchShowsTheLegsOfTheRoute()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            string message;
            Path path = Search(new FrmMain(), "cen", "har", out message);
            Assert.Single(path.Connectings);
            Assert.Equal(1, path.Length);
            Assert.Equal(1, path.Connectings[0].StartStationID);
            Assert.Equal(6, path.Connectings[0].EndStationID);
            Assert.Equal(600, path.Connectings[0].StartTime);
            Assert.Equal(12, path.Time);
        }

        [Fact]
        public void ARouteOnTwoLinesHasALegForEach()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            string message;
            // Airport to Old Town: metro M1 to Central Station, then bus 12.
            Path path = Search(new FrmMain(), "airp", "old", out message);
            Assert.Equal(2, path.Length);
            Assert.Equal("M1", Program.currentCity.FindLineById(path.Connectings[0].LineID).Name);
            Assert.Equal(1, path.Connectings[0].EndStationID);
            Assert.Equal("12", Program.currentCity.FindLineById(path.Connectings[1].LineID).Name);
            Assert.Equal(4, path.Connectings[1].EndStationID);
        }

        /// <summary>
        /// The sample map with bus 12 towards Harbour registered as a branch of another line.
        /// </summary>
        private static City BranchOf(string line)
        {
            return UI.SampleMapWith("112\tHarbour\t2\t0\t", "112\tHarbour\t2\t" + line + "\t");
        }

        [Fact]
        public void ARideOntoABranchOfTheSameLineStaysInItsLeg()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            string message;
            // Airport to Old Town: M1 towards North Gate, then bus 12 as a branch of bus 30.
            Program.currentCity = BranchOf("7");
            FrmMain main = new FrmMain();
            Assert.Equal(2, Search(main, "airp", "old", out message).Length);
            // Bus 12 as a branch of that M1: one leg on the branch to Old Town.
            Program.currentCity = BranchOf("1");
            Path path = Search(main, out message);
            Assert.Equal(1, path.Length);
            Assert.Equal(8, path.Connectings[0].StartStationID);
            Assert.Equal(4, path.Connectings[0].EndStationID);
            Assert.Equal(3, path.Connectings[0].LineID);
        }

        [Fact]
        public void AWalkTransferIsALegOfItsOwn()
        {
            UI.Reset();
            Program.DepartureTime = 600;
            string message;
            // Hill Park to Harbour: tram T to Mill Lane, then the walk to Harbour.
            Path path = Search(new FrmMain(), "hill", "harb", out message);
            Assert.Equal(2, path.Length);
            Assert.Equal(10, path.Connectings[0].EndStationID);
            Assert.Equal("WALK_CONNECT", Program.currentCity.FindLineById(path.Connectings[1].LineID).Name);
            Assert.Equal(6, path.Connectings[1].EndStationID);
            // The tram leaves at 10:05, takes 4 minutes; the walk takes 6.
            Assert.Equal(16, path.Time);
        }

        [Fact]
        public void NoRouteSaysSo()
        {
            UI.Reset();
            string message;
            // Depot Road has no service.
            Assert.Null(Search(new FrmMain(), "cen", "depot", out message));
            Assert.Equal(Properties.Resources.Main_Path_Not_Found, message);
            Assert.Null(Search(new FrmMain(), "depot", "cen", out message));
            Assert.Equal(Properties.Resources.Main_Path_Not_Found, message);
        }

        [Fact]
        public void TheSameStationTwiceDoesNothing()
        {
            UI.Reset();
            string message;
            Assert.Null(Search(new FrmMain(), "cen", "rail", out message));
            Assert.Null(message);
        }

        [Fact]
        public void AServiceThatHasEndedIsNotTaken()
        {
            UI.Reset();
            // At 02:00 nothing runs but the walk; the search waits for the first tram.
            Program.DepartureTime = 120;
            string message;
            Path path = Search(new FrmMain(), "hill", "mill", out message);
            Assert.Equal(365, path.Connectings[0].StartTime);
        }
    }
}
