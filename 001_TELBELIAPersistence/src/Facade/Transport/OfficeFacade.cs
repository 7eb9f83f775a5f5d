/*
 * Holds a static Office list filled by Load and answers id lookups from it. Alongside that it
 * keeps fixed office ids, the set counted as EVNENIA centres, and display names for OfficeType
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;
using TELBELIA.DomainModel.Transport;
using DBMapper.Service;

namespace TELBELIA.Persistence.Facade.Transport
{
	public class OfficeFacade : BaseFacadeWC<Office>
	{
		static List<Office> all_;
		public const int TELBELIA = 1;
		public const int AsianHope = 2;
		public const int Nepali = 104;
		public const int Chinese = 508;
		/// <summary>
		/// Get reads all_ directly, so Load must run first; force refetches the list even when one
		/// is cached.
		/// </summary>
		public static void Load(IDbConnection conn, bool force = false)
		{
			if (all_ == null || force)
				all_ = Instance.List(conn);
		}
		public Office Get(uint officeId)
		{
			return Get((int)officeId);
		}
		/// <summary>
		/// Returns null when no loaded office has the id.
		/// </summary>
		public Office Get(int officeId)
		{
			return all_.FirstOrDefault(f => f.OfficeId == officeId);
		}

		public static int[] EVNENIACenters = { TELBELIA, AsianHope, Nepali, Chinese };

		static OfficeFacade instance_;
		public static OfficeFacade Instance
		{
			get
			{
				return instance_ ?? (instance_ = new OfficeFacade());
			}
		}
		static Dictionary<OfficeType, string> types_ = null;
		/// <summary>
		/// The names are built on first call; a type without an entry makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		public static string GetOfficeTypeName(OfficeType type)
		{
			if (types_ == null)
			{
				types_ = new Dictionary<OfficeType, string>();
				types_.Add(OfficeType.Unspecified, "Unspecified");
				types_.Add(OfficeType.EVNENIACenter, "EVNENIA Center");
				types_.Add(OfficeType.DOCTOR, "DOCTOR");
				types_.Add(OfficeType.HOSPITAL, "HOSPITAL");
			}
			return types_[type];
		}

		public OfficeFacade()
		{
		}

		public static bool IsEVNENIA(int officeId)
		{
			return EVNENIACenters.Contains(officeId);
		}
	}

}
