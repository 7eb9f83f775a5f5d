/*
 * Loads the client list in steps and filters it by activity within a date window, by the user's
 * allowed groups and by a name search. The loaded clients_ and activities_ persist between calls,
 * so each LoadClients call fetches only clients not yet held, unless force clears both. Only the
 * newly fetched clients are enriched with package status, eligibility and PA data before being
 * handed to LoadClientDetails. Static helpers map eligibility and PA state to row colors, and
 * SelectAndScroll reselects a client in a grid.
 */
using System.Drawing;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common
{
	public class LocalClientListFilter
	{
		/// <summary>
		/// Called with just the newly fetched clients and the activities that belong to them.
		/// </summary>
		public delegate void LoadClientDetailsDelegate(List<ILocalClient> clients, List<ILocalClientActivity> activities = null);
		LoadClientDetailsDelegate loadClientDetails_ = null;
		public LoadClientDetailsDelegate LoadClientDetails { set { loadClientDetails_ = value; } get { return loadClientDetails_; } }
		public enum ActivityType { Active, Inactive, All }

		public ActivityType Activity { get; set; }
		public string Search { get; set; }
		public DateTime? From { get; set; }
		public DateTime? To { get; set; }
		/// <summary>
		/// Grows across calls; its ids become the exclusion list, so a client is fetched at most
		/// once until force clears it.
		/// </summary>
		List<ILocalClient> clients_ = new List<ILocalClient>();

        /// <summary>
        /// Service starts as null when no argument is given, and LoadClients calls it
        /// unconditionally, so it must be set before loading.
        /// </summary>
        public LocalClientListFilter(LocalClientService service = null)
		{
            Service = service;
            LoadIncomingPackagesStatus = true;
            LoadEligibilityAndPA = true;
        }

        public LocalClientService Service { get; set; }
        public bool LoadIncomingPackagesStatus { get; set; }
        public bool LoadEligibilityAndPA { get; set; }

        /// <summary>
        /// A null value means the activities are fetched again on the next LoadClients call.
        /// </summary>
        List<ILocalClientActivity> activities_ = null;

        public List<ILocalClient> LoadClients(bool force = false, int ? selectedId = null, bool keepScrolling = false)
        {
            // Time parts are dropped; with neither bound set, the window runs from today to 30
            // days later.
            DateTime start = From.HasValue ? From.Value.Date : DateTime.Today, end = To.HasValue ? To.Value.Date : DateTime.Today.AddDays(30);

            if (force)
            {
                activities_ = null;
                clients_.Clear();
            }

            if (activities_ == null)
                activities_ = Service.GetAllActivities();

            var activeClientIds = Service.GetActiveClientIds(activities_, start, end);
            var allowedGroupIds = Service.GetUserAllowedGroupIds() ?? new List<int>();
            List<ILocalClient> newClients = new List<ILocalClient>();

            var exceptedClientIds = clients_.Select(x => x.ClientId).Distinct().ToList();

            if (Activity == ActivityType.Active)
            {
                // Only active ids not yet loaded are requested, and an empty list skips the
                // service call entirely.
                var activeIds = activeClientIds.Where(x => exceptedClientIds.Contains(x) == false).ToList();
                if (activeIds.Any())
                    newClients = Service.GetSelectedClients(activeIds, allowedGroupIds);
                else
                    newClients = new List<ILocalClient>();
			}
            else if (Activity == ActivityType.Inactive)
            {
                // Inactive means neither loaded nor active in the window, so the active ids are
                // merged into the exclusion list.
                exceptedClientIds = exceptedClientIds.Union(Service.GetActiveClientIds(activities_, start, end)).Distinct().ToList();
                newClients = Service.GetAllClientsExcept(exceptedClientIds, allowedGroupIds);
            }
            else
                newClients = Service.GetAllClientsExcept(exceptedClientIds, allowedGroupIds);

            clients_.AddRange(newClients);

            var newClientIds = newClients.Select(x => x.ClientId).ToList();
			var remoteIds = newClients.Where(x => x.RemoteId.HasValue).Select(x => x.RemoteId.Value).ToList();
			// The filter runs over all accumulated clients, not just the new ones, so clients
			// cached under an earlier Activity setting are re-filtered by the current activity
			// ids.
			var activeClients = Activity == ActivityType.Active ? clients_.Where(x => activeClientIds.Contains(x.ClientId)).ToList()
																  : Activity == ActivityType.Inactive ? clients_.Where(x => !activeClientIds.Contains(x.ClientId)).ToList() 
																				: clients_.ToList();
            // Enrichment runs only for newly fetched clients; cached clients keep the values set
            // when they were loaded.
            if (newClients.Any())
            {
                // Remote clients are keyed by their ClientId and matched later against each local
                // RemoteId; when ids repeat, the first one is kept. If the flag is off, the map is
                // empty, so eligibility comes out as an empty string and 0.
                var remoteClients = LoadEligibilityAndPA ? Persistence.Facade.Cloud.Common.RemoteClientFacade.GetByIds(remoteIds, true).GroupBy(x => x.ClientId)
                                                                                                                .ToDictionary( x => x.Key, x => x.First())
                                                       : new Dictionary<int, Client>();
                var q = new Persistence.Common.ClientPAQuery( newClients.Where(x => !string.IsNullOrEmpty(x.Medicaid)).Select(x => x.Medicaid).ToList());

                // Each Medicaid number's PAs are sorted by ascending StartDate, so the
                // LastOrDefault below picks the latest one that has already started.
                var paList = LoadEligibilityAndPA ? Persistence.Common.ClientPAFacade.Instance.List(q).GroupBy(x => x.Medicaid).
                                                                                    ToDictionary(x => x.Key, x => x.OrderBy(d => d.StartDate).ToList())
                                                  : new Dictionary<string, List<DomainModel.Common.ClientPA>>();
                var activities = activities_.Where(x => newClientIds.Contains(x.ClientId)).ToList();
				// Per remote id, index 0 drives IsPackageReceived and ReceivedDate and index 1
				// drives IsPackageCompleted.
				var statuses = LoadIncomingPackagesStatus ? Service.LoadRemoteIncomingPackagesStatuses(remoteIds) : new Dictionary<int, DateTime?[]>();
				var hasNonAppliedPackages = LoadIncomingPackagesStatus ? new HashSet<int>( Service.HasNonAppliedPackages(remoteIds)) : new HashSet<int>();

				newClients.ForEach(x => {
					// A client with no RemoteId, or any client when package status loading is off,
					// is marked "APPLIED".
					x.AppliedPackages = x.RemoteId.HasValue && hasNonAppliedPackages.Contains(x.RemoteId.Value) ? "NOT APPLIED" : "APPLIED";
					x.IsPackageCompleted = (x.RemoteId.HasValue && statuses.ContainsKey(x.RemoteId.Value) ? (statuses[x.RemoteId.Value][1].HasValue) : false);
					x.IsPackageReceived = (x.RemoteId.HasValue && statuses.ContainsKey(x.RemoteId.Value)) ? statuses[x.RemoteId.Value][0].HasValue : false;
					x.ReceivedDate = x.RemoteId.HasValue && statuses.ContainsKey(x.RemoteId.Value) && statuses[x.RemoteId.Value][0].HasValue ? statuses[x.RemoteId.Value][0] : (DateTime?)null;

					x.EligibilityInfo = x.RemoteId.HasValue && remoteClients.ContainsKey(x.RemoteId.Value) ? remoteClients[x.RemoteId.Value].EligibilityInfo : string.Empty;
					x.EligibilityStatus = x.RemoteId.HasValue && remoteClients.ContainsKey(x.RemoteId.Value) ? remoteClients[x.RemoteId.Value].GetEligibilityStatus : 0;

					// For example, PAs starting 60 days ago, 10 days ago and 5 days ahead yield
					// the one from 10 days ago; a missing Medicaid number or no match gives null.
					x.LastPA = !(string.IsNullOrEmpty(x.Medicaid) || !paList.ContainsKey(x.Medicaid)) ?
									paList[x.Medicaid].LastOrDefault(p => p.StartDate <= DateTime.Today) : null;

					// The format indices put the provider name before the end date, giving "number
					// - provider - (MM/dd/yyyy)".
					x.PAInfo = x.LastPA == null ? "" : string.Format("{0} - {2} - ({1})", x.LastPA.PANumber, x.LastPA.EndDate.ToString("MM/dd/yyyy"), x.LastPA.ProviderName);
				});

				// Only sets the flag to true; it is never reset for clients outside the active
				// set.
				newClients.Where(x => activeClientIds.Contains(x.ClientId)).ToList().ForEach(x => x.IsActiveNow = true);

                LoadClientDetails?.Invoke(newClients, activities);
            }

            // The search is a case-insensitive substring match on FullName, and it trims only the
            // returned list, never clients_.
            var res = activeClients.OrderBy(x => x.FullName).ToList();

            if (!string.IsNullOrEmpty(Search))
            {
                string search = Search.ToUpper();
                res.RemoveAll(x => x.FullName.ToUpper().Contains(search) == false);
            }

            return res;
        }

        /// <summary>
        /// Unknown maps to white, and any value other than Active, Inactive or Unknown maps to
        /// yellow.
        /// </summary>
        public static Color GetEligiblityStatusColor(EligibilityStatus status)
        {
            Color color = Color.White;
            switch (status)
            {
                case EligibilityStatus.Active: color = Color.LightGreen; break;
                case EligibilityStatus.Inactive: color = Color.LightGray; break;
                case EligibilityStatus.Unknown: color = Color.White; break;
                default: color = Color.Yellow; break;
            }
            return color;
        }

        /// <summary>
        /// A null PA gives white; otherwise green or gray depending on whether it is active today.
        /// </summary>
        public static Color GetProviderStatusColor(DomainModel.Common.ClientPA pa)
        {
            Color color = Color.White;
            if (pa != null)
            {
                if (pa.IsActiveToday)
                    color = Color.LightGreen;
                else
                    color = Color.LightGray;
            }
            return color;
        }


        /// <summary>
        /// The client's position in list is used as the grid row index, so the grid rows must be in
        /// the same order as list. Nothing changes when selectedId is null or not found, and scroll
        /// is applied only when a row is selected.
        /// </summary>
        public void SelectAndScroll(DataGridView grid, List<ILocalClient> list, int? selectedId = null, int? scroll = null)
        {
			if( selectedId.HasValue)
            {
                var one = list.Select((x, index) => new { Item = x, Index = index }).FirstOrDefault(x => x.Item.ClientId == selectedId.Value);
                if (one != null)
                {
                    foreach (DataGridViewRow row in grid.Rows) row.Selected = false;
                    grid.Rows[one.Index].Selected = true;
                    if (scroll.HasValue) grid.FirstDisplayedScrollingRowIndex = scroll.Value;
                }
			}
		}
	}
}
