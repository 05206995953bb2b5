/*
 * Exception type that adds no message, data or members to Exception.
 */
using System;

namespace branenor.CityAdvisor
{
    public class MapVersionNotMatchException : Exception
    {
        public MapVersionNotMatchException()
            : base()
        {
        }


    }
    
}
