/*
 * Plain data holder for one transport station: a numeric id, two Int16 codes, name, key, zone and
 * coordinate, all public and settable.
 */
using System;

namespace branenor.CityAdvisor
{
    public class TransportStation
    {

        public Int16 Id;

        public Int16 HandicapFriendly;

        public Int16 StationType;

        public string Name;

        public string Key;

        public string Zone;

        public Coordinate StationCoordinate;
    }
}
