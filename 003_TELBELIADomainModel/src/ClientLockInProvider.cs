/*
 * Stores which provider is locked in to a client for a service type, as a row of
 * telbelia_global.clientlockinprovider with create and update audit fields. Its nested map marks
 * ClientLockInProviderId as the identity and maps the other properties through MapAll, with Name
 * handed to MapAll as a separate expression.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Закрепленные за клиентом провайдеры
    /// </summary>
    public class ClientLockInProvider
    {
        public int ClientLockInProviderId { get; set; }
        public int ClientId { get; set; }
        public int? LockInProviderId { get; set; }

        // DateTime? тут давали ошибку при создании
        public DateTime Date { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// This uses the Billing ServiceType enum, while ClientMedication keeps its ServiceTypeId
        /// as a plain nullable int.
        /// </summary>
        public TELBELIA.DomainModel.Billing.ServiceType ServiceTypeId { get; set; }

        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class ClientLockInProviderMap : BaseMap<ClientLockInProvider>
        {
            public ClientLockInProviderMap()
            {
                Table("telbelia_global.clientlockinprovider");
                Map(x => x.ClientLockInProviderId).Identity();
                MapAll(new Expression<Func<ClientLockInProvider, object>>[] {
                    x=>x.Name
                });
            }
        }
    }
}
