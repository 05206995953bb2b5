/*
 * Plain record for one station's search entry: its id, its display name and the key string that
 * searches match against.
 */
using System.Xml.XPath;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// 车站检索数据类，必须将检索数据序列化到这个类，才就那改车站数据，主要格式和规则：
    /// 例子 
    /// --<StationAlias>
    ///  |<station_id>0</station_id>
    ///  |<name>上海南站</name>
    ///  |<key>zongfengsangongzheluokghehguoanzuoniugoujiuecka</key>
    ///  |</StationAlias>
    ///
    ///
    /// 关键字是检索的边界，加multilineedit编辑，检索按照关键字进行，但是返回对象为车站，车站ID等
    /// </summary>
    public class StationAlias
    {
        public short station_id;
        public string name;
        public string key;

        public StationAlias()
        {
        }	
    }
}
