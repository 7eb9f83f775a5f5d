/*
 * Pairs a local client id with an optional remote id, read from the clients table.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Индексы для таблицы клиентов
    /// </summary>
    public class ClientIndex
    {
        public int LocalId { get; set; }

        public int? RemoteId { get; set; }

        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class ClientIndexMap : BaseMap<ClientIndex>
        {
            public ClientIndexMap()
            {
                // The table name has no schema prefix. The two columns are mapped by name instead
                // of through MapAll.
                Table("clients");
                Map(x => x.LocalId).Column("id").Identity();
                Map(x => x.RemoteId).Column("remoteId");
            }
        }
    }
}
