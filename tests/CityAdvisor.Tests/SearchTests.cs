using System;
using System.Windows.Forms;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class SearchTests
    {
        [Fact]
        public void SearchShowsTheLegsOfTheRoute()
        {
            UI.Reset();
            FrmMain main = new FrmMain();
            UI.PickStation("cen");
            UI.Call(main, "ImgStationTextA_Click", null, EventArgs.Empty);
            UI.PickStation("har");
            UI.Call(main, "ImgStationTextB_Click", null, EventArgs.Empty);
            Path path = null;
            System.Drawing.Image image = null;
            UI.OnDialog<FrmResult>(result =>
            {
                result.ClientSize = new System.Drawing.Size(232, 277);
                path = UI.Get<Path>(result, "currentPath");
                image = UI.Get<PictureBox>(result, "ImgResult").Image;
                result.Close();
            });
            UI.Call(main, "BtnSearch_Click", null, EventArgs.Empty);
            Assert.NotNull(image);
            Assert.Single(path.Connectings);
            Assert.Equal(1, path.Length);
            Assert.Equal(1, path.Connectings[0].StartStationID);
            Assert.Equal(6, path.Connectings[0].EndStationID);
        }
    }
}
