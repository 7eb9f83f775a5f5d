/*
 * Holds one row of employee counts per filter type. Each item stores a list of ids and a type, and
 * the row's string properties show that type's count, or an empty string when it is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Employees.DataModel
{
    public class EmployeeFilterRow
    {
        public string Name { get; set; }
        public int DepartmentId { get; set; }

        public List<EmployeeFilterItem> Items { get; set; }

        string getForType(EmployeeFilterType type)
        {
            // A missing type or a zero count gives an empty string; three Applicant ids give "3".
            // Items must not be null.
            int res = Items.FirstOrDefault(x => x.Type == type)?.Count ?? 0;
            return res == 0 ? "" : res.ToString();
        }

        public string App { get { return getForType(EmployeeFilterType.Applicant); } }
        public string Dis { get { return getForType(EmployeeFilterType.Discharged); } }
        public string Emp { get { return getForType(EmployeeFilterType.Enrolled); } }
        public string Active { get { return getForType(EmployeeFilterType.Active); } }
    }

    public class EmployeeFilterItem
    {
        public EmployeeFilterType Type { get; set; }
        /// <summary>
        /// Reads Ids.Count, so Ids must be set before Count is read.
        /// </summary>
        public int Count { get { return Ids.Count; } }
        public List<int> Ids { get; set; }
        public bool All { get; set; }
    }
}
