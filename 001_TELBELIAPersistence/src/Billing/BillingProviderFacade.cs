/*
 * Finds one billing provider by REF through the base facade's query, using the connection the
 * caller supplies.
 */
using DBMapper;
using TELBELIA.DomainModel.Billing;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TELBELIA.Persistence.Billing
{
    public class BillingProviderFacade : BaseFacadeWC<BillingProvider>
    {
        public static BillingProvider GetByREF(string REF, IDbConnection conn)
        {
            var q = Instance.Query.Where(x => x.REF == REF);
            // Returns null when no row matches.
            return Instance.List(conn, q).FirstOrDefault();
        }
    }
}
