/*
 * Caches every lock-in provider in a static list loaded once on first access, then answers lookups
 * by id or DbId from that cache, counting only entries with a positive DbId.
 */
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Billing
{
    public class LockInProviderFacade : BaseFacade<LockInProvider>
    {
        #region fields
        /// <summary>
        /// Stays null until init runs; once loaded it is never refreshed.
        /// </summary>
        static List<LockInProvider> full_;
        #endregion

        public static int? GetProgramId(int? lockInProviderId)
        {
            // A null id or no match yields null.
            return lockInProviderId.HasValue ? All.FirstOrDefault(x => x.LockInProviderId == lockInProviderId.Value)?.DbId : null;
        }

        public static LockInProvider Get(int? id)
        {
            return All.FirstOrDefault(f => f.LockInProviderId == id);
        }

        public static LockInProvider GetByDbId(int? dbId)
        {
            return dbId.HasValue ? All.FirstOrDefault(x => x.DbId == dbId) : null;
        }

        public static List<LockInProvider> All
        {
            get
            {
                // Builds a new filtered list on each read, so every lookup rescans the cache.
                return Full.Where(x => x.DbId > 0).ToList();
            }
        }

        public static List<LockInProvider> Full
        {
            get
            {
                init();
                return full_;
            }
        }
        static void init()
        {
            if (full_ == null)
            {
                full_ = Instance.List();
            }
        }
    }
}
