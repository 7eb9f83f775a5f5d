/*
 * Resolves a client's doctor, preferring the one linked to the client's cloud record. When there
 * is none, it falls back to the local VKDC doctor for the current company's facility. It also lets
 * the user pick a doctor or save one, and saving changes only the cloud client record.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using DBMapper;
using DBMapper.Service;
using TELBELIA.Persistence.Forms.Cloud.Common;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class DoctorService
    {
        /// <summary>
        /// Opens the picker only for clients with a RemoteId and returns true once the picker
        /// closes, whatever the user chose; returns false otherwise.
        /// </summary>
        public static bool SelectForClient(ILocalClient client)
        {
            if (client.RemoteId.HasValue)
            {
                var f = new SelectDoctorForm(client);
                f.ShowDialog();
                return true;
            }

            return false;
        }

        public static Doctor Get(ILocalClient client)
        {
            var c = GetRemote(client);
            return c ?? GetLocal(client);
        }

        private static Doctor GetLocal(ILocalClient client)
        {
            // The local record is copied into a new Doctor so that both sources return the same
            // type.
            var doctor = client.DoctorId == null ? null : VKDCDoctorFacade.GetById(client.DoctorId, ClientApplicationService.Current.Company.Facility);
            return doctor == null
                ? null
                : new Doctor
                {
                    Address = doctor.Address,
                    UPIN = doctor.UPIN,
                    Name = doctor.Name,
                    Phone = doctor.Phone,
                    Fax = doctor.Fax,
                    PhoneExt = doctor.PhoneExt,
                    FaxExt = doctor.FaxExt
                };
        }

        public static Doctor GetRemote(ILocalClient client)
        {
            var c = RemoteClientFacade.GetById(client.RemoteId, false);
            return c?.DoctorId == null ? null : DoctorFacade.GetById(c.DoctorId.Value);
        }

        public static bool Save(ILocalClient client, Doctor doctor, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            // With no cloud client, or with a DoctorId of zero or less, nothing is saved, true is
            // returned and error is left unchanged.
            if (remoteClient != null && doctor.DoctorId > 0)
            {
                remoteClient.DoctorId = doctor.DoctorId;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }

            return true;
        }
    }
}
