/*
 * Reads and writes Baked rows through BaseFacade. Every list result passes through the List
 * override, which fills each row's UserName from LocalUserFacade, so Load and LoadGroupedByDate
 * return named rows too. Create hands Save a new row stamped with the current user's id.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Bread;
using TELBELIA.Persistence.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Bread
{
    public class BakedFacade : BaseFacade<Baked>
    {
        private static BakedFacade instance_;
        /// <summary>
        /// Creates the shared object on first access and returns that same object afterwards,
        /// hiding the base Instance.
        /// </summary>
        public static new BakedFacade Instance
        {
            get
            {
                return instance_ ?? (instance_ = new BakedFacade());
            }
        }
        public override List<Baked> List(SQLQuery<Baked> query = null, params System.Linq.Expressions.Expression<Func<Baked, object>>[] columns)
        {
            var result = base.List(query, columns);
            result.ForEach(l => l.UserName = LocalUserFacade.GetUserName((int)l.UserId));
            return result;
        }

        public List<Baked> Load(DateTime from, DateTime to, uint? type = null)
        {
            // Both bounds are inclusive.
            var query = new SQLQuery<Baked>().Where(x => x.Date >= from && x.Date <= to);
            if (type != null) query.Where(x => x.Type == type.Value);
            return List(query);
        }

        public Dictionary<DateTime, List<Baked>> LoadGroupedByDate(DateTime from, DateTime to)
        {
            var data = Load(from, to);
            // Groups on the full Date value, so two rows of one day with different times fall
            // under separate keys.
            return data.GroupBy(l => l.Date).ToDictionary(x => x.Key, x => x.ToList());
        }

        public void Create(uint qty, uint type, DateTime dt)
        {
            var data = new Baked { Qty = (int)qty, Type = type, Date = dt, UserId = (uint)LocalUserFacade.CurrentUserId };
            Save(data);
        }
    }
}
