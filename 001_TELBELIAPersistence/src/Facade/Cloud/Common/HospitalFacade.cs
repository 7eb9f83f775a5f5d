/*
 * Holds all hospitals in a dictionary by id, loaded from storage on first use, and serves them
 * sorted by name or looked up by id.
 */
using System.Collections.Generic;
using System.Linq;

using DBMapper;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.DomainModel.Cloud.Common;
using Hospital = TELBELIA.DomainModel.LocalCloud.Hospital;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class HospitalFacade : BaseFacade<Hospital>
    {
        #region All 
        static Dictionary<int, Hospital> list_;
        #endregion

        #region Public
        public static void Add(Hospital item)
        {
            // Only an already loaded cache is updated; otherwise the item is picked up when init
            // next loads from storage.
            if (list_ != null) list_[item.HospitalId] = item;
        }
        public static void Reset()
        {
            list_ = null;
        }
        public static List<Hospital> All
        {
            get
            {
                init();
                return list_.Values.OrderBy(x => x.Name).ToList();
            }
        }
        #endregion

        #region Protected
        static void init()
        {
            // ToDictionary throws if two loaded hospitals share an id.
            if (list_ == null) list_ = Instance.List().ToDictionary(x => x.HospitalId, x => x);
        }

        public static Hospital GetById(int id)
        {
            init();
            // Unknown ids return null.
            return list_.ContainsKey(id) ? list_[id] : null;
        }
        #endregion
    }
}
