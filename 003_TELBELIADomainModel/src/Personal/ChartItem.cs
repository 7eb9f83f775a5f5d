/*
 * One chart entry for an employee: a Value of a given TypeId with an optional Date, a stored
 * Expired date and a Required status. Expires, IsRealOptional and RequiredText work out their
 * results from both the item's own fields and the ChartType in Type, so Type must be assigned
 * before any of them is read, since it is not among the mapped columns. Those three members carry
 * IgnoreDataMember and are not mapped either.
 */
using System;
using System.Linq.Expressions;
using DBMapper;
using System.Runtime.Serialization;

namespace TELBELIA.DomainModel.Personal
{

    public class ChartItem
    {
        public ChartItem()
        {
        }

        public int ChartItemId { get; set; }

        public DateTime? Date { get; set; }
        public UInt32 EmployeeId { get; set; }

        public int UserId { get; set; }
        public DateTime DateRecord { get; set; }
       
        public string Value { get; set; }
        public DateTime? Expired { get; set; }
        public int TypeId { get; set; }
        public ChartItemRequiredStatus Required { get; set; }

        public ChartType Type {get; set;}


        [IgnoreDataMember]
        public DateTime? Expires
        {
            get
            {
                DateTime? _ret = null;                
                // With ExpireDate off, no expiry is reported even if Expired holds a value.
                if (Type.ExpireDate)
                {
                    // A positive ExpirePeriod derives expiry from Date with its time dropped;
                    // AddMonths clamps the day, so the 31st plus 1 month lands on the 30th of a
                    // 30-day month, and a null Date gives null.
                    if (Type.ExpirePeriod > 0)
                    {
                        if (Date.HasValue)
                        {
                            _ret = Date.Value.Date.AddMonths(Type.ExpirePeriod);
                        }
                    }
                    else
                    {
                        // A zero or negative period falls back to the stored Expired value.
                        _ret = Expired;
                    }
                }
                return _ret;
            }
            set
            {
                //Expires - is an additional parameter, can be used for editing
                if (Type.ExpirePeriod == 0)
                {
                    // Only a zero period stores the value; with any other period the assignment is
                    // dropped, so a later read need not return what was written.
                    this.Expired = value;
                }
            }
        }
        [IgnoreDataMember]
        public Boolean IsRealOptional
        {
            get
            {
                // A Default status defers to Type.Optional, Optional forces true, and any other
                // Required value gives false.
                return (Required == ChartItemRequiredStatus.Default && Type.Optional) || (Required == ChartItemRequiredStatus.Optional);
            }
        }
        [IgnoreDataMember]
        public string RequiredText
        {
            get
            {
                string txt = IsRealOptional ? "Optional" : "Required";
                // Appends " (default)" when the status comes from the type, giving for example
                // "Optional (default)".
                if (Required == ChartItemRequiredStatus.Default)
                {
                    txt += " (default)";
                }
                return txt;
            }
        }

        

        public class ChartItemMap : BaseMap<ChartItem>
        {
            public ChartItemMap()
            {
                Table("personal.chart_items");
                // Id mapping
                Map(x => x.ChartItemId).Column("id").Identity();


                // Each column is listed here and MapAll is not called; EmployeeId, UserId and
                // TypeId go to the columns employee, userrecord and type.
                Map(x => x.EmployeeId).Column("employee");
                Map(x => x.UserId).Column("userrecord");
                Map(x => x.DateRecord);
                Map(x => x.Value);
                Map(x => x.Expired);
                Map(x => x.TypeId).Column("type");
                Map(x => x.Required);
                Map(x => x.Date);
            
            }
        }

    }
}
