using System;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// One arc of a found route: its index in the city's arc table and the arrival time at its
    /// end, in minutes since midnight.
    /// </summary>
    public class Stops
    {
        public Int16 ArcIndex;
        public Int16 Time;
    }
}
