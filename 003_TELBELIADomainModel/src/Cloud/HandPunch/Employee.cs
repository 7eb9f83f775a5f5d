/*
 * Declares an employee record and a BaseMap subclass that ties its seven properties to the
 * handpunch.employee table.
 */
using DBMapper;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.HandPunch
{
    public class Employee
    {
        public int EmployeeId { get; set; }
        public string SSN { get; set; }
        public string Code { get; set; }
        public string Template { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public int Location { get; set; }
        public class EmployeeMap : BaseMap<Employee>
        {
            public EmployeeMap()
            {
                Table("handpunch.employee");

                // EmployeeId gets its own Map call so that the chained Identity marks it alone,
                // apart from the six fields mapped below.
                Map(x => new { x.EmployeeId }).Identity();
                Map(x => new { x.SSN, x.Code, x.Firstname, x.Lastname, x.Template, x.Location });
                
            }
        }
    }
}
