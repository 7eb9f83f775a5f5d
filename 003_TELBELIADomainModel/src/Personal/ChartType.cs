/*
 * Defines a kind of chart item: its Title, whether it carries text, how expiry is handled, whether
 * it is optional and which Permissions apply, plus IsChecked and GroupList values that are not in
 * the map. ChartItem reads ExpireDate, ExpirePeriod and Optional from it to work out expiry and
 * required status. Most members carry DataMember; GroupList and IsInactive do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.Personal
{
    [DataContract]
    public  class ChartType
    {

        public List<int> GroupList { get; set; }

        public bool IsInGroup(int groupId)
        {
            // A null GroupList counts as membership in no group.
            return GroupList != null && GroupList.Contains(groupId);
        }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public int ChartTypeId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public bool TextValue { get; set; }
        [DataMember]
        public bool ExpireDate { get; set; }
        [DataMember]
        public int ExpirePeriod { get;set; }

        [DataMember]
        public string ExpirePeriodInfo
        {
            // Zero gives an empty string and any other value a months label, so 6 gives "6
            // months".
            get { return ExpirePeriod == 0 ? "" : String.Format("{0} months",ExpirePeriod); }
        }
        [DataMember]
        public bool Optional { get; set; }
        [DataMember]
        public bool Reminder { get; set; }
        [DataMember]
        public int Sort { get; set; }

        [DataMember]
        public string Permissions { get; set; }

        [DataMember]
        public string [] AllPermissions { get { return (Permissions ?? "").Split(new []{',', ';', ' '}); }}
        [DataMember]
        public bool IsActive { get;set; }
        [IgnoreDataMember]
        public bool IsInactive { get { return !IsActive; }}

        public class ChartTypeMap : BaseMap<ChartType>
        {
            public ChartTypeMap()
            {
                Table("personal.chart_types");
                Map(x => x.ChartTypeId).Column("id").Identity();
                // These six keep their property names as columns; the three below get snake_case
                // column names.
                Map(x => x.Sort, x => x.Optional, x => x.Permissions, x => x.IsActive, x => x.Reminder, x => x.Title);

                Map(x => x.TextValue).Column("text_value");
                Map(x => x.ExpireDate).Column("expire_date");
                Map(x => x.ExpirePeriod).Column("expire_period");

            }
        }
    }
}
