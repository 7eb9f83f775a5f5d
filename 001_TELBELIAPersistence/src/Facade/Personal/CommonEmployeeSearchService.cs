/*
 * Loads employee enrollments, applications and several lists of employee ids into static fields,
 * then builds, for each department, lists of employee ids for each filter type. LoadAll must run
 * first, because CollectStatistic reads Enrolls and Applications, which stay null until then.
 * Recent activity means rows dated after the day 14 days before today.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using Employees.DataModel;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class CommonEmployeeSearchService
    {
        /// <summary>
        /// Ids in personal.employees whose SSN matches a pss employee with a visit in any of the
        /// three visit tables after the cutoff.
        /// </summary>
        private static List<uint> pssWorkers = new List<uint>();
        /// <summary>
        /// Employee ids that have a time record after the cutoff.
        /// </summary>
        private static List<uint> allWorkers = new List<uint>();

        private static List<uint> allEmployees = new List<uint>();

        public static List<CommonEmployeeEnroll> Enrolls { get; set; }
        public static List<CommonEmployeeApplication> Applications { get; set; }

        public static void LoadAll(IDbConnection conn)
        {

            Enrolls = CommonEmployeeEnrollFacade.Instance.List(conn);
            Applications = CommonEmployeeApplicationFacade.Instance.List(conn);



            string sql = "select pe.id from pss.employees e inner JOIN( ";
            sql += "select employee from pss.pss_visits where date > '{0}' UNION select employee from pss.rn_visits where date > '{0}' UNION select employee from pss.emp_visits where date > '{0}') w on w.employee=e.id";
            sql += " inner join personal.employees pe on pe.ssn=e.ssn ";
            // The comparison date > cutoff excludes the cutoff day itself. For example, if today
            // is the 15th, rows from the 2nd onward count.
            SQLCommand w = new SQLCommand(string.Format(sql, DateTime.Today.AddDays(-14).ToString("yyyy-MM-dd")));
            pssWorkers = Loader.LoadColumn<uint>(w.CreateCommand(), "id");
            sql = "select distinct employee from personal.timerecords where date > '{0}' ";
            w = new SQLCommand(string.Format(sql, DateTime.Today.AddDays(-14).ToString("yyyy-MM-dd")));
            allWorkers = Loader.LoadColumn<uint>(w.CreateCommand(), "employee");
            w = new SQLCommand("select id from personal.employees");
            allEmployees = Loader.LoadColumn<uint>(w.CreateCommand(), "id");

        }

        public static List<uint> AllEmployeeIds
        {
            get
            {
                return allEmployees;
            }
        }

        
        public static Dictionary<int, Dictionary<EmployeeFilterType, List<int>>> CollectStatistic()
        {
            DateTime today = DateTime.Today;

            Dictionary<int, Dictionary<EmployeeFilterType, List<int>>> dep_emp = new Dictionary<int, Dictionary<EmployeeFilterType, List<int>>>();

            // Departments are taken from both enrollments and applications. A department that has
            // only applications gets an Applicant list, and its other lists stay empty.
            List<int> all_dep = Enrolls.Select(x => x.DepartmentId).Union(Applications.Select(x => x.DepartmentId)).Distinct().ToList();
            foreach (int dep in all_dep)
            {
                dep_emp[dep] = new Dictionary<EmployeeFilterType, List<int>>();
                // Every filter type gets an empty list first, so reading any type for a department
                // never misses.
                foreach (EmployeeFilterType type in Enum.GetValues(typeof(EmployeeFilterType)))
                    dep_emp[dep][type] = new List<int>();

                // зарегистрированные с подачей заявления
                List<int> arr = Applications.Where(x => x.DepartmentId == dep).Select(d => d.EmployeeId).Distinct().ToList();
                dep_emp[dep][EmployeeFilterType.Applicant] = arr;

                Dictionary<int, List<CommonEmployeeEnroll>> info = Enrolls.Where(x => x.DepartmentId == dep).GroupBy(x => x.EmployeeId).ToDictionary(x => x.Key, x => x.OrderBy(d => d.Date).ToList());
                dep_emp[dep][EmployeeFilterType.Discharged] = new List<int>();
                dep_emp[dep][EmployeeFilterType.Enrolled] = new List<int>();
                dep_emp[dep][EmployeeFilterType.Active] = new List<int>();
                foreach (KeyValuePair<int, List<CommonEmployeeEnroll>> kvp in info)
                {
                    // The deciding record is the latest enrollment dated today or earlier; failing
                    // that, the first one dated within the next month. The employee is Enrolled
                    // when that record has no DateTo, and otherwise Discharged. For example, an
                    // only enrollment starting in 20 days with no DateTo gives Enrolled, while one
                    // starting in 45 days leaves last null and gives Discharged.
                    CommonEmployeeEnroll last = kvp.Value.LastOrDefault(d => d.Date <= today);
                    if (last == null)
                    {
                        last = kvp.Value.FirstOrDefault(d => d.Date <= today.AddMonths(1));
                    }
                    if (last != null && last.DateTo == null)
                        dep_emp[dep][EmployeeFilterType.Enrolled].Add(kvp.Key);
                    else
                        dep_emp[dep][EmployeeFilterType.Discharged].Add(kvp.Key);

                    // Active does not depend on Enrolled or Discharged. It covers any employee
                    // enrolled in this department who has a recent time record.
                    if (allWorkers.Contains((uint)kvp.Key))
                        dep_emp[dep][EmployeeFilterType.Active].Add(kvp.Key);
                }

                if (dep == 3)
                {
                    // For department id 3 only, the pss workers are merged into Active; Union
                    // drops ids that are already present.
                    dep_emp[dep][EmployeeFilterType.Active] = dep_emp[dep][EmployeeFilterType.Active].Union(pssWorkers.Select(x => (int)x)).ToList();
                }
            }
            return dep_emp;
        }

    }
}
