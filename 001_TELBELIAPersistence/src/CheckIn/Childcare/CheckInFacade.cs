/*
 * Builds a childcare check-in record from a client id, a check-in type and an optional pickup
 * person and signature, and saves it through the facade's Instance. ChildSignData is a separate
 * holder for a client's signature, time and sign-in type.
 */
using System.Linq.Expressions;
using DBMapper;
using TELBELIA.DomainModel.CheckIn.Childcare;
using TELBELIA.Persistence.ChildCare;

namespace TELBELIA.Persistence.CheckIn.Childcare
{
    public class CheckInFacade : BaseFacade<ChildCheckIn>
    {
        /// <summary>
        /// When pickupPersonId and signature are left out, both are stored as null on the saved
        /// record.
        /// </summary>
        public static void Create(uint client, uint type, uint? pickupPersonId = null, string signature = null)
        {
            var c = new ChildCheckIn()
            {
                Type = type,
                Client = client,

                PickupPersonId = pickupPersonId,
                Signature = signature
            };

            Instance.Save(c);
        }
    }

    public class ChildSignData
    {
        public int ClientId { get; set; }

        public int? PickupPersonId { get; set; }

        public string Signature { get; set; }

        public System.DateTime Time { get; set; }

        public TELBELIA.DomainModel.CheckIn.SignInType Type { get; set; }
    }
}
