/*
 * Loads a transit map from either an XML file or a line-oriented text file into in-memory tables:
 * header fields, 27 station buckets, transport lines, modes, an arc table, and aliases or tourist
 * sites. The full constructor picks the loader by file extension and then sets
 * Program.CurrentCulture from the map's language code. The second constructor reads only the
 * header and the stations. Stations are filed under the first letter of both their name and their
 * key, and FindStationById scans those buckets, so the XML loaders must read stations before
 * aliases and tourist sites. The helpers give lookups by id, and Dispose frees the line logos.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace branenor.CityAdvisor
{
    public class City
    {
        public string MapFormatVersion;
        public string MapGuid;
        public string MapLanguageCode;
        public string MapCountryCode;
        public string MapName;
        public string MapVersion;
        public string MapBuilddate;
        public string MapLogoImage;
        public string MapProvider;
        public string MapInformation;
        public string MapFileName;
        public Coordinate MapCityCoordinate;
        // stations
        public List<TransportStation>[] StationArrays = new List<TransportStation>[27];

        // lines and arctable
        public ArcTableItem[] ArcTable;
        // stations with museums, mosques, ...
        public TouristSite[] TouristSites;
        // transport modes
        public Dictionary<short, TransportMode> TransportModes;
        // transport lines
        public Dictionary<short, TransportLine> TransportLines = new Dictionary<short, TransportLine>();

        // transport hashes
        public Dictionary<short, short> ArcTableHash;
        /// <summary>
        /// Maps a branch line's id to the id of the line it branches from, with one entry per
        /// branch line. A repeated line id makes Dictionary.Add throw during loading.
        /// </summary>
        public Dictionary<short, short> BranchedLines;

        // station aliases
        public List<StationAlias> city_alias = new List<StationAlias>();

        /// <summary>
        /// Loads the whole map. All 27 station buckets are created up front, and the text loader
        /// relies on this when it adds a station to its key bucket without a null check.
        /// </summary>
        public City(string mapfile)
        {
            this.TransportLines = new Dictionary<short, TransportLine>();
            this.ArcTableHash = new Dictionary<short, short>();
            this.BranchedLines = new Dictionary<short, short>();
            this.TransportModes = new Dictionary<short, TransportMode>();

            for (int i = 0; i < StationArrays.Length; i++)
                StationArrays[i] = new List<TransportStation>();

            // Keeps only the folder part with its trailing backslash, so "C:\maps\paris.xml" gives
            // "C:\maps\".
            MapFileName = mapfile.Substring(0, mapfile.LastIndexOf('\\') + 1);

            if (mapfile.EndsWith(".xml", System.StringComparison.InvariantCultureIgnoreCase))
            {
                XmlDocument xmldoc = new XmlDocument();
                // With XmlResolver set to null, the document does not fetch external DTDs or
                // entities while it loads.
                xmldoc.XmlResolver = null;
                Program.LoadingFromXML = true;
                xmldoc.Load(mapfile);
                // Order matters here. loadStandardInfo rejects an unknown format before anything
                // else is read, and loadStations must run before loadStationAlias and
                // loadTouristSites, because both copy data from stations found with
                // FindStationById.
                loadStandardInfo(xmldoc);
                loadTransportModes(xmldoc);
                loadStations(xmldoc);
                loadStationAlias(xmldoc);
                loadLinesAndArcs(xmldoc);
                loadTouristSites(xmldoc);
                // Only the XML path sorts the buckets, by name with an ordinal, case-insensitive
                // comparison, so aliases and sites added at the end of a bucket take their
                // alphabetical place among the stations.
                sComparer sc = new sComparer();
                foreach (List<TransportStation> sl in StationArrays)
                {
                    if (sl != null)
                        sl.Sort(sc);
                }
            }
            else
            {
                loadMapFromTextFile(mapfile);
                Program.LoadingFromXML = false;
            }

            try
            {
                // An unknown or null language code makes the CultureInfo constructor throw, and
                // the catch falls back to French.
                Program.CurrentCulture = new CultureInfo(MapLanguageCode);
            }
            catch
            {
                Program.CurrentCulture = new CultureInfo("fr");
            }
        }

        // Easy load without load everything
        public City(string mapfile, bool loadStationsOnly)
        {
            // This constructor loads only the header, the stations and, for XML, the aliases.
            // TransportModes, ArcTableHash and BranchedLines stay null, and the station buckets
            // are created on demand by the loaders' null checks.
            if (mapfile.EndsWith(".xml", System.StringComparison.InvariantCultureIgnoreCase))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(mapfile);
                loadStandardInfo(xmldoc);
                loadStations(xmldoc);
                loadStationAlias(xmldoc);
            }
            else
            {
                loadMapFromTextFile_StationsOnly(mapfile);
            }
        }

        /// <summary>
        /// Adds one searchable entry per alias element. The entry keeps its station's id,
        /// coordinate and accessibility but has its own name, its own key and StationType 1, and
        /// FindStationById only accepts types 0 and 2, so it never returns an alias. Every alias id
        /// must match a loaded station; otherwise originalStation is null and reading its
        /// coordinate throws.
        /// </summary>
        private void loadStationAlias(XmlDocument xmldoc)
        {
            // The file needs a station_alias element. Without one, node is null and the loop
            // throws.
            XmlNode node = xmldoc.GetElementsByTagName("station_alias")[0];
            StationAlias sc;
            foreach (XmlNode child in node.ChildNodes)
            {
                sc = new StationAlias();

                sc.station_id = short.Parse(child.Attributes["id"].Value);
                sc.name = child.Attributes["name"].Value;
                sc.key = child.Attributes["key"].Value;
                this.city_alias.Add(sc);

                TransportStation originalStation = FindStationById(sc.station_id);

                TransportStation s = new TransportStation();
                s.StationCoordinate = originalStation.StationCoordinate;
                s.HandicapFriendly = originalStation.HandicapFriendly;
                s.Id = originalStation.Id;

                s.Key = sc.key;
                s.Name = sc.name;
                s.StationType = 1;

                // The bucket index comes from the first letter: 'a' (97) maps to 1 and 'z' to 26.
                // For example, "Opéra" gives 'o' = 111, and 111 - 97 + 1 = 15. "Étoile" gives 'é'
                // = 233, which is out of range and falls to bucket 0, as do digits.
                int i1 = char.ToLower(s.Name[0]) - 97 + 1;
                int i2 = char.ToLower(s.Key[0]) - 97 + 1;

                if (i1 < 1 || i1 > 26)
                    i1 = 0;
                if (i2 < 1 || i2 > 26)
                    i2 = 0;

                if (StationArrays[i1] == null)
                    StationArrays[i1] = new List<TransportStation>();
                StationArrays[i1].Add(s);

                // When the name and the key start in different buckets, the same object goes into
                // both, so a search by either first letter finds it. When the indexes are equal it
                // is added once.
                if (i1 != i2)
                {
                    if (StationArrays[i2] == null)
                        StationArrays[i2] = new List<TransportStation>();
                    StationArrays[i2].Add(s);
                }
            }
        }

        /// <summary>
        /// Builds TransportLines and BranchedLines from transport_lines, then fills ArcTable from
        /// the arcs under line_arcs. The lines must come first because each arc looks up its line
        /// to compute a name hash.
        /// </summary>
        private void loadLinesAndArcs(XmlDocument xmldoc)
        {
            XmlNode node = xmldoc.GetElementsByTagName("line_arcs")[0];
            // The count attribute sets the size of ArcTable, and the arc loop writes one slot per
            // child. More children than count throw IndexOutOfRangeException; fewer leave null
            // slots at the end.
            int linecount = int.Parse(node.Attributes["count"].Value);

            XmlNode node2 = xmldoc.GetElementsByTagName("transport_lines")[0];
            TransportLine tl;
            int timetablecounter;
            foreach (XmlNode node1 in node2.ChildNodes)
            {
                tl = new TransportLine();
                tl.Id = short.Parse(node1.Attributes["id"].Value);
                tl.Name = node1.Attributes["name"].Value;
                tl.Direction = node1.Attributes["direction"].Value;
                tl.TransportMode = short.Parse(node1.Attributes["transport_mode"].Value);
                tl.IsBranchOf = short.Parse(node1.Attributes["is_branch_of"].Value);
                tl.TimeMode = short.Parse(node1.Attributes["time_mode"].Value);
                tl.TimeValue = node1.Attributes["time_value"].Value;
                // The four peak attributes are optional as a group. Parsing stops at the first
                // missing or bad one, which leaves that one and the ones after it at their
                // defaults, and the exception is swallowed.
                try
                {
                    tl.Peek1Start = short.Parse(node1.Attributes["peek1_start"].Value);
                    tl.Peek1End = short.Parse(node1.Attributes["peek1_end"].Value);
                    tl.Peek2Start = short.Parse(node1.Attributes["peek2_start"].Value);
                    tl.Peek2End = short.Parse(node1.Attributes["peek2_end"].Value);
                }
                catch
                {
                }
                // Time mode 1 is an interval schedule in time_value, read here as first departure,
                // last departure, rush interval, normal interval. For example, "300,1380,3,5"
                // gives first 300, last 1380, rush 3, normal 5. Any other mode treats time_value
                // as a plain list of departure times.
                if (tl.TimeMode == 1)
                {
                    try
                    {
                        string[] Time_param = tl.TimeValue.Split(Program.CommaChar);
                        tl.FirstDeparture = short.Parse(Time_param[0]);
                        tl.LastDeparture = short.Parse(Time_param[1]);
                        tl.IntervalRush = short.Parse(Time_param[2]);
                        tl.IntervalNormal = short.Parse(Time_param[3]);
                    }
                    catch
                    {
                        // The fallback runs all day, from minute 0 to 1440, with the same
                        // intervals as the text loader's: 6 normal, 4 in rush hours.
                        tl.FirstDeparture = 0;
                        tl.LastDeparture = 1440;
                        tl.IntervalRush = 4;
                        tl.IntervalNormal = 6;
                    }
                }
                else
                {
                    // Unlike the interval case, this parse has no fallback, so one non-numeric
                    // timetable entry throws out of the constructor and the whole map fails to
                    // load.
                    string[] Time_param = tl.TimeValue.Split(Program.CommaChar);
                    tl.TimeTable = new short[Time_param.Length];
                    for (timetablecounter = 0; timetablecounter < Time_param.Length; timetablecounter++)
                    {
                        tl.TimeTable[timetablecounter] = short.Parse(Time_param[timetablecounter]);
                    }
                }
                // The logo path is relative to Program.MapPath. A missing or unreadable image
                // leaves Logo null instead of failing the load.
                string logopath = node1.Attributes["logo"].Value;
                System.Drawing.Bitmap bmp = null;
                try
                {
                    bmp = new System.Drawing.Bitmap(Program.MapPath + logopath);
                }
                catch
                {
                }
                tl.Logo = bmp;

                // Add throws on a repeated line id. In this format, -1 means the line is not a
                // branch, and any other value is recorded as its parent.
                TransportLines.Add(tl.Id, tl);
                if (tl.IsBranchOf != -1)
                    BranchedLines.Add(tl.Id, tl.IsBranchOf);
            }

            ArcTable = new ArcTableItem[linecount];
            short i = 0;
            // Iterating the node walks its child nodes, one arc each. transport_id is the only
            // optional attribute, and it defaults to 0.
            foreach (XmlNode child in node)
            {
                short from = short.Parse(child.Attributes["from"].Value);
                short to = short.Parse(child.Attributes["to"].Value);
                short distance = short.Parse(child.Attributes["distance"].Value);
                short time = short.Parse(child.Attributes["time"].Value);
                short lineid = short.Parse(child.Attributes["line_id"].Value);
                short offset = short.Parse(child.Attributes["time_offset"].Value);
                short connecting = short.Parse(child.Attributes["time_connecting"].Value);
                short transport_id = 0;
                if (child.Attributes["transport_id"] != null)
                    transport_id = short.Parse(child.Attributes["transport_id"].Value);

                // The hash is string.GetHashCode of the line's name, found by scanning every line
                // for a matching id. An arc whose line_id matches no line gets hash 0.
                int linename_hash = 0;
                // find the line for line name hash
                foreach (TransportLine line in this.TransportLines.Values)
                {
                    if (line.Id == lineid)
                    {
                        linename_hash = line.Name.GetHashCode();
                        break;
                    }
                }

                ArcTableItem item = new ArcTableItem(from, to, lineid, distance, time, connecting, offset, linename_hash, transport_id);
                ArcTable[i++] = item;
            }
        }

        /// <summary>
        /// Turns each station element into a TransportStation and files it in the buckets, parsing
        /// the coordinate attribute with Coordinate(string). StationType is not set here, so these
        /// entries keep the type's default value.
        /// </summary>
        private void loadStations(XmlDocument xmldoc)
        {
            XmlNode node = xmldoc.GetElementsByTagName("stations")[0];
            int stationcount = int.Parse(node.Attributes["count"].Value);
            TransportStation ts = null;
            foreach (XmlNode node1 in node.ChildNodes)
            {
                ts = new TransportStation();
                ts.Id = short.Parse(node1.Attributes["id"].Value);
                ts.Name = node1.Attributes["name"].Value;
                ts.Key = node1.Attributes["key"].Value;
                ts.Zone = node1.Attributes["zone"].Value;
                ts.HandicapFriendly = short.Parse(node1.Attributes["handicap_friendly"].Value);
                ts.StationCoordinate = new Coordinate(node1.Attributes["coordinate"].Value);

                int number_key1 = char.ToLower(ts.Name[0]) - 97 + 1;
                int number_key2 = char.ToLower(ts.Key[0]) - 97 + 1;

                if (number_key1 < 1 || number_key1 > 26)
                    number_key1 = 0;
                if (number_key2 < 1 || number_key2 > 26)
                    number_key2 = 0;

                if (StationArrays[number_key1] == null)
                    StationArrays[number_key1] = new List<TransportStation>();
                StationArrays[number_key1].Add(ts);

                if (number_key1 != number_key2)
                {
                    if (StationArrays[number_key2] == null)
                        StationArrays[number_key2] = new List<TransportStation>();
                    StationArrays[number_key2].Add(ts);
                }
            }
        }

        /// <summary>
        /// Reads the modes by attribute position rather than by name: the first attribute is the
        /// id, the second the name, the third the optional enabled flag. Without a transport_modes
        /// element the dictionary stays empty. The indexer assignment lets a later mode with the
        /// same id replace an earlier one.
        /// </summary>
        private void loadTransportModes(XmlDocument xmldoc)
        {
            XmlNode node = xmldoc.GetElementsByTagName("transport_modes")[0];
            if (node == null) return;

            foreach (XmlNode node1 in node.ChildNodes)
            {
                short id = short.Parse(node1.Attributes[0].Value);
                string transport_mode_name = node1.Attributes[1].Value;
                short enabled = 1;
                // A missing or non-numeric third attribute is caught, and the mode keeps the
                // enabled value 1.
                try
                {
                    enabled = short.Parse(node1.Attributes[2].Value);
                }
                catch
                {
                }

                TransportMode mode = new TransportMode();
                mode.Id = id;
                mode.Name = transport_mode_name;
                mode.Active = enabled;
                TransportModes[mode.Id] = mode;
            }
        }

        /// <summary>
        /// Each tourist site becomes a StationType 2 entry in the buckets, with its station's id,
        /// coordinate and accessibility but its own name and key. Its id must match a station
        /// already loaded. Because the entry is type 2, FindStationById can return it instead of
        /// the station itself when the entry sits in a lower bucket.
        /// </summary>
        private void loadTouristSites(XmlDocument xmldoc)
        {
            XmlNode node = xmldoc.GetElementsByTagName("tourist_sites")[0];
            if (node == null) return;

            foreach (XmlNode node1 in node)
            {
                TouristSite ts = new TouristSite();
                ts.StationId = short.Parse(node1.Attributes["id"].Value);
                ts.SiteName = node1.Attributes["name"].Value;
                ts.SiteKey = node1.Attributes["key"].Value;

                TransportStation originalStation = FindStationById(ts.StationId);

                TransportStation s = new TransportStation();
                s.StationCoordinate = originalStation.StationCoordinate;
                s.HandicapFriendly = originalStation.HandicapFriendly;
                s.Id = originalStation.Id;

                s.Key = ts.SiteKey;
                s.Name = ts.SiteName;
                s.StationType = 2;

                int i1 = char.ToLower(s.Name[0]) - 97 + 1;
                int i2 = char.ToLower(s.Key[0]) - 97 + 1;

                if (i1 < 1 || i1 > 26)
                    i1 = 0;

                if (i2 < 1 || i2 > 26)
                    i2 = 0;

                if (StationArrays[i1] == null)
                    StationArrays[i1] = new List<TransportStation>();
                StationArrays[i1].Add(s);

                if (i1 != i2)
                {
                    if (StationArrays[i2] == null)
                        StationArrays[i2] = new List<TransportStation>();
                    StationArrays[i2].Add(s);
                }
            }
        }

        /// <summary>
        /// format_version is compared as an exact string, so "1.00" or "1" is rejected as well. The
        /// root's coordinate attribute is parsed by Coordinate(string).
        /// </summary>
        private void loadStandardInfo(XmlDocument xmldoc)
        {
            XmlElement element = xmldoc.DocumentElement;
            string format_version = element.GetAttribute("format_version");
            if (format_version != "1.0")
            {
                // This is the last version. If not compatible throw an exception
                throw new MapVersionNotMatchException();
            }
            MapFormatVersion = format_version;
            MapGuid = element.GetAttribute("guid");
            MapLanguageCode = element.GetAttribute("language_code");
            MapCountryCode = element.GetAttribute("country_code");
            MapName = element.GetAttribute("map_name");
            MapVersion = element.GetAttribute("map_version");
            MapBuilddate = element.GetAttribute("map_builddate");
            MapLogoImage = element.GetAttribute("logo");
            MapProvider = element.GetAttribute("data_provider");
            MapInformation = element.GetAttribute("description");
            MapCityCoordinate = new Coordinate(element.GetAttribute("coordinate"));
        }

        // ***************************************************************
        // Helper functions
        // ***************************************************************

        public TransportStation FindStationById(int stationId)
        {
            // Scans all buckets in index order and returns the first entry with this id and type 0
            // or 2. Aliases (type 1) are skipped, and null means no match. A station filed in two
            // buckets is found in the lower one first.
            foreach (List<TransportStation> stationlist in StationArrays)
            {
                if (stationlist != null)
                {
                    foreach (TransportStation ss in stationlist)
                    {
                        if (ss.Id == stationId && (ss.StationType == 0 || ss.StationType == 2))
                            return ss;
                    }
                }
            }
            return null;
        }

        public TransportLine FindLineById(short lineID)
        {
            // Returns null for an unknown id instead of throwing; FindTransportById works the same
            // way for modes.
            if (this.TransportLines.ContainsKey(lineID))
                return this.TransportLines[lineID];
            return null;
        }

        public TransportMode FindTransportById(short transportmode)
        {
            if (this.TransportModes.ContainsKey(transportmode))
                return this.TransportModes[transportmode];
            return null;
        }

        /// <summary>
        /// Disposes every line logo, then empties the line and alias collections. Stations, arcs
        /// and modes are left as they are.
        /// </summary>
        public void Dispose()
        {
            // remove all bitmaps in memories
            foreach (TransportLine tl in this.TransportLines.Values)
            {
                if (tl.Logo != null)
                    tl.Logo.Dispose();
            }

            this.TransportLines.Clear();
            this.city_alias.Clear();
        }

        /// <summary>
        /// Load from text format map.
        /// </summary>
        /// <param name="mapfile">The path of text file</param>
        public void loadMapFromTextFile(string mapfile)
        {
            // Reads the text map strictly line by line, so the sections must come in this order:
            // one skipped first line, eleven header lines, a counts line, then stations, lines,
            // arcs, a hash count with its pairs, tourist sites, modes, modifiers and logo entries.
            StreamReader sr = new StreamReader(mapfile);
            sr.ReadLine();
            this.MapFormatVersion = sr.ReadLine();
            this.MapGuid = sr.ReadLine();
            this.MapLanguageCode = sr.ReadLine();
            this.MapCountryCode = sr.ReadLine();
            this.MapName = sr.ReadLine();
            this.MapVersion = sr.ReadLine();
            this.MapBuilddate = sr.ReadLine();
            this.MapLogoImage = sr.ReadLine();
            this.MapProvider = sr.ReadLine();
            // The description stores its line breaks as "||", and these are turned back into CRLF
            // here.
            this.MapInformation = sr.ReadLine().Replace("||", "\r\n");
            this.MapCityCoordinate = new Coordinate(sr.ReadLine());

            // The counts line holds, in this order, the numbers of stations, lines, arcs, modes,
            // tourist sites, modifiers and logo images. The sections themselves read tourist sites
            // before modes.
            string[] parameters = sr.ReadLine().Split(Program.DivChar);
            int sc = int.Parse(parameters[0]);
            int tlc = int.Parse(parameters[1]);
            int alc = int.Parse(parameters[2]);
            int tmc = int.Parse(parameters[3]);
            int tt = int.Parse(parameters[4]);
            int md = int.Parse(parameters[5]);
            int ic = int.Parse(parameters[6]);

            for (int i = 0; i < sc; i++)
            {
                TransportStation s = new TransportStation();
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                s.Id = short.Parse(data[0]);
                s.Name = data[1];
                s.Key = data[2];
                s.Zone = data[3];
                s.HandicapFriendly = short.Parse(data[4]);
                s.StationType = short.Parse(data[5]);
                // Fields 6 and 7 are joined again with the separator so that Coordinate(string)
                // can split them into x and y.
                s.StationCoordinate = new Coordinate(data[6] + Program.DivChar + data[7]);

                int number_key1 = char.ToLower(s.Name[0]) - 97 + 1;
                int number_key2 = char.ToLower(s.Key[0]) - 97 + 1;

                if (number_key1 < 1 || number_key1 > 26)
                    number_key1 = 0;
                if (number_key2 < 1 || number_key2 > 26)
                    number_key2 = 0;

                if (StationArrays[number_key1] == null)
                    StationArrays[number_key1] = new List<TransportStation>();
                StationArrays[number_key1].Add(s);

                if (number_key1 != number_key2)
                {
                    // There is no null check here because this relies on the constructor having
                    // created all 27 buckets.
                    StationArrays[number_key2].Add(s);
                }
            }

            for (int i = 0; i < tlc; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                TransportLine tl = new TransportLine();
                tl.Id = short.Parse(data[0]);
                tl.Name = data[1];

                // Unlike the XML loader, the name hash is stored in field 2 and later matched
                // against the logo entries. Field 12 is not read, and field 13 is the
                // comma-separated list of station ids.
                tl.NameHash = int.Parse(data[2]);
                tl.Direction = data[3];
                tl.TransportMode = short.Parse(data[4]);
                tl.IsBranchOf = short.Parse(data[5]);
                tl.TimeMode = short.Parse(data[6]);
                tl.Peek1Start = short.Parse(data[7]);
                tl.Peek1End = short.Parse(data[8]);
                tl.Peek2Start = short.Parse(data[9]);
                tl.Peek2End = short.Parse(data[10]);
                tl.TimeValue = data[11];
                string[] StationList = data[13].Split(Program.CommaChar);
                tl.StationList = new short[StationList.Length];
                for (int ind = 0; ind < StationList.Length; ind++)
                {
                    tl.StationList[ind] = short.Parse(StationList[ind]);
                }
                // In this format the interval fields run first, last, normal, rush, so
                // "300,1380,5,3" gives normal 5 and rush 3. A parse or index failure falls back to
                // a whole-day schedule.
                if (tl.TimeMode == 1)
                {
                    try
                    {
                        string[] Time_param = tl.TimeValue.Split(Program.CommaChar);
                        tl.FirstDeparture = short.Parse(Time_param[0]);
                        tl.LastDeparture = short.Parse(Time_param[1]);
                        tl.IntervalNormal = short.Parse(Time_param[2]);
                        tl.IntervalRush = short.Parse(Time_param[3]);
                    }
                    catch
                    {
                        tl.FirstDeparture = 0;
                        tl.LastDeparture = 1440;
                        tl.IntervalNormal = 6;
                        tl.IntervalRush = 4;
                    }
                }
                else
                {
                    string[] Time_param = tl.TimeValue.Split(Program.CommaChar);
                    tl.TimeTable = new short[Time_param.Length];
                    for (int ind = 0; ind < Time_param.Length; ind++)
                    {
                        tl.TimeTable[ind] = short.Parse(Time_param[ind]);
                    }
                }
                TransportLines.Add(tl.Id, tl);
                // Here only a positive IsBranchOf marks a branch, so 0 and -1 both mean none.
                if (tl.IsBranchOf > 0)
                    BranchedLines.Add(tl.Id, tl.IsBranchOf);
            }

            // load arcs
            this.ArcTable = new ArcTableItem[alc];
            for (int i = 0; i < alc; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                ArcTableItem item = new ArcTableItem();
                item.FromStation = short.Parse(data[0]);
                item.ToStation = short.Parse(data[1]);
                item.LineID = short.Parse(data[2]);
                item.LineNameHash = int.Parse(data[3]);
                item.Distance = short.Parse(data[4]);
                item.Time = short.Parse(data[5]);
                item.TimeForConnecting = short.Parse(data[6]);
                item.TimeOffset = short.Parse(data[7]);
                item.TransportID = short.Parse(data[8]);
                ArcTable[i] = item;
            }

            // load arc hash
            int hc = int.Parse(sr.ReadLine());
            // The arc hash section starts with its own count line, which is not part of the counts
            // line, followed by that many key and value pairs. A repeated key makes Add throw.
            for (int i = 0; i < hc; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                short key = short.Parse(data[0]);
                short value = short.Parse(data[1]);
                ArcTableHash.Add(key, value);
            }

            // load tourist
            TouristSites = new TouristSite[tt];
            // Here tourist sites fill the TouristSites array with key, name, station id, free
            // flag, URL and description. Unlike the XML path, they add no entries to the station
            // buckets.
            for (int i = 0; i < tt; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                TouristSite ts = new TouristSite();
                ts.SiteKey = data[0];
                ts.SiteName = data[1];
                ts.StationId = short.Parse(data[2]);
                ts.IsFree = short.Parse(data[3]);
                ts.SiteUrl = data[4];
                ts.SiteDescription = data[5];
                TouristSites[i] = ts;
            }

            // load modes
            for (int i = 0; i < tmc; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                TransportMode tm = new TransportMode();
                tm.Id = short.Parse(data[0]);
                tm.Name = data[1];
                tm.Active = short.Parse(data[2]);
                // Add throws on a repeated mode id, whereas the XML loader's indexer overwrites
                // the earlier mode.
                TransportModes.Add(tm.Id, tm);
            }

            // load modifiers
            for (int i = 0; i < md; i++)
            {
                string line = sr.ReadLine();
                // Modifier lines are split on '/' rather than the divider into condition, line id,
                // modifier type and comma-separated parameters.
                string[] data = line.Split('/');
                string condition = data[0];
                // if the condition of a modifier is false, its content is not read
                // and the modifier is not loaded into memory.
                if (MapCreator.Classes.Evaluator.Evaluer(condition))
                {
                    // if true
                    // restore content data
                    short lineid = short.Parse(data[1]);
                    // The line id must already be in TransportLines; otherwise the indexer throws
                    // KeyNotFoundException. Modifiers are read after the lines, so an accepted
                    // modifier overrides the schedule read from that line's own record.
                    TransportLine tl = this.TransportLines[lineid];
                    short modtype = short.Parse(data[2]);
                    string[] parameters_mod = data[3].Split(Program.CommaChar);
                    // Type 1 parameters give first departure, last departure, normal interval and
                    // rush interval, then the four peak bounds. Any other type is a full
                    // replacement timetable.
                    if (modtype == 1)
                    {
                        // normal mod - calc interval type
                        tl.FirstDeparture = short.Parse(parameters_mod[0]);
                        tl.LastDeparture = short.Parse(parameters_mod[1]);
                        tl.IntervalNormal = short.Parse(parameters_mod[2]);
                        tl.IntervalRush = short.Parse(parameters_mod[3]);
                        tl.Peek1Start = short.Parse(parameters_mod[4]);
                        tl.Peek1End = short.Parse(parameters_mod[5]);
                        tl.Peek2Start = short.Parse(parameters_mod[6]);
                        tl.Peek2End = short.Parse(parameters_mod[7]);
                    }
                    else
                    {
                        short[] timetable = new short[parameters_mod.Length];
                        for (int ind = 0; ind < parameters_mod.Length; ind++)
                            timetable[ind] = short.Parse(parameters_mod[ind]);
                        tl.TimeTable = timetable;
                    }
                }
            }
            // Each logo entry maps a name hash to an image path under Program.MapPath. An image
            // that fails to load is stored as null, and a repeated hash makes Add throw.
            System.Collections.Generic.Dictionary<int, System.Drawing.Bitmap> logos = new System.Collections.Generic.Dictionary<int, System.Drawing.Bitmap>();
            for (int i = 0; i < ic; i++)
            {
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                int hash = int.Parse(data[0]);
                string path = data[1];
                System.Drawing.Bitmap bmp = null;
                try
                {
                    bmp = new System.Drawing.Bitmap(Program.MapPath + path);
                }
                catch
                {
                }
                logos.Add(hash, bmp);
            }
            // Each line whose NameHash matches an entry gets that bitmap, so lines sharing a hash
            // share one Bitmap object. Lines with no match keep whatever Logo they had.
            foreach (TransportLine tl in this.TransportLines.Values)
            {
                if (logos.ContainsKey(tl.NameHash))
                {
                    tl.Logo = logos[tl.NameHash];
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Reads the same header and counts line as the full text loader, then only the stations,
        /// and stops without reading the rest of the file.
        /// </summary>
        public void loadMapFromTextFile_StationsOnly(string mapfile)
        {
            StreamReader sr = new StreamReader(mapfile);
            sr.ReadLine();
            this.MapFormatVersion = sr.ReadLine();
            this.MapGuid = sr.ReadLine();
            this.MapLanguageCode = sr.ReadLine();
            this.MapCountryCode = sr.ReadLine();
            this.MapName = sr.ReadLine();
            this.MapVersion = sr.ReadLine();
            this.MapBuilddate = sr.ReadLine();
            this.MapLogoImage = sr.ReadLine();
            this.MapProvider = sr.ReadLine();
            this.MapInformation = sr.ReadLine().Replace("||", "\r\n");
            this.MapCityCoordinate = new Coordinate(sr.ReadLine());

            string[] parameters = sr.ReadLine().Split(Program.DivChar);
            int sc = int.Parse(parameters[0]);
            int.Parse(parameters[1]);
            int.Parse(parameters[2]);
            int.Parse(parameters[3]);
            int.Parse(parameters[4]);

            for (int i = 0; i < sc; i++)
            {
                TransportStation s = new TransportStation();
                string line = sr.ReadLine();
                string[] data = line.Split(Program.DivChar);
                s.Id = short.Parse(data[0]);
                s.Name = data[1];
                s.Key = data[2];
                s.Zone = data[3];
                s.HandicapFriendly = short.Parse(data[4]);
                // The same layout as the full loader: StationType in field 5, the coordinates in
                // fields 6 and 7.
                s.StationType = short.Parse(data[5]);
                s.StationCoordinate = new Coordinate(data[6] + Program.DivString + data[7]);

                int number_key1 = char.ToLower(s.Name[0]) - 97 + 1;
                int number_key2 = char.ToLower(s.Key[0]) - 97 + 1;

                if (number_key1 < 1 || number_key1 > 26)
                    number_key1 = 0;
                if (number_key2 < 1 || number_key2 > 26)
                    number_key2 = 0;

                // These null checks are needed here because the stations-only constructor leaves
                // the 27 buckets null until a station needs one.
                if (StationArrays[number_key1] == null)
                    StationArrays[number_key1] = new List<TransportStation>();
                StationArrays[number_key1].Add(s);

                if (number_key1 != number_key2)
                {
                    if (StationArrays[number_key2] == null)
                        StationArrays[number_key2] = new List<TransportStation>();
                    StationArrays[number_key2].Add(s);
                }
            }
            sr.Close();
        }
    }

    /// <summary>
    /// Orders stations by name with an ordinal, case-insensitive comparison, so accented letters
    /// sort by code value rather than by culture rules.
    /// </summary>
    class sComparer : IComparer<TransportStation>
    {
        public int Compare(TransportStation x, TransportStation y)
        {
            return string.Compare(x.Name, y.Name, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
