/// <summary>
/// Contains constants of authentication roles.
/// </summary>
namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    /// <summary>
    /// These are consts, so other assemblies copy the string in at build time. Changing a value
    /// means rebuilding them too. Some member names and values differ: PrintToKDCDATA holds
    /// "PRINT_TO_KDCDATA" and EditMSRFVitalSigns holds "MSRF_VITAL". Search by the string value,
    /// not the member name, when tracing a role.
    /// </summary>
    public static class RoleConstants
    {
        /// <summary>
        /// Role for the administrator, who capable to do everything.
        /// </summary>
        public const string SuperAdmin = "SUPER_ADMIN";
        /// <summary>
        /// Role for the people, who can edit Lookups
        /// </summary>
        public const string DesktopAdmin = "DESKTOP_ADMIN";
        /// <summary>
        /// Role for the people, who capable to edit Client.
        /// </summary>
        public const string DepartmentAdmin = "DEP_ADMIN";

        /// <summary>
        /// Role for the people, who have access to edit contact information.
        /// </summary>
        public const string EditClientContacts = "EDIT_CLIENT_CONTACTS";

        /// <summary>
        /// Role for the people, who have access to edit address information.
        /// </summary>
        public const string EditClientAddresses = "EDIT_CLIENT_ADDRESSES";

        /// <summary>
        /// Role for the people, who have access to edit insurance information.
        /// </summary>
        public const string EditClientInsurance = "EDIT_CLIENT_INSURANCE";
        /// <summary>
        /// Role for the people, who have access to edit Emergency room information.
        /// </summary>
        public const string EditClientEmRoom = "EDIT_CLIENT_EM_ROOM";
        /// <summary>
        /// Role for the people, who have access to edit TB test information.
        /// </summary>
        public const string EditClientTBTest = "EDIT_CLIENT_TB_TEST";
        /// <summary>
        /// Role for the people, who have access to edit Nurse information.
        /// </summary>
        public const string EditClientNurse = "EDIT_CLIENT_NURSE";
        /// <summary>
        /// Role for the people, who have access to edit Hospital information.
        /// </summary>
        public const string EditClientHospital = "EDIT_CLIENT_HOSPITAL";
        /// <summary>
        /// Role for the people, who have access to edit Medication Profile for client.
        /// </summary>
        public const string EditMedicationProfile = "EDIT_MEDICATION_PROFILE";
        /// <summary>
        /// The constants from here to EditMSRF have no summary, so their string value is the only
        /// description.
        /// </summary>
        public const string EditLookups = "EDIT_LOOKUPS";
        public const string RN = "RN";
        public const string TELBELIANurse = "TELBELIA_NURSE";
        public const string EditAllergy = "EDIT_ALLERGY";
        /// <summary>
        /// The value has no EDIT_ prefix, unlike the other Edit* members.
        /// </summary>
        public const string EditMSRFVitalSigns = "MSRF_VITAL";
        public const string EditAPR = "EDIT_APR";
        public const string EVNENIAAttendance = "EVNENIA_ATTENDANCE";
        public const string EVNENIAClients = "EVNENIA_CLIENTS";
        public const string EditMSRF = "EDIT_MSRF";
        /// <summary>
        /// Role for the people, who have access to print data to the TELBELIAData share.
        /// </summary>
        public const string PrintToKDCDATA = "PRINT_TO_KDCDATA";
        /// <summary>
        /// Role for the people, who have access to edit payroll.
        /// </summary>
        public const string EditPayroll = "EDIT_PAYROLL";

    	public const string ViewPayroll = "VIEW_PAYROLL";
		/// <summary>
		/// Role for the people, who have access to edit rate of the client visit.
		/// </summary>
		public const string EditRate = "EDIT_RATE";
    	public const string TransportManager = "TRANSPORT_MANAGER";
    	public const string HRChart = "HR_CHART";
    }
}
