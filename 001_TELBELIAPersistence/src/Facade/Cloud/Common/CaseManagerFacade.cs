/*
 * Keeps an in-memory, lazily loaded dictionary of case managers keyed by CaseManagerId, and fills
 * in each one's provider display name while loading.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using System.Linq;
using System.Collections.Generic;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class CaseManagerFacade : BaseFacade<CaseManager>
    {
        /// <summary>
        /// Stays null until the first read through All or GetById.
        /// </summary>
        static Dictionary<int, CaseManager> list_;

        /// <summary>
        /// Does nothing before the cache has been loaded; after that it replaces any entry with the
        /// same id, without filling ProviderName.
        /// </summary>
        public static void Add(CaseManager item)
        {
            if (list_ != null)
                list_[item.CaseManagerId] = item;
        }

        public static List<CaseManager> All
        {
            get
            {
                init();
                return list_.Values.OrderBy(x => x.Name).ToList();
            }
        }

        static void init()
        {
            if (list_ == null)
            {
                list_ = CaseManagerFacade.Instance.List().ToDictionary(x => x.CaseManagerId, x => x);
                foreach (var item in list_)
                {
                    if (item.Value.ProviderId != null)
                    {
                        var provider = TELBELIA.Persistence.Billing.LockInProviderFacade.All.FirstOrDefault(f => f.LockInProviderId == item.Value.ProviderId);
                        // Formats the name as "Name (ReferenceNumber)", or uses an empty string
                        // when no lock-in provider has that id.
                        item.Value.ProviderName = provider == null ? "" : $"{provider.Name} ({provider.ReferenceNumber})";
                    }
                }
            }
        }

        public static CaseManager GetById(int id)
        {
            init();
            // Returns null for an unknown id.
            return list_.ContainsKey(id) ? list_[id] : null;
        }
    }
}
