/*
 * Holds one dated set of a client's medications, with source and audit fields, and owns its
 * ClientMedicationLine rows through Lines. The nested map binds the scalar properties to
 * telbelia_global.clientmedication with ClientMedicationId as identity. Lines is handed to MapAll
 * separately.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Набор медикаментов клиента
    /// </summary>
    public class ClientMedication
    {
        /// <summary>
        /// Lines starts as an empty list, so code can add lines to a new object without a null
        /// check.
        /// </summary>
        public ClientMedication()
        {
            Lines = new List<ClientMedicationLine>();
        }

        public int ClientMedicationId { get; set; }
        public int ClientId { get; set; }
        public DateTime Date { get; set; }

        public string SourceDB { get; set; }
        public int? SourceId { get; set; }

        public int? ServiceTypeId { get; set; }

        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }

        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }

        /// <summary>
        /// Строки медикаментов
        /// </summary>
        public List<ClientMedicationLine> Lines { get; set; }

        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class ClientMedicationMap : BaseMap<ClientMedication>
        {
            public ClientMedicationMap()
            {
                Table("telbelia_global.clientmedication");
                Map(x => x.ClientMedicationId).Identity();
                // Lines is a list of child rows, not a column, so it is given to MapAll apart from
                // the scalar properties.
                MapAll(new Expression<Func<ClientMedication, object>>[]
                {
                    x=>x.Lines
                });
            }
        }
    }
}
