using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace branenor.CityAdvisor.net.cityadvisor.ws
{
    /// <summary>
    /// Client of the map service, as a web reference generates it. Its address is the
    /// CityAdvisorServices setting of the program's config file.
    /// </summary>
    [WebServiceBinding(Name = "CityAdvisorServicesSoap", Namespace = "http://tempuri.org/")]
    public class CityAdvisorServices : SoapHttpClientProtocol
    {
        public CityAdvisorServices()
        {
            this.Url = ConfigurationManager.AppSettings["CityAdvisorServices"];
        }

        /// <summary>
        /// The maps the service offers, described in the given language.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetMapList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MapInfo[] GetMapList(string lang)
        {
            object[] results = this.Invoke("GetMapList", new object[] { lang });
            return (MapInfo[])results[0];
        }

        /// <summary>
        /// The download address of a map's zip, followed by '|' and further values.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetMapLink_ByGUID", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetMapLink_ByGUID(string guid)
        {
            object[] results = this.Invoke("GetMapLink_ByGUID", new object[] { guid });
            return (string)results[0];
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class MapInfo
    {
        public string ProductId;
        public string Name;
        public string Guid;
    }
}
