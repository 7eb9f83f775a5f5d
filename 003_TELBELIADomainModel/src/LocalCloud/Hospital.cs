/*
 * A hospital lookup entry with an id and a name, stored in telbelia_global.hospital.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Больница
    /// </summary>
    public class Hospital
    {
        public int HospitalId { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class HospitalMap : BaseMap<Hospital>
        {
            public HospitalMap()
            {
                Table("telbelia_global.hospital");
                Map(x => x.HospitalId).Identity();
                // Only Name is mapped explicitly, and no MapAll call is made.
                Map(x => x.Name);
            }
        }
    }
}
