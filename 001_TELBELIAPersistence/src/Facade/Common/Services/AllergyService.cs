/*
 * Reads and edits a client's allergy text, which is stored on the remote client record. Edit shows
 * a text dialog seeded from Get and, on OK, passes the entered text to Save.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using System.Windows.Forms;
using Utils.Dialog;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class AllergyService
    {
        public static bool Edit(ILocalClient client)
        {
            var form = new AskText();
            // A missing remote record and a null allergy text both show as an empty box.
            form.Value = Get(client) ?? "";
            if (form.ShowDialog() == DialogResult.OK)
            {
                string error = string.Empty;
                // The error text from the save is dropped, so only the boolean reaches the caller.
                return Save(client, form.Value, ref error);
            }
            return false;
        }

        public static string Get(ILocalClient client)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            return remoteClient?.Allergies ?? "";
        }

        static bool Save(ILocalClient client, string allergies, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient != null)
            {
                remoteClient.Allergies = allergies;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }
            // With no remote record nothing is written, and the edit still counts as successful.
            return true;
        }
    }
}
