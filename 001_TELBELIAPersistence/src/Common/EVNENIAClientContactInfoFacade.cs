/*
 * Attaches contact-info records to a batch of client objects. FillContactInfo fetches the rows for
 * every client id in one unpaged query through the inherited Find, then splits them per client in
 * memory and gives each client its own list. The shared Instance is built on first access.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper.Filters;
using TELBELIA.DomainModel.Common;
using System.Data;
using Utilities = DBMapper.Utilities.Utilities;
using IsolationLevel = System.Data.IsolationLevel;

namespace TELBELIA.Persistence.Common
{
    public class EVNENIAClientContactInfoFacade : DBMapper.BaseFacade<EVNENIAClientContactInfo>
    {
        private static EVNENIAClientContactInfoFacade instance_;
        public static EVNENIAClientContactInfoFacade Instance
        {
            get { return instance_ ?? (instance_ = new EVNENIAClientContactInfoFacade()); }
        }

        public EVNENIAClientContactInfoFacade()
        {
        }

        public void FillContactInfo(List<EVNENIAClientInfo> clients)
        {
            var filter = DBMapper.Filters.FilterFactory.InFilter("EVNENIAClientContactInfo", "ClientId", clients.Select(x => x.ClientId).ToArray());
            var pagination = new DBMapper.Filters.PaginationFilter { CurrentPage = null, ItemsPerPage = null };
            var sort = new DBMapper.Filters.SortFilter { { "ClientId" }, { "0" } };
            var contactInfos = Find(filter, pagination, sort, true);

            clients.ForEach(client =>
            {
                // Clients with no matching rows are skipped, so any ClientContactInfo they already
                // hold is left as it was.
                var clientContactInfo = contactInfos.Where(x => x.ClientId == client.ClientId).ToList();
                if (clientContactInfo == null || !clientContactInfo.Any()) return;
                client.ClientContactInfo = clientContactInfo;
            });
        }
    }
}
