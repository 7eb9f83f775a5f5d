/*
 * Records one event for a client: an EventLookupId with a Date, an optional DepartmentId, and free
 * Comment and Error text. The nested map targets telbelia_global.clientevent, passes ClientEventId
 * to Identity() and calls MapAll().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientEvent
    {
        public int ClientEventId { get; set; }
        public int ClientId { get; set; }
        public int EventLookupId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Nullable, so an event can exist without any department.
        /// </summary>
        public int? DepartmentId { get; set; }
        public string Comment { get; set; }
        public string Error { get; set; }

        public class ClientEventMap : BaseMap<ClientEvent>
        {
            public ClientEventMap()
            {
                Table("telbelia_global.clientevent");
                Map(x => x.ClientEventId).Identity();
                MapAll();
            }
        }
    }
}
