/*
 * A named location with an address, stored in telbelia_global.location.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Место расположения
    /// </summary>
    public class Location
    {
        public int LocationId { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }
        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class LocationMap : BaseMap<Location>
        {
            public LocationMap()
            {
                Table("telbelia_global.location");
                Map(x => x.LocationId).Identity();
                // Name and Address are listed in one Map call instead of using MapAll.
                Map(x => x.Name, x => x.Address);
            }
        }
    }
}
