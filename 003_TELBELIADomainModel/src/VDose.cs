/*
 * A medication dose entry with an id and a name, mapped through MapAll to
 * telbelia_global.vmedicaldose.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Доза медикамента
    /// </summary>
    public class VDose
    {
        public int VDoseId { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class VDoseMap : BaseMap<VDose>
        {
            public VDoseMap()
            {
                // The table name differs from the class name.
                Table("telbelia_global.vmedicaldose");
                Map(x => x.VDoseId).Identity();
                MapAll();
            }
        }
    }
}
