/*
 * Builds and loads chart items for employees, attaching to each item its chart type from the
 * cached lookup in ChartTypeFacade. ChartItemService wraps one employee and keeps that employee's
 * items in a dictionary keyed by chart type id. ResetChart must run before Get can return
 * anything; until then Get returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class ChartItemFacade : BaseFacadeWC<ChartItem>
    {

        public const string FileSection = "empchart";

        /// <summary>
        /// Date is set to today at midnight and DateRecord to the current time. Type comes from
        /// ChartTypeFacade.ById, which throws KeyNotFoundException for an unknown type id.
        /// </summary>
        public static ChartItem Create(int type, uint employee, int userId, IDbConnection conn)
        {
            return new ChartItem()
            {
                TypeId = type,
                EmployeeId = employee,
                Date = DateTime.Today,
                UserId = userId,
                Type = ChartTypeFacade.ById(type, conn),
                DateRecord = DateTime.Now
            };
        }

        public static Dictionary<uint, List<ChartItem>> GetForAll(IDbConnection conn)
        {
            List<ChartItem> all = ChartItemFacade.Instance.List(conn);
            foreach (ChartItem chi in all)
                chi.Type = ChartTypeFacade.ById(chi.TypeId, conn);
            // Employees without chart items get no key. For example, items for employees 5, 5 and
            // 9 give two keys: 5 with two items and 9 with one.
            return all.GroupBy(x => x.EmployeeId).ToDictionary(x => x.Key, x => x.ToList());
        }

        public static List<ChartItem> GetForEmployee(int employeeId, IDbConnection conn)
        {
            SQLQuery<ChartItem> q = ChartItemFacade.Instance.Query.Where(x => x.EmployeeId == employeeId);
            List<ChartItem> all = ChartItemFacade.Instance.List(conn, q);
            foreach (ChartItem chi in all)
                chi.Type = ChartTypeFacade.ById(chi.TypeId, conn);
            return all;
        }

        public static string FilesUID(string ssn, int doctype)
        {
            // For example, ssn "A1" and doctype 4 give "A1-4".
            return string.Format("{0}-{1}", ssn, doctype);
        }
    }


    public class ChartItemService : IChartItemService
    {

        public delegate int GetGroupDelegate();

        public GetGroupDelegate GetGroupId { get; set; }

        /// <summary>
        /// Keyed by chart type id and filled only by ResetChart.
        /// </summary>
        protected Dictionary<int, ChartItem> items_ = new Dictionary<int, ChartItem>();

        private CommonEmployee employee_;

        public ChartItemService(CommonEmployee employee)
        {
            employee_ = employee;
        }

        // read-only for a user the chart is closed to (its grid is disabled then); changes without HR_CHART are refused by the chart
        public bool ReadOnly
        {
            get { return !CommonUserService.HasDepartmentAdmin && !CommonUserService.Current.HasRole("training"); }
        }

        public string SSN
        {
            get { return employee_.SSN; }
        }

        public string EmployeeName
        {
            get { return string.Format("{0}, {1}", employee_.LastName, employee_.FirstName); }
        }

        public IDbConnection Connection
        {
            get { return ApplicationService.Current.LocalConnection; }
        }

        public void ResetChart()
        {
            items_.Clear();
            // If the employee has several items of one type, the last one the query returns
            // replaces the earlier ones.
            foreach (ChartItem chi in ChartItemFacade.GetForEmployee(employee_.EmployeeId, Connection))
                items_[chi.TypeId] = chi;
        }

        public ChartItem Create(int chartTypeId)
        {
            return ChartItemFacade.Create(chartTypeId, (uint)employee_.EmployeeId, CommonUserService.Current.UserId, Connection);
        }

        public ChartItem Get(int chartTypeId)
        {
            // Returns null, rather than throwing, when the type has no item or ResetChart has not
            // been called.
            return items_.ContainsKey(chartTypeId) ? items_[chartTypeId] : null;
        }
    }
}
