using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class ChartItemFacade : BaseFacadeWC<ChartItem>
    {

        public const string FileSection = "empchart";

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
            Dictionary<uint, List<ChartItem>> dict = all.GroupBy(x => x.EmployeeId).ToDictionary(x => x.Key, x => x.ToList());
            return dict;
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
            return string.Format("{0}-{1}", ssn, doctype);
        }
    }


    public class ChartItemService
    {

        public delegate int GetGroupDelegate();

        public GetGroupDelegate GetGroupId { get; set; }

        protected Dictionary<int, ChartItem> items_ = new Dictionary<int, ChartItem>();

        public ChartItem Get(int chartTypeId)
        {
            return items_.ContainsKey(chartTypeId) ? items_[chartTypeId] : null;
        }
    }
}
