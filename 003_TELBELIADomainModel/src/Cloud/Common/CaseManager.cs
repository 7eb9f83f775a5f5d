/*
 * Case manager record with contact numbers, optional department and provider links, and audit
 * fields. A nested BaseMap subclass ties it to the telbelia_global.CaseManager table and calls
 * Identity on CaseManagerId.
 */
using System;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class CaseManager
    {
        /// <summary>
        /// Text form of the key. Zero or a negative value gives an empty string, and 42 gives "42".
        /// </summary>
        public string Id {
            get { return CaseManagerId > 0 ? CaseManagerId.ToString() : ""; }        
        }
        public int CaseManagerId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; } 
        public string Fax { get; set; } 
        public string PhoneExt { get; set; } 
        public string FaxExt { get; set; } 
        public string EMail { get; set; } 
        public string CellPhone { get; set; }
        public int? DepartmentId { get; set; }
        public int? ProviderId { get; set; }
        public string ProviderName { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }

        public class CaseManagerMap : BaseMap<CaseManager>
        {
            public CaseManagerMap()
            {
                Table("telbelia_global.CaseManager");
                Map(x => x.CaseManagerId).Identity();
                // ProviderName is passed to MapAll here, while ClientInsuranceMap calls MapAll
                // with no argument.
                MapAll(x => x.ProviderName);
            }
        }
    }
}
