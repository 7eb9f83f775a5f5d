/*
 * Caches all payers in a static dictionary keyed by id, which Load clears and refills. GetById,
 * Payers and Find read only that cache, so they need Load to have run first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class PayerFacade : BaseFacadeWC<Payer>
    {
        private static PayerFacade instance_;
        private static Dictionary<uint, Payer> payer_;

        private static PayerFacade Instance => instance_ ?? (instance_ = new PayerFacade());

        public static Payer GetById(uint id)
        {
            return payer_.ContainsKey(id) ? payer_[id] : null;
        }

        public static List<Payer> Payers => payer_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (payer_ == null)
                payer_ = new Dictionary<uint, Payer>();

            payer_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => payer_[c.Id] = c);
        }

        public static Payer NullValue => new Payer();


        /// <summary>
        /// Scans a fresh copy of the cached values, so it finds the same payer as GetById but in
        /// linear time, and gives null when the id is absent.
        /// </summary>
        public static Payer Find(uint id)
        {
            return Payers.FirstOrDefault(x => x.Id == id);
        }
    }
}
