/*
 * Gathers client, user and permission services for the desktop persistence layer.
 * LocalClientService leaves client storage to subclasses, but works out which clients are active
 * from dated activity records and tests permission flags itself. CommonUserService merges stored
 * local users with a department's remote users, runs logins and keeps the logged-in user in
 * Current. Its role checks go through RemoteUserService, whose RemoteRoles must be filled by
 * LoadRemoteUser first, or the Any calls receive null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using UserFacade = TELBELIA.Persistence.Facade.Cloud.Common.UserFacade;

namespace TELBELIA.Persistence.Facade.Common {
    /// <summary>
    /// Subclasses supply storage and lookup of local clients; the concrete members here work only
    /// on lists and permissions obtained through the abstract ones.
    /// </summary>
    public abstract class LocalClientService {
        public abstract ILocalClient CreateClient(string firstname, string lastname, string medicaid,
                                                  string ssn, DateTime dob);

        public abstract IReport GetMedicationProfileReport(ILocalClient client, ClientMedication medication);
        public abstract Dictionary<int, DateTime?[]> LoadRemoteIncomingPackagesStatuses(List<int> remoteClientIds);
        public abstract List<int> HasNonAppliedPackages(List<int> remoteClientIds);
        public abstract List<int> GetUserAllowedGroupIds();

        public abstract List<ILocalClient> GetAllClientsExcept(List<int> exceptedClientIds, List<int> groupIds = null);

        public abstract List<ILocalClient> GetSelectedClients(List<int> clientIds, List<int> groupIds = null);

        public abstract List<ILocalClientActivity> GetAllActivities(List<int> clientIds = null);

        public abstract List<string> FindLocalClientsInfo(string medicaid, string ssn);
        public abstract List<ILocalClient> FindLocalClients(string medicaid, string ssn);
        public abstract ILocalClient ModifyLocalClient(Client remoteClient, ILocalClient existingClient = null);
        public abstract ClientEditPermission GetClientEditPermissions();
        public abstract bool SaveLocalClient(ILocalClient client);

        public static void PreloadRemoteClients(List<ILocalClient> clients) {
            // RemoteId > 0 is false for a null RemoteId, so unlinked clients are dropped before
            // .Value is read; the list returned by GetByIds is not used.
            var remoteIds = clients.Where(x => x.RemoteId > 0).Select(x => x.RemoteId.Value).ToList();
            RemoteClientFacade.GetByIds(remoteIds, false);
        }

        /// <summary>
        /// Determines whether the client is active on the selected date
        /// </summary>
        public bool IsActiveOnDate(List<ILocalClientActivity> activities, int clientId, DateTime date) {
            // Passing the same date as both bounds makes the client active when its latest
            // activity on or before that date is active, or when an active activity falls exactly
            // on it.
            var activitiesForClient = activities.Where(x => x.ClientId == clientId).ToList();
            return GetActiveClientIds(activitiesForClient, date, date).Contains(clientId);
        }

        public List<int> GetActiveClientIds(List<ILocalClientActivity> source, DateTime from, DateTime to) {
            var activeClientIds = new List<int>();
            //group activities list by ClientId
            var groupedActivities = source.GroupBy(x => x.ClientId);
            //for each group (client) find last event which happens before or equals 'from' or in period (from, to)
            foreach (var activitiesForClient in groupedActivities) {
                // Ordering by date lets LastOrDefault take the latest activity at or before
                // 'from'. Example: inactive on Jan 1 and active on Jan 10, queried Jan 5 to Jan
                // 20: the Jan 1 record is inactive, but the second branch finds Jan 10 inside the
                // range, so the client is added. Clients with no activity in source never appear,
                // and grouping adds each id at most once.
                var lastActivityBeforeFrom = activitiesForClient.OrderBy(x => x.Date)
                                                                .LastOrDefault(x => x.Date <= @from);
                //if last activity before 'from' is active then client is active
                if (lastActivityBeforeFrom != null && lastActivityBeforeFrom.IsActive)
                    activeClientIds.Add(activitiesForClient.Key);
                //else if client had activity in thats period then add it to active client list
                else if (activitiesForClient.Any(x => x.Date >= @from && x.Date <= to && x.IsActive))
                    activeClientIds.Add(activitiesForClient.Key);
            }
            return activeClientIds;
        }

        public bool HasPermission(ClientEditPermission permission) {
            // Permissions are bit flags: the check passes when any bit of permission is granted,
            // so a combined value needs only one of its flags.
            return (GetClientEditPermissions() & permission) != 0;
        }

        public bool HasAnyPermission(params ClientEditPermission[] permission) {
            // Permissions are read once and each argument is tested as in HasPermission; with no
            // arguments the result is false.
            var permissions = GetClientEditPermissions();
            return permission.Any(p => (permissions & p) != 0);
        }
    }

    public static class CommonUserService {
        public static bool CanEditMSRF {
            // Role checks delegate to RemoteUserService, where SUPER_ADMIN alone satisfies every
            // check.
            get { return RemoteUserService.HasRemoteRole("EDIT_MSRF", "DESKTOP_ADMIN", "RN"); }
        }

        public static bool HasSuperAdmin {
            get { return RemoteUserService.HasRemoteRole("SUPER_ADMIN"); }
        }

        public static bool HasDepartmentAdmin {
            get { return RemoteUserService.HasDepartmentRole("DEP_ADMIN"); }
        }

        public static bool HasRN {
            get { return RemoteUserService.HasRemoteRole("RN", "SUPER_ADMIN"); }
        }

        public static List<CommonUser> LoadRemoteUsers(List<CommonUser> users, int departmentId) {
            var result = new List<CommonUser>();
            var remoteUsers = UserFacade.GetUsersForDepartment(departmentId);
            foreach (var u in users) {
                // A local user is paired by RemoteUserId first, then by case-insensitive e-mail,
                // skipping remote users with no e-mail. Paired locals get name, password, e-mail,
                // id and initials overwritten from the remote record; unpaired locals are left out
                // of the result.
                u.RemoteUser = remoteUsers.FirstOrDefault(f => f.UserId == u.RemoteUserId) ??
                               remoteUsers.FirstOrDefault(
                                   f => !string.IsNullOrEmpty(f.Email) &&
                                        f.Email.Equals(u.Email, StringComparison.InvariantCultureIgnoreCase));
                if (u.RemoteUser != null) {
                    u.Name = u.RemoteUser.Name;
                    u.Password = u.RemoteUser.Password;
                    u.Email = u.RemoteUser.Email;
                    u.RemoteUserId = u.RemoteUser.UserId;
                    u.Initials = u.RemoteUser.Initials;
                    result.Add(u);
                }
            }
            // Remote users not attached to a returned local user become new CommonUser entries
            // with empty password and roles and no UserId set here, which RemoteLogin relies on to
            // save them locally.
            foreach (var u in remoteUsers.Where(x => !result.Any(l => l.RemoteUser == x))) {
                var common = new CommonUser {
                    RemoteUserId = u.UserId,
                    RemoteUser = u,
                    Name = u.Name,
                    Initials = u.Initials,
                    Email = u.Email,
                    Password = string.Empty,
                    Roles = string.Empty,
                };
                result.Add(common);
            }
            return result.OrderBy(x => x.Name).ToList();
        }

        public static string GetUserName(int userId) {
            return Get(userId)?.Name ?? string.Empty;
        }

        public static void Initialize(string table) {
            DBMapper.BaseMap<CommonUser>.OverrideTable = table;
        }

        public static void OpenList(bool ro) {
            var form = new CommonUserListForm(ro);
            form.ShowDialog();
        }

        public static void Reset() {
            CommonUserFacade.Reset();
        }

        /// <summary>
        /// Forces a reload for the department; any exception is caught and its message returned
        /// through error instead of propagating.
        /// </summary>
        public static bool Try(out string error, int departmentId) {
            error = string.Empty;
            try {
                GetWithRemote(departmentId, true);
                return true;
            } catch (Exception e) {
                error = e.Message;
            }
            return false;
        }

        public static List<CommonUser> GetWithRemote(int? departmentId, bool force = false) {
            if (force)
                Reset();
            var users = CommonUserFacade.All;
            // A null or non-positive departmentId makes this comparison false, so only local users
            // are returned, without remote merging.
            if (departmentId > 0)
                users = LoadRemoteUsers(users, departmentId.Value);
            return users;
        }

        public static List<CommonUser> GetWithoutRemote(bool force = false) {
            if (force)
                Reset();
            return CommonUserFacade.All;
        }

        public static bool Edit(CommonUser user) {
            var form = new TELBELIA.Persistence.Forms.Common.EditCommonUserForm(user);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                DBMapper.BaseFacade<CommonUser>.Instance.Save(user);
                return true;
            }
            return false;
        }

        public static bool AddNew() {
            return Edit(new CommonUser());
        }

        public static CommonUser Current { get; set; }

        public static CommonUser Get(int localUserId) {
            // Rebuilds the merged list for the current department on every call; GetUserName and
            // CheckLogin both go through here.
            return GetWithRemote(ApplicationService.Current.DepartmentId).FirstOrDefault(x => x.UserId == localUserId);
        }

        public static CommonUser CheckLogin(int userId, string password) {
            var user = Get(userId);
            if (user != null) {
                var newHash = Utils.text.EncodeUserPasswordBase64(password);
                var oldHash = Utils.text.EncodeUserPasswordUnicode(password);
                // The stored password is accepted in either of the two encodings computed above;
                // an unknown user or a mismatch yields null.
                if (user.Password == newHash || user.Password == oldHash)
                    return user;
            }
            return null;
        }

        public static CommonUser CheckRemoteLogin(int remoteUserId, string password, int? departmentId) {
            // Hidden users are excluded before matching on the remote user id; an empty password
            // is rejected, and any other is compared case-sensitively with the remote record's
            // password.
            var users = GetWithRemote(departmentId).Where(x => !x.IsHidden).ToList();
            var user = users.FirstOrDefault(f => f.RemoteUser?.UserId == remoteUserId);
            if (user != null && !string.IsNullOrEmpty(password) &&
                user.RemoteUser.Password.Equals(password, StringComparison.InvariantCulture))
                return user;
            return null;
        }

        public static bool RemoteLogin(int userId, string password, int? departmentId) {
            var user = CheckRemoteLogin(userId, password, departmentId);
            // A user built only from the remote list (UserId zero or less) is saved locally before
            // becoming Current. A failed login sets Current to null.
            if (user != null) {
                //local
                if (user.UserId <= 0)
                    DBMapper.BaseFacade<CommonUser>.Instance.Save(user);
                Current = user;
                return true;
            }
            Current = null;
            return false;
        }

        public static bool Login(int userId, string password) {
            var user = CheckLogin(userId, password);
            if (user != null) {
                Current = user;
                return true;
            }
            Current = null;
            return false;
        }
    }

    public static class RemoteUserService {
        /// <summary>
        /// Both properties stay null until LoadRemoteUser runs, and the role checks read
        /// RemoteRoles without a null check.
        /// </summary>
        public static User RemoteUser { get; private set; }
        public static List<Role> RemoteRoles { get; private set; }

        public static void LoadRemoteUser(CommonUser user) {
            RemoteUser = UserFacade.GetByEmail(user.Email, user.RemoteUserId);
            RemoteRoles = UserFacade.GetRoles(RemoteUser);
        }

        public static bool HasDepartmentRole(params string[] roles) {
            if (RemoteRoles.Any(x => x.Uniqueid == "SUPER_ADMIN")) return true;
            var departmentId = ApplicationService.Current.DepartmentId;
            // A role counts when its DepartmentId is null or equals the current department; e.g.
            // DEP_ADMIN tied to department 3 passes only while department 3 is current.
            return roles.Any(role => RemoteRoles.Any(r => r.Uniqueid == role && (r.DepartmentId == departmentId || !r.DepartmentId.HasValue)));
        }

        public static bool HasRemoteRole(params string[] roles) {
            if (RemoteRoles.Any(x => x.Uniqueid == "SUPER_ADMIN")) return true;
            // Department is ignored here: any held role with a matching Uniqueid passes.
            return roles.Any(role => RemoteRoles.Any(r => r.Uniqueid == role));
        }
    }

    public class PrintRecordFacade : DBMapper.BaseFacadeWC<PrintRecord> {
        private static PrintRecordFacade instance_;

        private static PrintRecordFacade Instance => instance_ ?? (instance_ = new PrintRecordFacade());
    }

    public static class FAQService {
        public static void OpenArticle(int id) {
            // The id is placed in the query string and the address is handed to Process.Start,
            // which opens it with the system's default handler.
            var path = $"http://faq-portal.example/faq/index.php?action=artikel&id={id}";
            System.Diagnostics.Process.Start(path);
        }
    }
}
