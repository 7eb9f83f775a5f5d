/*
 * One hand-punch sign record: an employee, a timestamp and a LocationType. Its map names the
 * personal.handpunch_signs table and gives every property an explicit column name.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.HandPunch
{
    public class Sign
    {
        public int SignId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime TM { get; set; }
        public LocationType Location { get; set; }

        public class SignMap : BaseMap<Sign>
        {
            public SignMap()
            {
                Table("personal.handpunch_signs");
                // The column names differ from the property names. SignId maps to id, EmployeeId
                // to employee, TM to daterec and Location to location.
                Map(x => x.SignId).Column("id").Identity();
                Map(x => x.EmployeeId).Column("employee");
                Map(x => x.TM).Column("daterec");
                Map(x => x.Location).Column("location");
            }
        }  
    }
}
