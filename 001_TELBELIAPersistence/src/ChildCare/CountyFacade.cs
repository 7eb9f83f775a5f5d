/*
 * Holds all counties in a static dictionary keyed by id, which Load fills. GetById, Values and
 * Find read only that dictionary, so Load must run before them or they meet a null dictionary. A
 * second Load clears and refills the same dictionary.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class CountyFacade : BaseFacadeWC<County>
    {
        private static CountyFacade instance_;
        private static Dictionary<uint, County> county_;

        private static CountyFacade Instance => instance_ ?? (instance_ = new CountyFacade());

        public static County GetById(uint id)
        {
            return county_.ContainsKey(id) ? county_[id] : null;
        }

        public static List<County> Values => county_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (county_ == null)
                county_ = new Dictionary<uint, County>();

            county_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => county_[c.Id] = c);
        }

        /// <summary>
        /// Each read builds a new empty County, so callers never share one instance.
        /// </summary>
        public static County NullValue => new County();

        public static County Find(uint id)
        {
            return county_.Values.ToList().FirstOrDefault(x => x.Id == id);
        }
    }
}
