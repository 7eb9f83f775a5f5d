/*
 * An employee's enrollment in a department from Date to DateTo, with a Title and a DateRecord,
 * stored in personal.dep_enroll.
 */
using System;
using DBMapper;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Personal
{
    
    public class CommonEmployeeEnroll
    {
        
       
        public int CommonEmployeeEnrollId { get; set; }

        public DateTime? Date { get; set; }

        /// <summary>
        /// Nullable, so a record can have no end date.
        /// </summary>
        public DateTime? DateTo { get; set; }

        public int EmployeeId { get; set; }

        public int DepartmentId { get; set; }

        public DateTime? DateRecord { get; set; }

        public string Title { get; set; }


        public class CommonEmployeeEnrollMap : BaseMap<CommonEmployeeEnroll>
        {
            public CommonEmployeeEnrollMap()
            {
                Table("personal.dep_enroll");
                Map(x => x.CommonEmployeeEnrollId).Column("id").Identity();
                // These four keep their property names as columns, while the two ids below map to
                // employee and department.
                Map(x => x.Date, x => x.DateTo, x => x.DateRecord, x => x.Title);
                Map(x => x.EmployeeId).Column("employee");
                Map(x => x.DepartmentId).Column("department");
            }
        }

    }
}
