/*
 * Holds one transport line: mode, branch link, first and last departure, normal and rush intervals
 * with two peak windows, time values, station list, name hash, name, direction and logo.
 */
using System.Drawing;

namespace branenor.CityAdvisor
{
    public class TransportLine
    {
        public short Id;
        public short TransportMode;
        public short IsBranchOf;
        public short FirstDeparture;
        public short LastDeparture;
        public short IntervalNormal;
        public short IntervalRush;
        public short Peek1Start;
        public short Peek1End;
        public short Peek2Start;
        public short Peek2End;
        public short TimeMode;
        public short[] TimeTable;
        public short[] StationList;
        public int NameHash;
        public string TimeValue;
        public string Name;
        public string Direction;
        public System.Drawing.Bitmap Logo;
    }
}
