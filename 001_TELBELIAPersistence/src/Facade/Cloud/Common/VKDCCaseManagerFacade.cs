/*
 * Looks up case managers in a list that is loaded once through the shared facade instance and then
 * kept in a static field, so every query filters in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
	public class VKDCCaseManagerFacade : BaseReadFacade<VKDCCaseManager>
	{

		public static List<VKDCCaseManager> GetByRemoteId(int remoteClientId)
		{
			return All.Where(x => x.RemoteId == remoteClientId).ToList();
		}
		public static VKDCCaseManager GetById(int? caseManagerId, string database)
		{
			if (caseManagerId == null) return null;
			// Compares database names case-insensitively by lowering both sides; if several rows
			// match, the first one is returned.
			return All.FirstOrDefault(x => x.CaseManagerId == caseManagerId && x.DB.ToLower() == database.ToLower());
		}

		static List<VKDCCaseManager> All
		{
			get
			{
				// Loads the list on first access only; later calls reuse the cached list, which
				// nothing here reloads.
				return all_ ?? (all_ = Instance.List());
			}
		}
		private static List<VKDCCaseManager> all_;

		protected static VKDCCaseManagerFacade Instance
		{
			get
			{
				return instance_ ?? (instance_ = new VKDCCaseManagerFacade());
			}
		}
		private static VKDCCaseManagerFacade instance_;

	}


}
