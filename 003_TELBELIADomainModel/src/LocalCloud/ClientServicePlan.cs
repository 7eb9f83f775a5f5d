/*
 * A dated plan of one ServiceType for a client that holds its ClientServicePlanLine children in
 * ClientServicePlanLines, while each line points back through its own ClientServicePlanId. The
 * nested map targets telbelia_global.clientserviceplan with ClientServicePlanId passed to
 * Identity().
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientServicePlan
    {        
        public int ClientServicePlanId { get; set; }

        public DateTime Date { get; set; }

        public int ClientId { get; set; }

        public ServiceType ServiceTypeId { get; set; }

        public int? ServiceSubTypeId { get; set; }

        public DateTime? RealStartDate { get; set; }


        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        public IList<ClientServicePlanLine> ClientServicePlanLines { get; set; }

        public class ClientServicePlanMap : BaseMap<ClientServicePlan>
        {
            public ClientServicePlanMap()
            {
                Table("telbelia_global.clientserviceplan");
                Map(x => x.ClientServicePlanId).Identity();
                MapAll();
            }
        }
    }
}
