/*
 * Reads all VKDCPharmacy rows once through a lazily built instance and answers lookups by remote
 * client id or by pharmacy id and database name from that list.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;

namespace TELBELIA.Persistence.Facade
{
    public class VKDCPharmacyFacade :BaseReadFacade<VKDCPharmacy>
    {
        private static List<VKDCPharmacy> all_;
        public static List<VKDCPharmacy> GetByRemoteId(int remoteClientId)
        {
            // Gives an empty list when the client has none.
            return All.Where(x => x.RemoteId == remoteClientId).ToList();
        }
        public static VKDCPharmacy GetById(int? PharmacyId, string database)
        {
            // The database name match ignores case; a null id returns null without loading.
            return PharmacyId == null ? null : All.FirstOrDefault(x => x.PharmacyId == PharmacyId && x.DB.ToLower() == database.ToLower());
        }
        private static List<VKDCPharmacy> All =>
            all_ ?? (all_ = Instance.List());

        static VKDCPharmacyFacade instance_;
        /// <summary>
        /// Created on first use and reused by All afterwards.
        /// </summary>
        protected static VKDCPharmacyFacade Instance =>
            instance_ ?? (instance_ = new VKDCPharmacyFacade());
    }
}
