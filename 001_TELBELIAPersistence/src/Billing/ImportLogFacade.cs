/*
 * Keeps an in-memory cache of import logs, each holding a type, a covered date span and a record
 * date, and answers whether a date window has been imported recently. Load replaces the cache from
 * the database. Insert saves through the base facade but leaves the private cache alone, so Load
 * must run again before a new log counts. GetExpiredUpdates and LastUpdate read only the cache.
 */
using DBMapper;
using TELBELIA.DomainModel.Billing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TELBELIA.Persistence.Billing
{
	public class ImportLogFacade : BaseFacadeWC<ImportLog>
	{
		private static ImportLogFacade instance_;
		public static ImportLogFacade Instance => instance_ ?? (instance_ = new ImportLogFacade());

		public void Insert(IDbConnection conn, IDbTransaction tran,
			ImportLogType type, DateTime start, DateTime end)
		{
			var log = new ImportLog() { Type = type, StartDate = start, EndDate = end };
			Save(conn, tran, log);
		}

		public void Load(IDbConnection conn)
		{
			cache_.Clear();
			cache_.AddRange(List(conn, Query));
		}

		/// <summary>
		/// Joins overlapping or back-to-back spans one pair per pass until no pair joins, e.g. 1–10
		/// Jan and 11–20 Jan become 1–20 Jan with the earlier record date. Only the newly built
		/// spans are returned.
		/// </summary>
		private List<ImportLog> Merge(List<ImportLog> logs)
		{
			var copyLogs = logs.ToList();
			if (logs.Any())
			{
				while (true)
				{
					bool change = false;
					var deletedLogs = new List<ImportLog>();

					foreach (var log in copyLogs)
					{
						var mergeCandidate = copyLogs
							.FirstOrDefault(m => m != log && m.StartDate >= log.StartDate
							&& m.StartDate <= log.EndDate.AddDays(1) && m.EndDate > log.EndDate);

						if (mergeCandidate != null)
						{
							copyLogs.Add(new ImportLog()
							{
								Type = log.Type,
								StartDate = log.StartDate,
								EndDate = mergeCandidate.EndDate,
								DateRecord = log.DateRecord > mergeCandidate.DateRecord ?
									mergeCandidate.DateRecord : log.DateRecord
							});

							change = true;
							deletedLogs.Add(mergeCandidate);
							deletedLogs.Add(log);
							break;
						}
					}

					if (deletedLogs.Any())
						copyLogs.RemoveAll(deletedLogs.Contains);

					if (!change)
						break;
				}
			}

			// Input logs are dropped here, so the caller gets only the joined spans.
			return copyLogs.Where(m => !logs.Contains(m)).ToList();
		}

		/// <summary>
		/// Maps a type with no span covering the window to null, and a covered type whose newest
		/// record is older than yesterday to that date. Fresh types are left out.
		/// </summary>
		public Dictionary<ImportLogType, DateTime?> GetExpiredUpdates(DateTime from, DateTime to)
		{
			var lastUpdates = new Dictionary<ImportLogType, DateTime?>();
			foreach (ImportLogType type in Enum.GetValues(typeof(ImportLogType)))
			{
				var logs = cache_.Where(x => x.Type == type).ToList();
				// Adding joined spans lets adjacent imports together cover a window that none
				// covers alone.
				logs.AddRange(Merge(logs));
				logs = logs.Where(x => x.StartDate <= from && x.EndDate >= to).ToList();
				if (!logs.Any())
					lastUpdates[type] = null;
				else
				{
					var lastUpdate = logs.OrderBy(x => x.DateRecord).Last().DateRecord;
					if (lastUpdate < DateTime.Today.AddDays(-1))
						lastUpdates[type] = lastUpdate;
				}
			}

			return lastUpdates;
		}

		public DateTime? LastUpdate(DateTime from, DateTime to)
		{
			var log = cache_.Where(x => x.StartDate <= from && x.EndDate >= to)
				.OrderBy(x => x.DateRecord).LastOrDefault();
			return log?.DateRecord ?? null;
		}

		private List<ImportLog> cache_ = new List<ImportLog>();
	}
}
