using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Тип запланированной услуги
    /// </summary>
    public enum ScheduleType { 
        /// <summary>
        /// None is 0, the value a ScheduleType property holds when never assigned.
        /// </summary>
        None = 0,
        Dialysis = 1,
        Therapy = 2,
        Radiology = 3,
        Other = 4,
        Personals = 5,
        /// <summary>
        /// Travel is set to 100, apart from the 1–5 block. Values are numbers, so new members need
        /// explicit values that reuse none of these.
        /// </summary>
        Travel = 100
    }

    /// <summary>
    /// запланированная услуга
    /// </summary>
    public class ClientSchedule
    {
        public int ClientScheduleId { get; set; }
        
        public ScheduleType ScheduleType { get; set; }

        public int ClientId { get; set; }
        
        /// <summary>
        /// Date is required, while EndDate is nullable, so a schedule may be open-ended.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Базу не обязательно задавать:
        /// facilitystation_id of local db = department of global db 
        /// </summary>
        public string SourceDB { get; set; }

        public int? SourceId { get; set; }

        public string Plan { get; set; }

        /// <summary>
        /// UnitType is CommonUnitType, which says how Plan is counted.
        /// </summary>
        public CommonUnitType UnitType { get; set; }

        public virtual DateTime? EndDate { get; set; }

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
        public class ClientScheduleMap : BaseMap<ClientSchedule>
        {
            public ClientScheduleMap()
            {
                Table("telbelia_global.clientschedule");
                Map(x => x.ClientScheduleId).Identity();
                MapAll();
            }
        }
    }
}
