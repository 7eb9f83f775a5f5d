/*
 * One medication entry inside a ClientMedication, with dose, route, comment and a control flag. It
 * maps to telbelia_global.clientmedicationline, with ClientMedicationLineId as identity.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel
{
    public class ClientMedicationLine
    {
        public int ClientMedicationLineId { get; set; }
        /// <summary>
        /// Links the line to its parent ClientMedication row.
        /// </summary>
        public int ClientMedicationId { get; set; }

        public string Dose { get; set; }
        public string Route { get; set; }
        public string Comment { get; set; }

        public bool Control { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class ClientMedicationLineMap : BaseMap<ClientMedicationLine>
        {
            public ClientMedicationLineMap()
            {
                Table("telbelia_global.clientmedicationline");
                Map(x => x.ClientMedicationLineId).Identity();
                MapAll();
            }
        }
    }
}
