/*
 * Billing entry that holds a Medicaid value, a date and a PCS unit type. Its nested map names the
 * telbelia_global.client_billing table, calls Identity on ClientBillingId, and lists the other
 * three properties one by one.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class ClientBillingInfo
    {
        public int ClientBillingId { get; set; }
        public string Medicaid { get; set; }
        public DateTime Date { get; set; }
        public PCSUnitType PCSUnitType { get; set; }  
        
        public class ClientBillingInfoMap : BaseMap<ClientBillingInfo>
        {
            public ClientBillingInfoMap()
            {
                Table("telbelia_global.client_billing");
                Map(x => x.ClientBillingId).Identity();
                Map(c => c.Medicaid);
                Map(c => c.PCSUnitType);
                Map(c => c.Date);
            }
        }  
    }
}
