/*
 * Links a ClientId to a ClientGroupId from a StartDate, stored in
 * telbelia_global.clientgroupenroll with ClientGroupEnrollId passed to Identity().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientGroupEnroll
    {
        public int ClientGroupEnrollId { get; set; }
        public int ClientId { get; set; }
        public int ClientGroupId { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Nullable, so a null EndDate leaves the enrollment without an end date.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public class ClientGroupEnrollMap : BaseMap<ClientGroupEnroll>
        {
            public ClientGroupEnrollMap()
            {
                Table("telbelia_global.clientgroupenroll");
                Map(x => x.ClientGroupEnrollId).Identity();
                MapAll();
            }
        }
    }
}
