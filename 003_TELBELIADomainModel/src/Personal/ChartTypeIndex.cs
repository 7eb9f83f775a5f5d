/*
 * Each row pairs one ChartTypeGroupId with one ChartTypeId in personal.chart_type_index, with
 * ChartTypeIndexId passed to Identity().
 */
using DBMapper;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Personal
{
    public class ChartTypeIndex
    {
        public int ChartTypeIndexId { get; set; }
        public int ChartTypeGroupId { get; set; }
        public int ChartTypeId { get; set; }

  public class ChartTypeIndexMap : BaseMap<ChartTypeIndex>
  {
   	  public ChartTypeIndexMap()
        {
         Table("personal.chart_type_index");
        Map(x => x.ChartTypeIndexId).Identity();
         Map(x => x.ChartTypeId,x => x.ChartTypeGroupId);
       }
  }
    }
}
