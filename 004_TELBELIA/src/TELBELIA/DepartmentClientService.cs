/*
 * Implements LocalClientService over the department's own LocalClient and LocalClientActivity
 * tables through BaseFacade instances. Queries start from the facade's Query and are turned into
 * interface lists; the department has no client groups, so lookups filter by client ids, Medicaid
 * or SSN only. ModifyLocalClient copies a cloud Client into a local one without saving, and
 * SaveLocalClient stores it, showing any error in a message box. Incoming packages and the
 * medication profile report are refused with NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBMapper;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using LocalClientService = TELBELIA.Persistence.Facade.Common.LocalClientService;

namespace TELBELIA
{
    /// <summary>
    /// The department's local clients (table clients) and their activities (table clientactivity)
    /// </summary>
    public class DepartmentClientService : LocalClientService
    {
        static BaseFacade<LocalClient> Clients
        {
            get { return BaseFacade<LocalClient>.Instance; }
        }

        static List<ILocalClient> List(SQLQuery<LocalClient> query)
        {
            return Clients.List(query).Cast<ILocalClient>().ToList();
        }

        public override ILocalClient CreateClient(string firstname, string lastname, string medicaid, string ssn, DateTime dob)
        {
            return new LocalClient { FirstName = firstname, LastName = lastname, Medicaid = medicaid, SSN = ssn, DOB = dob };
        }

        public override IReport GetMedicationProfileReport(ILocalClient client, ClientMedication medication)
        {
            // Throws on every call, as do the two incoming-package methods below.
            throw new NotSupportedException("The medication profile report is not part of this program");
        }

        public override Dictionary<int, DateTime?[]> LoadRemoteIncomingPackagesStatuses(List<int> remoteClientIds)
        {
            throw new NotSupportedException("Incoming packages are not part of this program");
        }

        public override List<int> HasNonAppliedPackages(List<int> remoteClientIds)
        {
            throw new NotSupportedException("Incoming packages are not part of this program");
        }

        /// <summary>
        /// The department has no client groups: null, every client is allowed
        /// </summary>
        public override List<int> GetUserAllowedGroupIds()
        {
            return null;
        }

        public override List<ILocalClient> GetAllClientsExcept(List<int> exceptedClientIds, List<int> groupIds = null)
        {
            // Filtering is by client id alone, in line with GetUserAllowedGroupIds allowing every
            // client.
            return List(Clients.Query.Where(x => !exceptedClientIds.Contains(x.ClientId)));
        }

        public override List<ILocalClient> GetSelectedClients(List<int> clientIds, List<int> groupIds = null)
        {
            return List(Clients.Query.Where(x => clientIds.Contains(x.ClientId)));
        }

        public override List<ILocalClientActivity> GetAllActivities(List<int> clientIds = null)
        {
            var activities = BaseFacade<LocalClientActivity>.Instance;
            var query = activities.Query;
            // A null clientIds loads the activities of all clients.
            if (clientIds != null)
                query.Where(x => clientIds.Contains(x.ClientId));
            return activities.List(query).Cast<ILocalClientActivity>().ToList();
        }

        public override List<string> FindLocalClientsInfo(string medicaid, string ssn)
        {
            // A birth date of 4 March 2001 reads as "DOB: 03/04/2001"; the slash in the format is
            // the current culture's date separator.
            return FindLocalClients(medicaid, ssn).Select(x => string.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}",
                                                                             x.FullName, x.DOB, x.Medicaid, x.SSN)).ToList();
        }

        public override List<ILocalClient> FindLocalClients(string medicaid, string ssn)
        {
            var query = Clients.Query;
            // With both values a client matching either one is returned, so a client sharing only
            // the SSN is found too; with neither, the database is not queried and the list is
            // empty.
            if (!string.IsNullOrEmpty(medicaid) && !string.IsNullOrEmpty(ssn))
                query.Where(x => x.Medicaid == medicaid || x.SSN == ssn);
            else if (!string.IsNullOrEmpty(medicaid))
                query.Where(x => x.Medicaid == medicaid);
            else if (!string.IsNullOrEmpty(ssn))
                query.Where(x => x.SSN == ssn);
            else
                return new List<ILocalClient>();
            return List(query);
        }

        /// <summary>
        /// Copies the cloud client into the local client (a new one when none is given); does not save it
        /// </summary>
        public override ILocalClient ModifyLocalClient(Client remoteClient, ILocalClient existingClient = null)
        {
            var local = existingClient ?? new LocalClient();
            // The legal names, not FirstName and LastName, become the local names, and RemoteId
            // ties the local client to the cloud ClientId.
            local.RemoteId = remoteClient.ClientId;
            local.Medicaid = remoteClient.Medicaid;
            local.SSN = remoteClient.SSNCode;
            local.FirstName = remoteClient.LegalFirstName;
            local.LastName = remoteClient.LegalLastName;
            local.MiddleName = remoteClient.LegalMiddleName;
            local.DOB = remoteClient.BirthDate;
            // Sex is copied as is, while Race and Marital are passed to LookupFacade.Get and
            // replaced by the Sort of what it returns, or null when it returns null.
            local.SexId = remoteClient.Sex;
            local.RaceId = LookupFacade.Get(remoteClient.Race)?.Sort;
            local.MaritalId = LookupFacade.Get(remoteClient.Marital)?.Sort;
            return local;
        }

        /// <summary>
        /// Department administrators create clients and edit them in the cloud; others only look
        /// </summary>
        public override ClientEditPermission GetClientEditPermissions()
        {
            return CommonUserService.HasDepartmentAdmin ? ClientEditPermission.Create | ClientEditPermission.EditAll : ClientEditPermission.None;
        }

        public override bool SaveLocalClient(ILocalClient client)
        {
            if (client == null)
                return false;
            try
            {
                // The cast means only LocalClient objects can be saved; any other ILocalClient
                // throws InvalidCastException, which the catch reports like a save error and
                // answers false.
                Clients.Save((LocalClient)client);
                return true;
            }
            catch (Exception e)
            {
                // Errors are shown to the user rather than rethrown, so callers only see the false
                // result.
                MessageBox.Show(e.Message);
                return false;
            }
        }
    }
}
