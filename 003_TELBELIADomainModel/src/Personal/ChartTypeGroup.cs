/*
 * A named group of chart types, optionally bound to a DepartmentId, stored in
 * personal.chart_type_group. DepartmentId has no DataMember attribute, so data contract
 * serialization leaves it out.
 */
using System.Runtime.Serialization;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.Personal
{
    [DataContract]
    public class ChartTypeGroup
    {
        [DataMember]
        public int ChartTypeGroupId { get; set; }
        [DataMember]
        public string Name { get; set; }
        public int? DepartmentId { get; set; }

        public class ChartTypeGroupMap : BaseMap<ChartTypeGroup>
        {
            public ChartTypeGroupMap()
            {
                                                                                        
                Table("personal.chart_type_group");
                Map(x => x.ChartTypeGroupId).Identity();
                Map(x => x.Name,x => x.DepartmentId);
                
                
            }
        }
    }
    
}
