/*
 * Plain data for one tourist site, linked to a transport station through StationId.
 */
namespace branenor.CityAdvisor
{
    public class TouristSite
    {

        public short StationId;
        public short IsFree;
        public string SiteName;
        public string SiteKey;
        public string SiteUrl;
        public string SiteDescription;
    }
}
