/*
 * Imports trip manifests from a CSV file. ParseCSV turns each data row into a Manifest by column
 * position through CSVMapping and gives every trip a date. SaveManifest then inserts trips with a
 * new LegId and rewrites matched trips whose fields differ. ImportCSV runs these two steps in that
 * order, and the order is required because saving looks up stored rows by each trip's Date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Transport;
using TELBELIA.Utilities;
using System.IO;
using TELBELIA.Persistence.DBMap;
using System.Linq.Expressions;
using System.Reflection;
using DBMapper.Service;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.Transport
{
	public partial class ManifestFacade : BaseFacadeWC<Manifest>
	{
		static ManifestFacade instance_;
		public static ManifestFacade Instance
		{
			get
			{
				return instance_ ?? (instance_ = new ManifestFacade());
			}
		}

		/// <summary>
		/// Order matters: entry n is filled from the n-th CSV column, so inserting or removing an
		/// entry shifts every later column.
		/// </summary>
		static Expression<Func<Manifest, object>>[] CSVMapping = {
			m => m.Status,
			m => m.PickupAddress,
			m => m.LegId,
			m => m.PickupTime,
			m => m.PickupNote,
			m => m.TripId,
			m => m.DropOffTime,
			m => m.Region,
			m => m.MemberName,
			m => m.Age,
			m => m.MemberId,
			m => m.PickupPhone,
			m => m.DropOffPhone,
			m => m.DropOffNote,
			m => m.TripType,
			m => m.Mobility,
			m => m.Escort,
			m => m.Attendance,
			m => m.CarSeat,
			m => m.EstimatedMiles,
			m => m.DropOffAddress,
			m => m.UnloadedMiles,
			m => m.SpecialRate
		};

		/// <summary>
		/// Lambdas typed to return object wrap value-type members in a Convert node, so the operand
		/// is unwrapped, while string members arrive as plain member access; any other body throws
		/// ArgumentException.
		/// </summary>
		static PropertyInfo getProperty(Expression<Func<Manifest, object>> property)
		{
			var me = property as LambdaExpression;
			if (me == null)
				throw new ArgumentNullException("method");

			MemberExpression ubody = null;
			if (me.Body.NodeType == ExpressionType.Convert)
			{
				ubody = (me.Body as UnaryExpression).Operand as MemberExpression;
			}
			else if (me.Body.NodeType == ExpressionType.MemberAccess)
			{
				ubody = me.Body as MemberExpression;
			}
			if (ubody == null)
				throw new ArgumentException("method");
			return ubody.Member as PropertyInfo;
		}

		/// <summary>
		/// Reads one field at position and moves position past its comma, or sets it to -1 when the
		/// line is done. A quoted field runs to the next quote, so commas inside it are kept: for
		/// a,"b,c", the calls return a, then b,c, then stop. When no closing quote or comma
		/// follows, the call returns null.
		/// </summary>
		static string extractValue(string text, ref int position)
		{
			if (text[position] == '"')
			{
				int post = text.IndexOf('"', position + 1);
				if (post < 0)
				{
					position = -1;
					return null;
				}

				var value = text.Substring(position, post - position + 1).Trim('"');
				position = post + 1 < text.Length ? post + 1 : -1;
				if (position >= 0 && position < text.Length && text[position] == ',')
					position = position + 1 < text.Length ? position + 1 : -1;
				return value;
			}
			else
			{
				int post = text.IndexOf(',', position);
				if (post < 0)
				{
					position = -1;
					return null;
				}
				var value = text.Substring(position, post - position);
				position = post + 1 < text.Length ? post + 1 : -1;
				return value;
			}
		}

		public static List<Manifest> ParseCSV(string path, IDbConnection conn)
		{
			// The first line is treated as a header and dropped.
			var lines = File.ReadAllLines(path).Skip(1).ToList();
			List<Manifest> list = new List<Manifest>();
			foreach (var line in lines)
			{
				List<string> rowValues = new List<string>();
				int position = 0;
				while (position >= 0)
					rowValues.Add(extractValue(line, ref position));
				Manifest trip = new Manifest();
				int cnt = 0;

				foreach (var expression in CSVMapping)
				{
					if (expression != null)
					{
						var prop = getProperty(expression);
						try
						{
							// Columns past the end of the row are read as empty strings.
							object value = rowValues.Count > cnt ? rowValues[cnt] : string.Empty;
							// Enum columns must hold integer text, and a null field gives
							// Convert.ToInt64 zero.
							if (prop.PropertyType.IsEnum)
								value = Enum.ToObject(prop.PropertyType, Convert.ToInt64(value));
							else if (value != null)
							{
								var objtype = prop.PropertyType;
								// Nullable properties convert to their underlying type, so "5"
								// becomes 5 for an int? property.
								if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
									objtype = Nullable.GetUnderlyingType(objtype);
								value = Convert.ChangeType(value, objtype);
							}
							prop.SetValue(trip, value, null);
						}
						catch (Exception)
						{
							// A cell that fails to convert leaves the property unset and is
							// appended to PickupNote with the property name and raw text, so the
							// row is still kept.
							trip.PickupNote += string.Format("\nImport Error: {0}\n{1}", prop.Name, rowValues.Count > cnt ? rowValues[cnt] : string.Empty);
						}
					}
					// This also advances for null entries, which keeps the columns aligned.
					++cnt;
				}
				trip.ParsedPickupTime = ParseDate(trip.PickupTime);
				trip.ParsedDropOffTime = ParseDate(trip.DropOffTime);
				list.Add(trip);
			}

			// Union removes duplicate dates, so the histogram holds each distinct date once, and
			// its last entry is the latest date in the file.
			var simpleList = list.Where(m => m.ParsedPickupTime.HasValue).Select(m => m.ParsedPickupTime.Value.Date)
							.Union(list.Where(m => m.ParsedDropOffTime.HasValue).Select(m => m.ParsedDropOffTime.Value.Date))
							.ToList();
			var histogram = simpleList.GroupBy(m => m).Select(m => new { NumberOfDays = m.Count(), Date = m.Key }).OrderBy(m => m.Date)
				.ToList();

			foreach (var trip in list)
			{
				// The pickup date wins over the drop-off date; a trip with neither takes the
				// latest file date, and if no row has a date the import throws.
				var date = trip.ParsedPickupTime ?? trip.ParsedDropOffTime;
				if (!date.HasValue && histogram.Any())
					date = histogram.Last().Date;
				if (!date.HasValue)
					throw new Exception(string.Format("Can't detect date of trip for {0} | {1} | {2}", trip.LegId, trip.PickupTime, trip.DropOffTime));
				trip.Date = date.Value.Date;
			}
			return list;
		}

		/// <summary>
		/// Fetches stored manifests for the trips' distinct dates, matches them by LegId, and
		/// splits trips into new ones to insert and matched ones whose fields differ; unchanged
		/// matches are not written.
		/// </summary>
		public static void SaveManifest(List<Manifest> trips, IDbConnection conn)
		{
			var importedTrips = GetByDates(conn, trips.Select(d => d.Date).Distinct().ToList());

			var adding = new List<Manifest>();
			var changed = new List<Manifest>();
			foreach (var trip in trips)
			{
				var match = importedTrips.FirstOrDefault(f => f.LegId == trip.LegId);
				if (match == null)
					adding.Add(trip);
				else
				{
					trip.IsChanged = match.Region != trip.Region
					|| match.MemberId != trip.MemberId
					|| match.Age != trip.Age
					|| match.Attendance != trip.Attendance
					|| match.CarSeat != trip.CarSeat
					|| match.Date != trip.Date
					|| match.DropOffAddress != trip.DropOffAddress
					|| match.DropOffNote != trip.DropOffNote
					|| match.DropOffPhone != trip.DropOffPhone
					|| match.DropOffTime != trip.DropOffTime
					|| match.Escort != trip.Escort
					|| match.EstimatedMiles != trip.EstimatedMiles
					|| match.MemberName != trip.MemberName
					|| match.Mobility != trip.Mobility
					|| match.PickupAddress != trip.PickupAddress
					|| match.PickupNote != trip.PickupNote
					|| match.PickupPhone != trip.PickupPhone
					|| match.PickupTime != trip.PickupTime
					|| match.Region != trip.Region
					|| match.SpecialRate != trip.SpecialRate
					|| match.Status != trip.Status
					|| match.TripType != trip.TripType
					|| match.UnloadedMiles != trip.UnloadedMiles;

					if (trip.IsChanged)
						changed.Add(trip);
				}
			}
			// Both saves run inside one TransactorWC.Run call and share its connection and
			// transaction arguments.
			TransactorWC.InTranProcess process = (c, t) =>
			{
				SaverWC.FastSaveWithoutId(adding, c, t);
				SaverWC.FastInsertOnDuplicateUpdate(changed, c, t);
			};
			TransactorWC.Run(conn, process);
		}

		public static List<Manifest> ImportCSV(string path, IDbConnection conn)
		{
			var list = ParseCSV(path, conn);

			SaveManifest(list, conn);
			return list;
		}

		/// <summary>
		/// Uses DateTime.TryParse with the current culture; null, empty or unrecognised text yields
		/// null.
		/// </summary>
		public static DateTime? ParseDate(string value)
		{
			DateTime date;
			if (DateTime.TryParse(value, out date))
				return date;
			return null;
		}

		public static void Validate(List<Manifest> list)
		{

		}
	}
}
