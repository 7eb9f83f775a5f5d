/*
 * A medication entry with an id and a name, mapped through MapAll to telbelia_global.vmedication.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel
{
    public class VMedication
    {
        public int VMedicationId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class VMedicationMap : BaseMap<VMedication>
        {
            public VMedicationMap()
            {
                Table("telbelia_global.vmedication");
                Map(x => x.VMedicationId).Identity();
                MapAll();
            }
        }
    }
}
