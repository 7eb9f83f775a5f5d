/*
 * Links a client to a user for one ServiceType, with a Sort number and audit fields. The nested
 * map names telbelia_global.clientnurse, calls Identity on ClientNurseId, and calls MapAll.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using TELBELIA.DomainModel.Billing;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class ClientNurse
    {
        /// <summary>
        /// Text form of the key. Zero or a negative value gives an empty string, and 7 gives "7".
        /// </summary>
        public string Id {
            get { return ClientNurseId > 0 ? ClientNurseId.ToString() : ""; }        
        }
        public int ClientNurseId { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// Typed as the ServiceType enum from the Billing namespace, not as an int, despite the Id
        /// suffix.
        /// </summary>
        public ServiceType ServiceTypeId { get; set; }
        public int UserId { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public int Sort { get; set; }
        
        public class ClientNurseMap : BaseMap<ClientNurse>
        {
            public ClientNurseMap()
            {
                Table("telbelia_global.clientnurse");
                Map(x => x.ClientNurseId).Identity();

                MapAll();
            }
        }  
    }
}
