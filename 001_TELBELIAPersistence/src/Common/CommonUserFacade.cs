/*
 * Caches the full CommonUser list on the first read of All. Reset clears that cache, so the next
 * read calls Instance.List again.
 */
using System.Collections.Generic;
using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Common
{
    public class CommonUserFacade : BaseFacade<CommonUser>
    {
        private static List<CommonUser> all_;

        public static List<CommonUser> All
        {
            get
            {
                if (all_ == null)
                    all_ = Instance.List();

                return all_;
            }
        }

        public static void Reset()
        {
            all_ = null;
        }
    }
}
