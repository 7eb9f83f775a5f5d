/*
 * Serves VKDCDoctor rows from a list loaded once through its own lazy singleton. Lookups filter
 * that list by remote client id, or by doctor id plus database name.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;

namespace TELBELIA.Persistence.Facade
{
    public class VKDCDoctorFacade : BaseReadFacade<VKDCDoctor>
    {
        private static List<VKDCDoctor> all_;
        public static List<VKDCDoctor> GetByRemoteId(int remoteClientId)
        {
            return All.Where(x => x.RemoteId == remoteClientId).ToList();
        }
        public static VKDCDoctor GetById(int? doctorId, string database) {
            // A null id returns null at once; the database name is compared case-insensitively, so
            // "Main" matches "MAIN".
            return doctorId == null ? null : All.FirstOrDefault(x => x.DoctorId == doctorId && x.DB.ToLower() == database.ToLower());
        }
        private static List<VKDCDoctor> All =>
            all_ ?? (all_ = Instance.List());

        static VKDCDoctorFacade instance_;
        protected static VKDCDoctorFacade Instance =>
            instance_ ?? (instance_ = new VKDCDoctorFacade());
    }
}
