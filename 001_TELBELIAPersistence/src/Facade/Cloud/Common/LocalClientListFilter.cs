/*
 * Builds the client list for a grid, filtered by activity state and a name search. LoadClients
 * keeps activities and clients cached across calls and asks the LocalClientService only for
 * clients it has not cached yet. It adds common eligibility and PA data, package statuses and the
 * LoadClientDetails callback to just those new clients, then sorts by name and applies the search.
 * SelectAndScroll later reselects a row by client id in a grid filled from that list. Service must
 * be set before LoadClients runs, because every load goes through it.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class LocalClientListFilter
    {
        /// <summary>
        /// Load Client Details ectra information (like eligibility, pa and so forth) from comon or
        /// other sources after all initial clients have loaded b the provider.
        /// </summary>
        public LoadClientDetailsDelegate LoadClientDetails { get; set; }

        /// <summary>
        /// Fetch Data from provider and store locally. If forced, always return new collection.
        /// Don't chache common clients, plans memberships and pa status since are always added
        /// on each call to loadClients.
        /// </summary>
        private List<ILocalClient> clients_ = new List<ILocalClient>();

        /// <summary>
        /// Load All Activities and cache them.
        /// </summary>
        private List<ILocalClientActivity> activities_ = null;

        /// <summary>
        /// Both extra loads are on by default, so a new filter fetches common client data and
        /// package statuses unless a caller turns them off.
        /// </summary>
        public LocalClientListFilter(LocalClientService service = null)
        {
            Service = service;

            LoadIncomingPackagesStatus = true;
            LoadEligibilityAndPA = true;
        }

        public ActivityType Activity { get; set; }
        public string Search { get; set; }
        public LocalClientService Service { get; set; }
        public bool LoadIncomingPackagesStatus { get; set; }
        public bool LoadEligibilityAndPA { get; set; }

        public List<ILocalClient> LoadClients(bool force = false, int? selectedId = null, bool keepScrolling = false)
        {
            #region Load from provider and cache

            if (force)
            {
                activities_ = null;
                // Forcing drops both caches, so activities are fetched again and every client is
                // reloaded and filled in again.
                clients_.Clear();
            }

            if (activities_ == null)
                activities_ = Service.GetAllActivities();

            // The window runs from today to 30 days ahead, so a client becoming active within the
            // next month already counts as active.
            var activeClientIds = Service.GetActiveClientIds(activities_, DateTime.Today, DateTime.Today.AddDays(30));
            var groupIds = Service.GetUserAllowedGroupIds();

            var newClients = new List<ILocalClient>();
            // Ids already cached are excluded so the provider returns only clients not yet loaded,
            // which lets the cache grow across calls and modes.
            var exceptedClientIds = clients_.Select(x => x.ClientId).Distinct().ToList();
            if (Activity == ActivityType.Active)
            {
                var ids = activeClientIds.Where(x => !exceptedClientIds.Contains(x)).ToList();
                // The provider is skipped when every active client is already cached.
                newClients = ids.Any() ? Service.GetSelectedClients(ids, groupIds) : new List<ILocalClient>();
            }
            else if (Activity == ActivityType.Inactive)
            {
                // For Inactive, both cached and active clients are excluded, so only
                // not-yet-cached inactive clients are fetched.
                exceptedClientIds = exceptedClientIds.Union(Service.GetActiveClientIds(activities_, DateTime.Today, DateTime.Today.AddDays(30))).Distinct().ToList();
                newClients = Service.GetAllClientsExcept(exceptedClientIds, groupIds);
            }
            else
            {
                newClients = Service.GetAllClientsExcept(exceptedClientIds, groupIds);
            }

            clients_.AddRange(newClients);

            var newClientIds = newClients.Select(x => x.ClientId).ToList();
            var remoteIds = newClients.Where(x => x.RemoteId.HasValue).Select(x => x.RemoteId.Value).ToList();

            #endregion

            // The cache can hold clients loaded in other modes, so it is filtered again; with
            // cached clients 1, 2 and 3 and active set {2}, Active gives [2], Inactive gives [1,
            // 3] and All gives all three.
            var result = (Activity == ActivityType.Active ? clients_.Where(x => activeClientIds.Contains(x.ClientId)).ToList() :
                Activity == ActivityType.Inactive ? clients_.Where(x => !activeClientIds.Contains(x.ClientId)).ToList() : clients_.ToList());

            // Only newly loaded clients are filled in; cached ones keep the values set on the call
            // that loaded them.
            if (newClients.Any())
            {
                #region Load total cient details

                // Grouping by Medicaid number and taking the first entry keeps duplicate common
                // records from breaking the dictionary build.
                var commonClients = LoadEligibilityAndPA ?
                    CommonClientFacade.GetClients(newClients.Select(x => x.Medicaid).ToList()).GroupBy(x => x.Medicaid).
                    ToDictionary(x => x.Key, x => x.First()) :
                    new Dictionary<string, CommonClient>();
                var statuses = LoadIncomingPackagesStatus ?
                    Service.LoadRemoteIncomingPackagesStatuses(remoteIds) : new Dictionary<int, DateTime?[]>();

                newClients.ForEach(x =>
                {
                    // Status slot 1 is read as package completion and slot 0 as the received date;
                    // clients without a remote id or without a status entry get false and null.
                    x.IsPackageCompleted = x.RemoteId.HasValue && statuses.ContainsKey(x.RemoteId.Value) && statuses[x.RemoteId.Value][1].HasValue;
                    x.IsPackageReceived = x.RemoteId.HasValue && statuses.ContainsKey(x.RemoteId.Value) && statuses[x.RemoteId.Value][0].HasValue;
                    x.ReceivedDate = !x.RemoteId.HasValue || !statuses.ContainsKey(x.RemoteId.Value) || !statuses[x.RemoteId.Value][0].HasValue ? null : statuses[x.RemoteId.Value][0];
                    // A client with no Medicaid number, or one not found in common data, gets null
                    // info and empty eligibility and PA text.
                    x.CommonClientInfo = (string.IsNullOrEmpty(x.Medicaid) || !commonClients.ContainsKey(x.Medicaid)) ? null : commonClients[x.Medicaid];
                    x.EligibilityInfo = (string.IsNullOrEmpty(x.Medicaid) || !commonClients.ContainsKey(x.Medicaid)) ? string.Empty : commonClients[x.Medicaid].EligibilityInfo;
                    x.PAInfo = (string.IsNullOrEmpty(x.Medicaid) || !commonClients.ContainsKey(x.Medicaid)) ? string.Empty : commonClients[x.Medicaid].PAInfo;
                });

                // This only sets the flag to true; clients outside the active set keep whatever
                // value they had.
                newClients.Where(x => activeClientIds.Contains(x.ClientId)).ToList().ForEach(x => x.IsActiveNow = true);

                // The callback receives just the new clients, after the built-in details are set.
                LoadClientDetails?.Invoke(newClients);

                #endregion
            }

            var orderedResult = result.OrderBy(x => x.FullName).ToList();

            // Other filters.

            // 1. Apply text filter
            if (!string.IsNullOrEmpty(Search))
            {
                string upper = Search.ToUpper();
                // Matching ignores case because both sides are upper-cased, and removal only
                // touches this sorted copy, never the cache.
                orderedResult.RemoveAll(x => !x.FullName.ToUpper().Contains(upper));
            }

            return orderedResult;
        }

        public enum ActivityType
        {
            Active, Inactive, All
        }

        public delegate void LoadClientDetailsDelegate(List<ILocalClient> clients);

        /// <summary>
        /// Assumes grid rows are in the same order as the list; nothing changes when no id is given
        /// or the id is not in the list, and the scroll position is applied only after a match.
        /// </summary>
        public void SelectAndScroll(DataGridView grid, List<ILocalClient> list, int? selectedId = null, int? scroll = null)
        {
            if (selectedId.HasValue)
            {
                var result = list.Select((x, index) => new { Item = x, Index = index }).FirstOrDefault(x => x.Item.ClientId == selectedId.Value);
                if (result != null)
                {
                    foreach (DataGridViewRow row in grid.Rows)
                        row.Selected = false;
                    grid.Rows[result.Index].Selected = true;
                    if (scroll.HasValue) grid.FirstDisplayedScrollingRowIndex = scroll.Value;
                }
            }
        }
    }
}
