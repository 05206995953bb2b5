/*
 * Checks the map loaders and the settings store. A City is built from the text map millbrook.cax
 * or from an XML file, either in full or in the stations-only mode that a second argument of true
 * selects, and is then checked through its letter buckets, lines, transports, tourist sites and
 * arc table. Bucket turns one letter's station array into "name:id:type" strings, so a whole
 * bucket can be compared, in order, in one assertion. Other tests build line modifiers whose
 * conditions use the current date, run the condition evaluator on its own, and save settings,
 * reload them with UI.RestartSettings and read them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace branenor.CityAdvisor.Tests
{
    public class MapFileTests
    {
        /// <summary>
        /// Lists one letter's bucket as "name:id:type", for example "Riverside:3:0", keeping the
        /// order the loader left it in.
        /// </summary>
        private static List<string> Bucket(City city, string letter)
        {
            List<string> names = new List<string>();
            // Program.GetStationIndex turns the letter into the index of its array in
            // StationArrays.
            foreach (TransportStation station in city.StationArrays[Program.GetStationIndex(letter)])
                names.Add(station.Name + ":" + station.Id + ":" + station.StationType);
            return names;
        }

        [Fact]
        public void TheTextFormatLoadsEverySection()
        {
            City city = new City(Program.MapPath + "millbrook.cax");
            Assert.Equal("8f3c2a10-5b7d-4e21-9c6a-3d1e0f4b7a21", city.MapGuid);
            Assert.Equal("A small fictional city for trying City Advisor.\r\nMetro M1, buses 12 and 30, tram T.", city.MapInformation);
            // The precision argument rounds both values to three decimals, so float storage of the
            // coordinate cannot fail the check.
            Assert.Equal(53.801f, city.MapCityCoordinate.y, 3);
            // By name and by key, aliases (type 1) and tourist sites (type 2) among the stations.
            Assert.Equal(new[] { "Riverside:3:0", "Railway Station:1:1" }, Bucket(city, "r"));
            // Buckets are compared in order. The "r" bucket puts Riverside before Railway Station,
            // which is not name order, so any change to how the text loader orders a bucket breaks
            // these checks.
            Assert.Equal(new[] { "Harbour:6:0", "Hill Park:7:0" }, Bucket(city, "h"));
            Assert.Equal("Central Station", city.FindStationById(1).Name);
            // HandicapFriendly is a number rather than a flag; station 4 holds 2.
            Assert.Equal(2, city.FindStationById(4).HandicapFriendly);

            TransportLine tram = city.FindLineById(5);
            // StationList holds the line's station ids in order, here 5, 7 and 10 for the tram.
            Assert.Equal(new short[] { 5, 7, 10 }, tram.StationList);
            Assert.Equal(69, tram.TimeTable.Length);
            TransportLine metro = city.FindLineById(1);
            Assert.Equal(6, metro.IntervalNormal);
            Assert.Equal(4, metro.IntervalRush);
            Assert.NotNull(metro.Logo);
            Assert.Null(city.FindLineById(9).Logo);
            Assert.Equal("Walk", city.FindTransportById(4).Name);
            Assert.Equal(2, city.TouristSites.Length);
            Assert.Equal("Tower Gardens", city.TouristSites[1].SiteName);
            // The arc hash gives each station's first arc.
            foreach (KeyValuePair<short, short> first in city.ArcTableHash)
            {
                // Each entry maps a station id to an index in ArcTable, and the arc at that index
                // must start from that station.
                Assert.Equal(first.Key, city.ArcTable[first.Value].FromStation);
                // The arc before it must start elsewhere, so the value is the first of that
                // station's run of arcs. The || stops before reading ArcTable[-1] when the value
                // is 0.
                Assert.True(first.Value == 0 || city.ArcTable[first.Value - 1].FromStation != first.Key);
            }
        }

        [Fact]
        public void StationsOnlyReadsTheHeaderAndStations()
        {
            // Passing true loads only the header and the stations.
            City city = new City(Program.MapPath + "millbrook.cax", true);
            Assert.Equal("Millbrook", city.MapName);
            Assert.Contains("Central Station:1:0", Bucket(city, "c"));
            // The same station layout as the full loader: the type, then the coordinates.
            Assert.Equal(new[] { "Riverside:3:0", "Railway Station:1:1" }, Bucket(city, "r"));
            Assert.Equal(53.796f, city.FindStationById(1).StationCoordinate.y, 3);
            // The two parts that are not loaded differ: ArcTable stays null while TransportLines
            // is an empty collection, so a caller has to test them in different ways.
            Assert.Null(city.ArcTable);
            Assert.Empty(city.TransportLines);
        }

        [Fact]
        public void TheXmlFormatLoadsAndSortsItsStations()
        {
            string file = Program.ApplicationPath + "/data/small.xml";
            City city = new City(file);
            // LoadingFromXML is static, so it reports the format of the last map loaded, not the
            // format of this City.
            Assert.True(Program.LoadingFromXML);
            Assert.Equal("Smallham", city.MapName);
            // Sorted by name: the alias Cathedral and the site Old Abbey stand beside the stations.
            Assert.Equal(new[] { "Abbey:2:0" }, Bucket(city, "a"));
            // The alias Cathedral (type 1) and the site Old Abbey (type 2) carry Abbey's id 2.
            Assert.Equal(new[] { "Cathedral:2:1" }, Bucket(city, "c"));
            Assert.Equal(new[] { "Abbey:2:0" }, Bucket(city, "e"));
            Assert.Equal(new[] { "Old Abbey:2:2" }, Bucket(city, "o"));
            // The XML order is first, last, rush, normal.
            Assert.Equal(15, city.FindLineById(1).IntervalRush);
            Assert.Single(city.ArcTable);
            // A text map gives an array of sites, while this XML map leaves TouristSites null.
            Assert.Null(city.TouristSites);

            City stations = new City(file, true);
            Assert.Equal(new[] { "Cathedral:2:1" }, Bucket(stations, "c"));
            Assert.Empty(stations.TransportLines);

            // The copy differs only in format_version, so the exception thrown below comes from
            // the version check alone.
            File.WriteAllText(Program.ApplicationPath + "/data/old.xml", File.ReadAllText(file).Replace("format_version=\"1.0\"", "format_version=\"0.9\""));
            Assert.Throws<MapVersionNotMatchException>(() => new City(Program.ApplicationPath + "/data/old.xml"));
        }

        /// <summary>
        /// The sample map with its one modifier (bus 12 towards Harbour) under another condition.
        /// </summary>
        private static City WithModifier(string condition)
        {
            return UI.SampleMapWith("w>5/3/", condition + "/3/");
        }

        [Fact]
        public void AModifierAppliesOnlyWhenItsConditionHolds()
        {
            // Building the condition from the current month lets it hold, or fail, on any run
            // date.
            int month = DateTime.Now.Month;
            TransportLine held = WithModifier("m=" + month + "&(1<2|^1)").FindLineById(3);
            Assert.Equal(15, held.IntervalNormal);
            Assert.Equal(0, held.Peek1Start);
            // With m!= the condition fails, and the line keeps its own values, 10 and 420.
            TransportLine failed = WithModifier("m!=" + month).FindLineById(3);
            Assert.Equal(10, failed.IntervalNormal);
            Assert.Equal(420, failed.Peek1Start);
        }

        [Fact]
        public void TheEvaluatorKeepsPrecedenceAndParentheses()
        {
            // false | true gives true.
            Assert.True(MapCreator.Classes.Evaluator.Evaluer("1=2|2=2"));
            // true & (false | false) gives false.
            Assert.False(MapCreator.Classes.Evaluator.Evaluer("1=1&(2=3|3=4)"));
            // ^ negates the bracketed 1>2, which is false, so the result is true.
            Assert.True(MapCreator.Classes.Evaluator.Evaluer("^(1>2)"));
            // The test expects true on every run day, so D must always lie between these two
            // bounds.
            Assert.True(MapCreator.Classes.Evaluator.Evaluer("D>0100&D<1232"));
            int day = (int)DateTime.Now.DayOfWeek;
            // DayOfWeek counts Sunday as 0, while w here counts it as 7, so Sunday is mapped to 7
            // and Monday to Saturday stay 1 to 6.
            Assert.True(MapCreator.Classes.Evaluator.Evaluer("w=" + (day == 0 ? 7 : day)));
            // An unknown variable makes Evaluer throw rather than return false.
            Assert.ThrowsAny<Exception>(() => MapCreator.Classes.Evaluator.Evaluer("x=1"));
        }

        [Fact]
        public void StoredSettingsSurviveARestart()
        {
            // After a reset, optimisation starts at 1 and an unknown key has no favourites.
            UI.Reset();
            Assert.Equal(1, Program.ProgramSettings.GetTimeOptimization());
            Assert.Empty(Program.ProgramSettings.GetFavorite("other"));
            Program.ProgramSettings.SaveTimeOptimization(2);
            Program.ProgramSettings.SaveHomeStation("a", 4);
            Program.ProgramSettings.SaveFavorite("a", new List<short> { 3, 1 });
            Program.ProgramSettings.SaveHomeStation("b", 7);
            // RestartSettings replaces Program.ProgramSettings, so the reference must be taken
            // after it to see the reloaded values.
            UI.RestartSettings();
            Settings settings = Program.ProgramSettings;
            Assert.Equal("millbrook.cax", settings.GetMap());
            Assert.Equal(2, settings.GetTimeOptimization());
            Assert.Equal(4, settings.GetHomeStation("a"));
            Assert.Equal(7, settings.GetHomeStation("b"));
            // The favourites keep the order they were saved in, 3 then 1.
            Assert.Equal(new short[] { 3, 1 }, settings.GetFavorite("a"));
            // A key that has a home station but no favourites gives an empty list, not null.
            Assert.Empty(settings.GetFavorite("b"));
        }
    }
}
