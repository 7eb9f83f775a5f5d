/*
 * Adds and edits a client's TB test records through a modal form, and passes reads and list loads
 * to ClientTBTestFacade, scoped to the current company's facility. Edit and AddNew both require a
 * client with a remote id. After OK they clear SourceDb, stamp the test with the current user and
 * save it.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utils.Dialog;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class ClientTBTestService
    {
        public static bool Edit(ILocalClient client, ClientTBTest test)
        {
            // The client is only checked here, and the test passed in is saved as the form leaves
            // it.
            if (client?.RemoteId == null) return false;
            var editForm = new EditClientTBTestForm(test);
            if (editForm.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
            test.SourceDb = null;
            ClientTBTestFacade.ApplyTimestamp(test, ApplicationService.Current.CurrentUserName);
            ClientTBTestFacade.Instance.Save(test);
            return true;
        }

        public static bool AddNew(ILocalClient client, DateTime date)
        {
            if (client?.RemoteId == null) return false;
            // The new test is tied to the client's remote id, and nothing is saved if the dialog
            // is cancelled.
            var newTest = new ClientTBTest
            {
                ClientId = client.RemoteId.Value,
                Date = date,
            };
            var editForm = new EditClientTBTestForm(newTest);
            if (editForm.ShowDialog() != DialogResult.OK) return false;
            newTest.SourceDb = null;
            ClientTBTestFacade.ApplyTimestamp(newTest, ApplicationService.Current.CurrentUserName);
            ClientTBTestFacade.Instance.Save(newTest);
            return true;
        }

        public static string GetLastInfo(ILocalClient client)
        {
            return ClientTBTestFacade.GetLastInfo(client, ClientApplicationService.Current.Company.Facility);
        }

        public static ClientTBTest GetLast(ILocalClient client)
        {
            return ClientTBTestFacade.GetLast(client, ClientApplicationService.Current.Company.Facility);
        }

        public static void Load(IEnumerable<int> ids)
        {
            ClientTBTestFacade.LoadList(ids.ToList(), ClientApplicationService.Current.Company.Facility);
        }

        public static void OpenList(ILocalClient client)
        {
            // The second argument is true when the current user lacks the EDIT_CLIENT_TB_TEST
            // remote role.
            var listForm = new ClientTBTestListForm(client, !RemoteUserService.HasRemoteRole("EDIT_CLIENT_TB_TEST"));
            listForm.ShowDialog();
        }
    }
}
