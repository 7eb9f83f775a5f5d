/*
 * Resolves a client's pharmacy, preferring the one linked to the client's cloud record. When there
 * is none, it falls back to the local VKDC pharmacy for the current company's facility. The user
 * can pick a pharmacy through a dialog, and saving changes only the cloud client record.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using DBMapper;
using DBMapper.Service;
using TELBELIA.Persistence.Forms.Cloud.Common;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class PharmacyService
    {
        public static bool SelectForClient(ILocalClient client)
        {
            if (client.RemoteId.HasValue)
            {
                // The dialog is disposed when it closes, and the method returns true whatever the
                // user chose.
                using (var f = new SelectPharmacyForm(client))
                    f.ShowDialog();
                return true;
            }

            return false;
        }

        public static Pharmacy Get(ILocalClient client)
        {
            var c = GetRemote(client);
            return c ?? GetLocal(client);
        }

        private static Pharmacy GetLocal(ILocalClient client)
        {
            // Only the name, phone, fax and their extensions are copied into the new Pharmacy.
            var pharmacy = client.PharmacyId == null ? null : VKDCPharmacyFacade.GetById(client.PharmacyId, ClientApplicationService.Current.Company.Facility);
            return pharmacy == null
                ? null
                : new Pharmacy
                {
                    Name = pharmacy.Name,
                    Phone = pharmacy.Phone,
                    Fax = pharmacy.Fax,
                    PhoneExt = pharmacy.PhoneExt,
                    FaxExt = pharmacy.FaxExt
                };
        }

        public static Pharmacy GetRemote(ILocalClient client)
        {
            var c = RemoteClientFacade.GetById(client.RemoteId, false);
            return c?.PharmacyId == null ? null : PharmacyFacade.GetById(c.PharmacyId.Value);
        }

        public static bool Save(ILocalClient client, Pharmacy Pharmacy, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            // With no cloud client, or with a PharmacyId of zero or less, nothing is saved, true
            // is returned and error is left unchanged.
            if (remoteClient != null && Pharmacy.PharmacyId > 0)
            {
                remoteClient.PharmacyId = Pharmacy.PharmacyId;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }

            return true;
        }
    }
}
