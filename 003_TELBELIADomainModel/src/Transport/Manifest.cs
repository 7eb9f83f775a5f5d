using System;
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.Transport
{
    /// <summary>
    /// Манифест заявок на перевозку
    /// </summary>
    public class Manifest
    {
        /// <summary>
        /// id
        /// </summary>
        public int ManifestId { get; set; }

        /// <summary>
        /// Номер региона
        /// </summary>
        public string Region { get; set; }


        /// <summary>
        /// Статус заявки
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The match is exact and case-sensitive. "scheduled", null, or any other text gives
        /// ManifestStatus.None. StatusId is derived from Status and has no Map entry below.
        /// </summary>
        public ManifestStatus StatusId {
            get {
                switch (Status)
                {
                    case "Scheduled": return ManifestStatus.Scheduled;
                    case "Cancelled": return ManifestStatus.Cancelled;
                    case "Modified": return ManifestStatus.Modified;
                    default: return ManifestStatus.None;
                }
            }
        }

        /// <summary>
        /// LastName & FirstName
        /// </summary>
        public string MemberName { get; set; }

       

        /// <summary>
        /// Date of the transfer
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Id the trip within a region
        /// </summary>
        public string TripId { get; set; }

        /// <summary>
        /// Id of the leg of the trip
        /// </summary>
        public string LegId { get; set; }

        /// <summary>
        /// Id of the member (unique among particular employer)
        /// </summary>
        public string MemberId { get; set; }

        /// <summary>
        /// Возраст клиента
        /// </summary>
        public string Age { get; set; }

        /// <summary>
        /// Type of the transfer (One Way / Round Trip)
        /// </summary>
        public string TripType { get; set; }
        
        /// <summary>
        /// Предполагаемое время посадки
        /// </summary>
        public string PickupTime { get; set; }
        /// <summary>
        /// Предполагаемый адрес посадки
        /// </summary>
        public string PickupAddress { get; set; }
        /// <summary>
        /// Предполагаемый телефон для связи от места посадки
        /// </summary>
        public string PickupPhone { get; set; }
        /// <summary>
        /// Предполагаемое время высадки
        /// </summary>
        public string DropOffTime { get; set; }
        /// <summary>
        /// Предполагаемый адрес высадки
        /// </summary>
        public string DropOffAddress { get; set; }
        /// <summary>
        /// Предполагаемый телефон для связи от места высадки
        /// </summary>
        public string DropOffPhone { get; set; }
        /// <summary>
        /// Мобильность клиента: PRIVATE CAR, LIFT VAN, MOTORIZED, GURNEY, WHEEL CHAIR
        /// </summary>
        public string Mobility { get; set; }

        /// <summary>
        /// Приблизительная длинна заявки
        /// </summary>
        public float EstimatedMiles { get; set; }

        /// <summary>
        /// Присутствует ли сопровождение медработника
        /// </summary>
        public string Attendance { get; set; }

        /// <summary>
        /// Присутствует ли сопровождение других лиц
        /// </summary>
        public string Escort { get; set; }

        /// <summary>
        /// Необходимо ли поставить автокресло
        /// </summary>
        public string CarSeat { get; set; }

        /// <summary>
        /// Примечания водителю для посадки пациента
        /// </summary>
        public string PickupNote { get; set; }
        /// <summary>
        /// Примечания водителю для высадки пациента
        /// </summary>
        public string DropOffNote { get; set; }

        /// <summary>
        /// the trip’s miles (for admin pay)
        /// </summary>
        public string UnloadedMiles { get; set; }

        public string SpecialRate { get; set; }

        /// <summary>
        /// IsChanged, ClientId, the office ids, SpecialRate and UnloadedMiles have no Map entry in
        /// ManifestMap.
        /// </summary>
        public bool IsChanged { get; set; }
        public int? ClientId { get; set; }

        public int? PickupOfficeId { get; set; }

        public int? DropOffOfficeId { get; set; }



        /// <summary>
        /// The parsed times are nullable next to the raw PickupTime and DropOffTime strings. They
        /// stay null when no value is parsed, and they have no Map entry below.
        /// </summary>
        public DateTime? ParsedPickupTime { get; set; }

        public DateTime? ParsedDropOffTime { get; set; }


        public DateTime DateRecord { get; set; }
        public class ManifestMap : BaseMap<Manifest>
        {
            public ManifestMap()
            {
                Table("transport.site_manifest");
                Map(x => x.ManifestId)
                    .Column("id")
                    .Identity();
                // Region is stored in the column named client. ClientId is a separate property and
                // is not this column.
                Map(x => x.Region)
                    .Column("client");
                // Status is mapped as raw text; StatusId is computed from it.
                Map(x => x.Status);
                Map(x => x.MemberName)
                    .Column("name");
                Map(x => x.MemberId)
                    .Column("member");
                Map(x => x.Age);
                Map(x => x.TripType)
                    .Column("type");
                Map(x => x.PickupTime)
                    .Column("pu_time");
                Map(x => x.DropOffTime)
                    .Column("do_time");
                Map(x => x.PickupAddress)
                    .Column("pu_address");
                Map(x => x.DropOffAddress)
                    .Column("do_address");
                Map(x => x.PickupPhone)
                    .Column("pu_phone");
                Map(x => x.DropOffPhone)
                    .Column("do_phone");
                Map(x => x.PickupNote)
                    .Column("pu_notes");
                Map(x => x.DropOffNote)
                    .Column("do_notes");
                Map(x => x.TripId)
                    .Column("trip_id");
                Map(x => x.LegId)
                    .Column("leg_id");
                // EstimatedMiles is a float in the miles column. UnloadedMiles stays text and is
                // not mapped.
                Map(x => x.EstimatedMiles)
                    .Column("miles");
                Map(x => x.Mobility);
                Map(x => x.Escort)
                    .Column("escorts");
                Map(x => x.Attendance)
                    .Column("attendants");
                Map(x => x.CarSeat)
                    .Column("car_seat");
                Map(x => x.Date);
                // DateRecord is marked Generated. Date, the transfer date, is mapped as a plain
                // column.
                Map(x => x.DateRecord)
                    .Generated();
            }
        }
    }
}
