using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// ICD per client
    /// </summary>
    public class ClientICD
    {
        public int ClientICDId { get; set; }

        public int ClientId { get; set; }
       
        /// <summary>
        /// StartDate is always set. RealStartDate below stays null until the computed date is
        /// filled in.
        /// </summary>
        public DateTime StartDate { get; set; }

        public string ICD { get; set; }

        public string DB { get; set; }

        public int? SourceId { get; set; }

        public string UserCreate { get; set; }

        public string UserUpdate { get; set; }

        public DateTime DateCreate { get; set; }

        public DateTime DateUpdate { get; set; }

        /// <summary>
        /// Расчетная дата появления клиента в отделении (центре)
        /// Его выгружают по SQL запросу в xml файл
        /// </summary>
        public DateTime? RealStartDate { get; set; }

        /// <summary>
        /// Не засоряем названиями в БД - в file xml - передаем нумерацию
        /// </summary>
        public int? ServiceTypeId { get; set; }
        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class ClientICDMap : BaseMap<ClientICD>
        {
            public ClientICDMap()
            {
                Table("telbelia_global.clienticd");
                // ClientICDId is the identity column. The remaining properties go through MapAll.
                Map(x => x.ClientICDId).Identity();
                MapAll();
            }
        }
    }
}
