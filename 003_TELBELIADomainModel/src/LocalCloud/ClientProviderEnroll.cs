/*
 * Ties a ClientId to a LockInProviderId from a StartDate, with optional EVNENIALevel,
 * EVNENIALevelOfCareId and CaseManagerId values; the map targets
 * telbelia_global.clientproviderenroll and passes ClientProviderEnrollId to Identity().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientProviderEnroll
    {
        public int ClientProviderEnrollId { get; set; }
        public int ClientId { get; set; }
        public int LockInProviderId { get; set; }
        public DateTime StartDate { get; set; }
        public int? EVNENIALevel { get; set; }
        public int? EVNENIALevelOfCareId { get; set; }
        public int? CaseManagerId { get; set; }

        public class ClientProviderEnrollMap : BaseMap<ClientProviderEnroll>
        {
            public ClientProviderEnrollMap()
            {
                Table("telbelia_global.clientproviderenroll");
                Map(x => x.ClientProviderEnrollId).Identity();
                MapAll();
            }
        }
    }
}
