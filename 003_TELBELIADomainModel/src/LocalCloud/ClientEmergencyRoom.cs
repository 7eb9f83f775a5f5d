/*
 * A row of Date, Hospital and Note for one ClientId; the nested map class points it at
 * telbelia_global.clientemergencyroom, passes ClientEmergencyRoomId to Identity() and then calls
 * MapAll().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientEmergencyRoom
    {
        public int ClientEmergencyRoomId { get; set; }
        public int ClientId { get; set; }
        public DateTime Date { get; set; }
        public string Hospital { get; set; }
        public string Note { get; set; }

        public class ClientEmergencyRoomMap : BaseMap<ClientEmergencyRoom>
        {
            public ClientEmergencyRoomMap()
            {
                Table("telbelia_global.clientemergencyroom");
                Map(x => x.ClientEmergencyRoomId).Identity();
                MapAll();
            }
        }
    }
}
