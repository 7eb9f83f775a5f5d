/*
 * Keeps an in-memory list of all client billing records and answers which PCS unit type applies to
 * a Medicaid number on a date. Records are effective-dated, so the newest one on or before the
 * date wins. Writes go to the database through Instance and then clear the cached list, so the
 * next read of All reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DBMapper;
using DBMapper.Linq;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.CareView;
using TELBELIA.DomainModel.Billing;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class ClientBillingInfoFacade : BaseFacade<ClientBillingInfo>
    {
        #region All
        /// <summary>
        /// Cached result of loading every record; null means not yet loaded or cleared after a
        /// write.
        /// </summary>
        static List<ClientBillingInfo> all_;
        public static void Remove(string medicaid, DateTime date)
        {
            var items = All.Where(x => x.Medicaid == medicaid && x.Date.Date == date);
            if (items.Any())
            {
                foreach (var item in items) Instance.Delete(item);
                Reset();
            }
        }

        public static void Set(string medicaid, DateTime date, PCSUnitType type)
        {
            // At most one record per Medicaid number and calendar day is updated; if none matches,
            // a new record is built and saved.
            var item = All.FirstOrDefault(x => x.Medicaid == medicaid && x.Date.Date == date);
            if (item != null)
            {
                item.PCSUnitType = type;
            }
            else
            {
                item = new ClientBillingInfo
                {
                    Medicaid = medicaid,
                    Date = date,
                    PCSUnitType = type
                };
            }

            Instance.Save(item);
            all_ = null;
        }

        static ClientBillingInfo Get(string medicaid, DateTime date)
        {
            // With records on day 1 of type A and day 15 of type B, a query for day 10 gives A,
            // one for day 20 gives B, and one before day 1 gives null.
            return All.Where(x => x.Medicaid.Equals(medicaid))
                .OrderBy(x => x.Date)
                .Where(x => x.Date <= date)
                .LastOrDefault();
        }

        public static PCSUnitType GetUnitType(string medicaid, DateTime date, MedicaidProviderType type)
        {
            var info = Get(medicaid, date);
            // With no effective record the unit defaults to Hour.
            return info?.PCSUnitType ?? PCSUnitType.Hour;
        }

        public static List<ClientBillingInfo> All
        {
            get
            {
                return all_ ?? (all_ = Instance.List());
            }
        }

        public static void Reset()
        {
            all_ = null;
        }
        #endregion
    }
}
