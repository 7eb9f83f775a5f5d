/*
 * Insurance and directive details for one client: Medicare parts, private insurance, payment flags
 * and audit fields. The nested map points at telbelia_global.clientinsurance, calls Identity on
 * ClientInsuranceId, and then calls MapAll with no argument.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class ClientInsurance
    {
        /// <summary>
        /// Text form of the key. Zero or a negative value gives an empty string, and 15 gives "15".
        /// </summary>
        public string Id
        {
            get
            {
                return ClientInsuranceId > 0 ? ClientInsuranceId.ToString() : "";
            }
        }

        public int ClientInsuranceId { get; set; }

        
		public int ClientId { get; set; }

        public string Medicare { get; set; }

        public bool MedicareA { get; set; }

        public bool MedicareB { get; set; }

        public bool MedicareC { get; set; }

        public bool MedicareD { get; set; }

        public string PrivateInsurance { get; set; }

        public bool PrivatePay { get; set; }

        public bool Indigent { get; set; }

        /// <summary>
        /// Nullable, so an unset answer stays null and is not any LookupYesNo value.
        /// </summary>
        public LookupYesNo? LivingWill { get; set; }

        public LookupYesNo? AdvanceDirectives { get; set; }

        public string UserCreate { get; set; }

        public string UserUpdate { get; set; }

        public DateTime DateCreate { get; set; }

        public DateTime DateUpdate { get; set; }

        /// <summary>
        /// A plain string with no logic in this class.
        /// </summary>
        public string SourceDb { get; set; }

        public class ClientInsuranceMap : BaseMap<ClientInsurance>
        {
            public ClientInsuranceMap()
            {
                Table("telbelia_global.clientinsurance");
                Map(x => x.ClientInsuranceId).Identity();
                MapAll();
            }
        }  
    }
}
