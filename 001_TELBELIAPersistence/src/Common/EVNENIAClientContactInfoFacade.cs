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
            var fil_temp = DBMapper.Filters.FilterFactory.InFilter("EVNENIAClientContactInfo", "ClientId", clients.Select(x => x.ClientId).ToArray());
            var p_temp = new DBMapper.Filters.PaginationFilter { CurrentPage = null, ItemsPerPage = null };
            var s_temp = new DBMapper.Filters.SortFilter { { "ClientId" }, { "0" } };
            var g_list = Find(fil_temp, p_temp, s_temp, true);

            clients.ForEach(client =>
            {
                var clientContactInfo = g_list.Where(x => x.ClientId == client.ClientId).ToList();
                if (clientContactInfo == null || !clientContactInfo.Any()) return;
                client.ClientContactInfo = clientContactInfo;
            });
        }
    }
}
