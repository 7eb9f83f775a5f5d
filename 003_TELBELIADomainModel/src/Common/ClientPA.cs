/*
 * Maps a prior authorization row of telbelia_global.clientpa and tells whether it covers today.
 */
using System;
using DBMapper;

namespace TELBELIA.DomainModel.Common
{
    /// <summary>
    /// Prior authorization of a client (by Medicaid)
    /// </summary>
    public class ClientPA
    {
        public int ClientPAId { get; set; }
        public string Medicaid { get; set; }
        public string PANumber { get; set; }
        public string ProviderName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Both ends count: an EndDate of today at midnight is still active, but a StartDate of
        /// today at 10:00 is not, because DateTime.Today has no time part.
        /// </summary>
        public bool IsActiveToday { get { return StartDate <= DateTime.Today && DateTime.Today <= EndDate; } }

        public class ClientPAMap : BaseMap<ClientPA>
        {
            public ClientPAMap()
            {
                Table("telbelia_global.clientpa");
                Map(x => x.ClientPAId).Identity();
                MapAll();
            }
        }
    }
}
