/*
 * Reads and writes Bank rows through BaseFacade. The List override resolves each row's UserName
 * from its UserRecord id, and both Load and LoadGroupedByDate go through it. Create stores an
 * amount for a receiver on a date, recorded under the current user.
 */
using DBMapper;
using TELBELIA.DomainModel.Bread;
using TELBELIA.Persistence.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Bread
{
    public class BankFacade : BaseFacade<Bank>
    {
        private static BankFacade instance_;
        /// <summary>
        /// Creates the shared object on first access and returns that same object afterwards.
        /// </summary>
        public static new BankFacade Instance
        {
            get
            {
                return instance_ ?? (instance_ = new BankFacade());
            }
        }
        public override List<Bank> List(SQLQuery<Bank> query = null, params System.Linq.Expressions.Expression<Func<Bank, object>>[] columns)
        {
            var result = base.List(query, columns);
            result.ForEach(l => l.UserName = LocalUserFacade.GetUserName((int)l.UserRecord));
            return result;
        }

        public List<Bank> Load(DateTime from, DateTime to)
        {
            // Both bounds are inclusive.
            var query = new SQLQuery<Bank>().Where(x => x.Date >= from && x.Date <= to);
            return List(query);
        }

        public Dictionary<DateTime, List<Bank>> LoadGroupedByDate(DateTime from, DateTime to)
        {
            var data = Load(from, to);
            // Keys are exact Date values, time included, and each list keeps the order Load
            // returned.
            return data.GroupBy(l => l.Date).ToDictionary(x => x.Key, x => x.ToList());
        }

        public void Create(float amount, uint receiverId, DateTime dt)
        {
            var data = new Bank { Amount = amount, Date = dt, ReceiverId = receiverId, UserRecord = (uint)LocalUserFacade.CurrentUserId };
            Save(data);
        }
    }
}
