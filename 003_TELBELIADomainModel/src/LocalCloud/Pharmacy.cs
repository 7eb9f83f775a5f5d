/*
 * A pharmacy record with phone and fax numbers, their extensions, a network and a number. All of
 * it maps to telbelia_global.pharmacy through MapAll, with PharmacyId as identity.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Аптека
    /// </summary>
    public class Pharmacy
    {
        public int PharmacyId { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }
        public string Fax { get; set; }

        public string PhoneExt { get; set; }
        public string FaxExt { get; set; }

        public string Network { get; set; }

        public string Number { get; set; }
        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class PharmacyMap : BaseMap<Pharmacy>
        {
            public PharmacyMap()
            {
                Table("telbelia_global.pharmacy");
                Map(x => x.PharmacyId).Identity();
                MapAll();
            }
        }
    }
}
