using System;
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.Transport
{
    /// <summary>
    ///     Транспортный офис
    /// </summary>
    public class Office
    {
        /// <summary>
        ///     id
        /// </summary>
        public int OfficeId { get; set; }

        /// <summary>
        ///     Имя
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Тип офиса
        /// </summary>
        public OfficeType Type { get; set; }

        /// <summary>
        ///     Комментарий
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        ///     Полный адрес
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        ///     Номер комнаты
        /// </summary>
        public string Room { get; set; }

        /// <summary>
        ///     Город
        /// </summary>
        public string City { get; set; }

        /// <summary>
        ///     Штат
        /// </summary>
        public string State { get; set; }

        /// <summary>
        ///     Почтовый индекс
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        ///     Полный адрес в нормализованном формате для быстрого определения расстояния
        /// </summary>
        public string MapAddress { get; set; }

        /// <summary>
        /// AltAddress has no comment, but it is mapped below with the other address fields.
        /// </summary>
        public string AltAddress { get; set; }

        /// <summary>
        ///     Код округа
        /// </summary>
        public int? CountyId { get; set; }

        /// <summary>
        /// Most columns share their property names. Only OfficeId and CountyId get explicit column
        /// names.
        /// </summary>
        public class OfficeMap : BaseMap<Office>
        {
            public OfficeMap()
            {
                Table("transport.offices");
                Map(x => x.OfficeId)
                    .Column("id")
                    .Identity();
                // Type is the OfficeType enum, mapped in the same list as the text fields.
                Map(x => x.Name,
                    x => x.Type,
                    x => x.Comment,
                    x => x.Address,
                    x => x.Room,
                    x => x.City,
                    x => x.State,
                    x => x.Zip,
                    x => x.MapAddress,
                    x => x.AltAddress
                    );
                // CountyId is nullable and stored in the column named county.
                Map(x => x.CountyId)
                    .Column("county");
            }
        }
    }
}
