/*
 * Holds a form record with its client, contact, location and shift data, plus a helper that picks
 * a shift's first visit day. Serialization is opt-in, so ToJSon writes only the members marked
 * JsonProperty. SOFShiftModel.DefaultFirstVisitDay works from the signing and schedule dates.
 * SOFModel.Mobilities supplies display labels for the mobility values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.DomainModel.Cloud.EVNENIA {
    [JsonObject(MemberSerialization.OptIn)]
    public class SOFShiftModel {
        /// <summary>
        /// WeekDays starts out as an empty list, which the helpers below treat as no weekday
        /// restriction.
        /// </summary>
        public SOFShiftModel() { WeekDays = new List<DayOfWeek>(); }

        [JsonProperty]
        public string Shift { get; set; }

        [JsonProperty]
        public bool Breakfast { get; set; }

        [JsonProperty]
        public bool Supper { get; set; }

        [JsonProperty]
        public TimeSpan Apointment { get; set; }

        [JsonProperty]
        public TimeSpan Return { get; set; }

        [JsonProperty]
        public DateTime FirstDay { get; set; }

        [JsonProperty]
        public List<DayOfWeek> WeekDays { get; set; }

        public int WeekDaysCount { get { return WeekDays == null ? 0 : WeekDays.Count; } }

        public string WeekDaysText {
            // Each weekday is cut to its first three letters and joined with spaces, so Monday,
            // Wednesday and Friday give "Mon Wed Fri".
            get { return WeekDays == null ? "" : string.Join(" ", WeekDays.Select(x => x.ToString().Substring(0, 3))); }
        }

        /// <summary>
        /// Steps forward from signed until five weekdays have passed; Saturdays and Sundays are
        /// skipped and not counted. A Wednesday signing lands on the next Wednesday, and a Saturday
        /// signing lands on Friday. A later schedule date overrides that result. The date then
        /// moves forward until it falls on one of WeekDays, so with Monday and Thursday a Wednesday
        /// becomes Thursday. If WeekDays is null or empty, the count check ends that loop at once.
        /// The time of day is kept from whichever date was chosen.
        /// </summary>
        public void DefaultFirstVisitDay(DateTime signed, DateTime schedule) {
            DateTime first = signed;
            int wdays = 5;
            while (wdays > 0) {
                first = first.AddDays(1);
                if (first.DayOfWeek != DayOfWeek.Saturday && first.DayOfWeek != DayOfWeek.Sunday) wdays--;
            }

            if (schedule > first) first = schedule;
 
            while (WeekDaysCount > 0 && !WeekDays.Contains(first.DayOfWeek)) {
                first = first.AddDays(1);
            }

            FirstDay = first;
        }
    }

  [JsonObject(MemberSerialization.OptIn)]
  public class SOFLocationModel {
    /// <summary>
    /// Static and shared by every caller. Nothing in this class fills it.
    /// </summary>
    public static List<SOFLocationModel> Locations = new List<SOFLocationModel>();
    /// <summary>
    /// Has no JsonProperty, so it is left out of JSON under opt-in serialization.
    /// </summary>
    public string Facility { get; set; }

    [JsonProperty]
    public string Address { get; set; }
    [JsonProperty]
    public string City { get; set; }
    [JsonProperty]
    public string Zip { get; set; }
    [JsonProperty]
    public string Phone { get; set; }
    [JsonProperty]
    public string State { get; set; }
    [JsonProperty]
    public string Name { get; set; }

    public string Description { get { return string.Format("{0} {1}, {2} {3}, ({4})", Address, City, State, Zip, Name); } }
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class SOFModel {
    private static Dictionary<SOFMobilityType, string> mobilities_;
    /// <summary>
    /// Has no JsonProperty, so ToJSon never writes it.
    /// </summary>
    public int? DataFormId { get; set; }

    public SOFModel() { Shifts = new List<SOFShiftModel>(); }
    [JsonProperty]
    public string ClientName { get; set; }
    [JsonProperty]
    public int RemoteId { get; set; }
    [JsonProperty]
    public DateTime DateSigned { get; set; }
    [JsonProperty]
    public DateTime ScheduleDate { get; set; }
    [JsonProperty]
    public string TransportProvider { get; set; }

    [JsonProperty]
    public SOFMobilityType Mobility { get; set; }

    [JsonProperty]
    public bool RoundTrip { get; set; }

    [JsonProperty]
    public SOFType Type { get; set; }

    [JsonProperty]
    public bool UsePublic { get; set; }

    [JsonProperty]
    public string WhyNotUsePublic { get; set; }

    [JsonProperty]
    public string ManagerName { get; set; }
    [JsonProperty]
    public string ManagerPhone { get; set; }
    [JsonProperty]
    public string ManagerFax { get; set; }
    [JsonProperty]
    public string Email { get; set; }
    [JsonProperty]
    public string Comment { get; set; }

    [JsonProperty]
    public string ClientPhone1 { get; set; }
    [JsonProperty]
    public string ClientPhone2 { get; set; }
    [JsonProperty]
    public string ClientAddress { get; set; }
    [JsonProperty]
    public string ClientRoom { get; set; }
    [JsonProperty]
    public string ClientCity { get; set; }
    [JsonProperty]
    public string ClientState { get; set; }
    [JsonProperty]
    public string ClientZip { get; set; }
    [JsonProperty]
    public string ClientRealAddress { get; set; }
    [JsonProperty]
    public string ClientRealRoom { get; set; }
    [JsonProperty]
    public string ClientRealCity { get; set; }
    [JsonProperty]
    public string ClientRealState { get; set; }
    [JsonProperty]
    public string ClientRealZip { get; set; }

    [JsonProperty]
    public string ClientMedicaid { get; set; }
    [JsonProperty]
    public string ClientBirthday { get; set; }
    [JsonProperty]
    public string ClientSex { get; set; }

    [JsonProperty]
    public string EmergencyName { get; set; }
    [JsonProperty]
    public string EmergencyPhoneH { get; set; }
    [JsonProperty]
    public string EmergencyPhoneC { get; set; }

    [JsonProperty]
    public string CaseManagerName { get; set; }
    [JsonProperty]
    public string CaseManagerPhone { get; set; }

    [JsonProperty]
    public bool IsCCSP { get; set; }
    [JsonProperty]
    public bool IsSource { get; set; }
    [JsonProperty]
    public bool IsPartDay { get; set; }

    [JsonProperty]
    public SOFLocationModel Location { get; set; }

    [JsonProperty]
    public List<SOFShiftModel> Shifts { get; set; }

    /// <summary>
    /// The dictionary is built on first access and reused after that. It holds labels for seven
    /// mobility values.
    /// </summary>
    public static Dictionary<SOFMobilityType, string> Mobilities {
      get {
        if (mobilities_ == null) {
            mobilities_ = new Dictionary<SOFMobilityType, string> { 
              {SOFMobilityType.Ambulatory, "Ambulatory"},
              {SOFMobilityType.WC, "W/C"},
              {SOFMobilityType.ElectricWheelchair,"Electric Wheelchair"}, 
              {SOFMobilityType.WheelchairTransferavble,"Wheelchair Transferavble"},  
              {SOFMobilityType.OversizedWheelchair, "Oversized wheelchair"}, 
              {SOFMobilityType.Stretcher, "Stretcher"}, 
              {SOFMobilityType.Escort, "Escort"}
            };
        }
        return mobilities_;
      }
    }

    /// <summary>
    /// Only members marked JsonProperty are written, including each Location and the Shifts list.
    /// DataFormId, WeekDaysCount, WeekDaysText and Description are not written.
    /// </summary>
    public string ToJSon() { return JsonConvert.SerializeObject(this); }
  }
}
