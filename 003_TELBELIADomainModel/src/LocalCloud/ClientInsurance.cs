using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Страховка клиента
    /// </summary>
    public class ClientInsurance
    {
        public int ClientInsuranceId { get; set; }

        public int ClientId { get; set; }

        /// <summary>
        /// Medicare is free text, held apart from the A–D flags. Nothing here keeps the text and
        /// flags consistent.
        /// </summary>
        public string Medicare { get; set; }
        /// <summary>
        /// есть ли Medicare A
        /// </summary>
        public bool MedicareA { get; set; }
        /// <summary>
        /// есть ли Medicare B
        /// </summary>
        public bool MedicareB { get; set; }
        /// <summary>
        /// есть ли Medicare C
        /// </summary>
        public bool MedicareC { get; set; }
        /// <summary>
        /// есть ли Medicare D
        /// </summary>
        public bool MedicareD { get; set; }

        /// <summary>
        /// PrivateInsurance is text, while PrivatePay and Indigent are independent flags. Any
        /// combination can be stored.
        /// </summary>
        public string PrivateInsurance { get; set; }
        /// <summary>
        /// без страховки
        /// </summary>
        public bool PrivatePay { get; set; }
        /// <summary>
        /// малоимущий
        /// </summary>
        public bool Indigent { get; set; }

        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class ClientInsuranceMap : BaseMap<ClientInsurance>
        {
            public ClientInsuranceMap()
            {
                Table("telbelia_global.clientinsurance");
                Map(x => x.ClientInsuranceId).Identity();
                MapAll();
            }
        }
    }
}
