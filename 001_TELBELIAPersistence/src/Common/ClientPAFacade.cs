using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Common
{
    public class ClientPAFacade : BaseFacade<ClientPA>
    {
    }

    /// <summary>
    /// Prior authorizations of the clients with these Medicaid numbers
    /// </summary>
    public class ClientPAQuery : SQLQuery<ClientPA>
    {
        public ClientPAQuery(List<string> medicaids)
        {
            var list = medicaids.Distinct().ToList();
            Where(x => list.Contains(x.Medicaid));
        }
    }
}
