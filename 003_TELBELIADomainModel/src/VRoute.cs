using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Способ применения медикамента
    /// </summary>
    public class VRoute
    {
        public int VRouteId { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class VRouteMap : BaseMap<VRoute>
        {
            public VRouteMap()
            {
                // The table is named vmedicalroute, not after the class. Keep the name in step
                // with the database.
                Table("telbelia_global.vmedicalroute");
                Map(x => x.VRouteId).Identity();
                MapAll();
            }
        }
    }
}
