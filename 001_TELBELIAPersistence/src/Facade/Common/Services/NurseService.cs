/*
 * Lists registered nurses and reads or assigns a client's nurse for a given sort number under the
 * current department type. Edit checks the EDIT_CLIENT_NURSE remote role and offers a blank choice
 * plus every RN user. Save then turns the choice into a delete, an update or an insert of the
 * ClientNurse row.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utils.Dialog;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class NurseService
    {
        public static string RemoteName(int? nurseId)
        {
            var nurse = nurseId == null ? null : UserFacade.GetById(nurseId.Value);
            return nurse?.Name;
        }

        public static List<User> All
        {
            // Users are sorted by name and then narrowed to those with the RN role.
            get { return UserFacade.All.OrderBy(x => x.Name).Where(x => UserFacade.HasRole(x, "RN")).ToList(); }
        }

        public static bool Edit(ILocalClient client, int sort)
        {
            if (!RemoteUserService.HasRemoteRole("EDIT_CLIENT_NURSE"))
            {
                MessageBox.Show("You need 'Edit Client's Nurse' permission for edit this information.\nAsk administrator to set this permission for you on our Web Portal", "Access Denied");
                return false;
            }
            // The blank entry with id 0 goes first so the nurse can be cleared.
            var nurseCombobox = new List<User> { new User { UserId = 0, Name = "" } }.Union(All).ToArray();
            using (var form = new AskItem(nurseCombobox, "UserId", "Name"))
            {
                form.Value = Get(client, sort);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string error = string.Empty;
                    int? nurseId = (form.Value as User)?.UserId;
                    // Id 0 from the blank entry becomes null, and a missing selection is already
                    // null. Save treats null as removal.
                    if (nurseId <= 0) nurseId = null;
                    return Save(client, nurseId, sort, ref error);
                }
            }
            return false;
        }

        public static string GetName(ILocalClient client, int sort)
        {
            User nurse = Get(client, sort);
            return nurse?.Name;
        }

        public static User Get(ILocalClient client, int sort)
        {
            // DepartmentType must have a value, or reading Value throws. Sort is passed through to
            // select the record.
            ClientNurse nurse = ClientNurseFacade.Get(client, ClientApplicationService.Current.DepartmentType.Value, sort);
            if (nurse == null) return null;
            return UserFacade.GetById(nurse.UserId);
        }

        static bool Save(ILocalClient client, int? nurseId, int sort, ref string error)
        {
            if (client.RemoteId == null) return false;
            ClientNurse nurse = ClientNurseFacade.Get(client, ClientApplicationService.Current.DepartmentType.Value, sort);
            // The existing row is fetched before Reset is called with the remote id, so the cases
            // below work on that fetched row.
            ClientNurseFacade.Reset(client.RemoteId.Value);
            // No choice with an existing row deletes it. A choice with a row updates its UserId,
            // and a choice without a row inserts one for this sort and department type. No choice
            // and no row saves nothing and returns true.
            if (nurseId == null && nurse != null)
            {
                return Transactor.Run(() => ClientNurseFacade.Instance.Delete(nurse), out error);
            }
            else if (nurseId != null && nurse != null)
            {
                nurse.UserId = nurseId.Value;
                return Transactor.Run(() => ClientNurseFacade.Instance.Save(nurse), out error);
            }
            else if (nurseId != null && nurse == null)
            {
                nurse = new ClientNurse()
                {
                    ClientId = client.RemoteId.Value,
                    Sort = sort,
                    ServiceTypeId = ClientApplicationService.Current.DepartmentType.Value,
                    UserId = nurseId.Value,
                };
                return Transactor.Run(() => ClientNurseFacade.Instance.Save(nurse), out error);
            }
            return true;
        }
    }
}
