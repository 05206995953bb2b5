/*
 * Holds one entry of the route search as public fields: a directed arc record with its target
 * station, predecessor, weight, travel time and a hash of the line name.
 */
namespace branenor.CityAdvisor
{
	public class SelectionData
	{
        /// <summary>
        /// 带权重有向图的一条边，保存方式： 节点名，起始点，终止点，权值
        /// 检索器初始化对象之一，保存线路数据
        /// </summary>
        /// 

        public short ArcIndex;      //该线路的序号映射 比如，APPROACH_LINE 为线路列表的第4个，则*10即为序号（4000 + Station）
        public short ToStation;     //站点到站点的方向
        public short Predecessor;
        public short Value;         //权值 时间为索引
        public short Time;
        public int LineNameHash;    //线路HashCODE


		public SelectionData(short _arcindex, short _tostationid, short _predecessor, short _value, short _time, int _lineHash)
		{
            ArcIndex = _arcindex;
            ToStation = _tostationid;
            Predecessor = _predecessor;
            Value = _value;
            Time = _time;

            LineNameHash = _lineHash;

		}
        /// <summary>
        /// Marks every short field -1 as not set; LineNameHash keeps its default 0.
        /// </summary>
        public SelectionData()
        {
            ArcIndex = -1;
            ToStation = -1;
            Predecessor = -1;
            Value = -1;
            Time = -1;
        }
	}
}
