using System;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// One leg of a found route: a ride on one line, or a walk, from a start to an end station.
    /// A default value, all zero, marks the end of the used part of the search's array.
    /// </summary>
    public struct Connecting
    {
        public Int16 LineID;
        public Int16 StartStationID;
        public Int16 EndStationID;
        /// <summary>
        /// Minutes spent on the leg.
        /// </summary>
        public Int16 Time;
        /// <summary>
        /// Departure of the leg, in minutes since midnight.
        /// </summary>
        public Int16 StartTime;
    }
}
