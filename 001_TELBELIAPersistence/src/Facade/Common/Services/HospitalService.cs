/*
 * Reads and edits the two hospital slots of a client, chosen by sort: 1 means the first slot and
 * any other value the second. Values come first from the client's cloud record and otherwise from
 * the local client's own ids. Edits are allowed only to users with the EDIT_CLIENT_HOSPITAL remote
 * role and are written to the cloud record.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using System.Linq;
using System.Windows.Forms;
using DBMapper;
using DBMapper.Service;
using System.Data;
using Utils;
using Utils.Dialog;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class HospitalService
    {
        public static bool Edit(ILocalClient client, int sort)
        {
            if (!RemoteUserService.HasRemoteRole("EDIT_CLIENT_HOSPITAL"))
            {
                MessageBox.Show("You need 'Edit Client's Hospital' permission for edit this information.\nAsk administrator to set this permission for you on our Web Portal", "Access Denied");
                return false;
            }

            HospitalFacade.Reset();
            var list = HospitalFacade.All.OrderBy(x => x.Name).ToArray();
            // The picker is preselected with the hospital on the cloud record only, not with the
            // local fallback.
            var form = new AskItem(list, "HospitalId", "Name")
            {
                Value = GetRemote(client, sort)
            };

            if (form.ShowDialog() == DialogResult.OK)
            {
                string error = string.Empty;
                // Choosing nothing passes null, which clears that slot on the cloud record.
                var saved = Save(client, (form.Value as Hospital)?.HospitalId, sort, ref error);
                if (!saved) MessageBox.Show(error);
                return saved;
            }

            return false;
        }

        public static string GetName(ILocalClient client, int sort)
        {
            var hospital = Get(client, sort);
            // Returns an empty string when neither source has a hospital for that slot.
            return hospital?.Name ?? string.Empty;
        }

        public static Hospital Get(ILocalClient client, int sort)
        {
            return GetRemote(client, sort) ?? GetLocal(client, sort);
        }

        private static Hospital GetLocal(ILocalClient client, int sort)
        {
            // For example, sort 2 and sort 3 both read HospitalId2.
            var id = sort == 1 ? client.HospitalId1 : client.HospitalId2;
            return id == null ? null : HospitalFacade.GetById(id.Value);
        }

        public static Hospital GetRemote(ILocalClient client, int sort)
        {
            var c = RemoteClientFacade.GetById(client.RemoteId, false);
            if (sort == 1)
                return c?.HospitalId1 == null ? null : HospitalFacade.GetById(c.HospitalId1.Value);
            else
                return c?.HospitalId2 == null ? null : HospitalFacade.GetById(c.HospitalId2.Value);
        }

        public static bool Save(ILocalClient client, int? hospitalId, int sort, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            // With no cloud record there is nothing to update, so the call counts as successful
            // and error is left unchanged.
            if (remoteClient == null)
                return true;

            if (sort == 1)
                remoteClient.HospitalId1 = hospitalId;
            else
                remoteClient.HospitalId2 = hospitalId;

            return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
        }

        public static void OpenList(bool ro)
        {
            var form = new HospitalListForm(ro);
            form.ShowDialog();
        }
    }
}
