/*
 * Holds the signed-in cloud user, their department and their signature in static properties loaded
 * by GetCurrentUser, and fetches user lists from the cloud service. Builds web page addresses,
 * which are either returned or opened with the system's default handler. Most pages use the
 * company domain from the current client application service. Employee pages and picture addresses
 * use the environment's main domain instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Cloud;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class RemoteUserFacade
    {
        /// <summary>
        /// Process-wide state that GetCurrentUser clears and then fills; it stays null until a
        /// lookup succeeds.
        /// </summary>
        public static RemoteUserInfo CurrentUser { get; set; }
        public static int? CurrentDepartmentId { get; set; }
        public static string CurrentDepartmentTitle { get; set; }
        public static System.Drawing.Image CurrentUserSignature { get; set; }

        /// <summary>
        /// A null email is sent as is; unlike GetCurrentUser, no department key is set and no
        /// static state changes.
        /// </summary>
        public static GetRemoteUsersResponse GetUsers(string email=null)
        {
            var req = new GetRemoteUsersRequest { UserEMail = email };
            return new CloudHttpService().Post<GetRemoteUsersResponse>(req, "GetUsers");
        }

        /// <summary>
        /// Sent as its integer value in the reporttype query parameter, so CarePathExpired gives
        /// reporttype=2.
        /// </summary>
        public enum ExpiredIncomingFormReportType
        {
            AppendixFExpired = 1,
            CarePathExpired = 2,
            MemberVersionExpired = 3
        }

        /// <summary>
        /// Opens the all-packages page for the current department, filtered to expired forms of the
        /// given report type.
        /// </summary>
        public static void OpenExpiredPackages(ExpiredIncomingFormReportType type, bool extendedView = false)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/DataForm/AllPackages?CurrentDepartment=true&reporttype={(int)type}&onlyexpired=true";
            // Process.Start with an https address hands it to the default handler, normally the
            // browser.
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenAllPackages()
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/DataForm/AllPackages?CurrentDepartment=true";
            System.Diagnostics.Process.Start(url);
        }
        /// <summary>
        /// Uses the environment's main domain, not the company domain; id 42 gives the query
        /// EmployeeId=42.
        /// </summary>
        public static void OpenEmployee(int id)
        {
            var domain = TELBELIA.Persistence.Environment.Current.MainDomain;
            string url = "https://" + domain + "/Employees/EmployeeDetails?EmployeeId=" + id.ToString();
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Only builds the picture address from the ssn and id; nothing is downloaded here.
        /// </summary>
        public static string EmployeePictureUrl(string ssn,int id)
        {
            var domain = TELBELIA.Persistence.Environment.Current.MainDomain;
            string url = "https://" + domain + "/Employees/GetPicture?ssn="+ssn+"&id=" + id.ToString();
            return url;
        }

        /// <summary>
        /// The pass value is appended as the id query parameter exactly as given.
        /// </summary>
        public static string ClientPictureUrl(string pass)
        {
            var domain = TELBELIA.Persistence.Environment.Current.MainDomain;
            string url = "https://" + domain + "/Client/GetPicture?id=" + pass;
            return url;
        }
        public static void OpenEmployeeList()
        {
            var domain = TELBELIA.Persistence.Environment.Current.MainDomain;
            string url = "https://" + domain + "/Employees";
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// The department type becomes the path prefix before Local, so PCS opens the PCSLocal
        /// page.
        /// </summary>
        public static void OpenClientsList(string DepartmentType)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/{DepartmentType}Local";
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Both the domain and the department type come from the current company, so the path
        /// follows that company's department.
        /// </summary>
        public static void OpenClient(int localClientId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            var DepartmentType = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.DepartmentType;
            string url= $"https://{domain}/{DepartmentType}Local/ClientDetails?ClientId={localClientId}"; 
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenPCSEmployee(int employeeId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/PCSLocal/EmployeeDetails?EmployeeId={employeeId}";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenPCSSVList(int clientId, int? visitId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            // A null visitId leaves visitId empty, so client 12 gives ClientId=12&visitId=.
            string url = $"https://{domain}/PCSLocal/SupervisoryVisitList?ClientId={clientId}&visitId={(visitId.HasValue?visitId.ToString():"")}";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenLetterList(int clientId, string departmentType)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/{departmentType}Local/LetterList?ClientId={clientId}"; 
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenAbsentLetterList(DateTime date, string departmentType)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            // The date is written as month/day/four-digit year; in this custom format the slash
            // becomes the current culture's date separator.
            string url = $"https://{domain}/{departmentType}Local/AbsentLetterList?date={date:MM/dd/yyyy}"; 
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenSVList(int clientId, string DepartmentType)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/{DepartmentType}Local/SupervisoryVisitList?ClientId={clientId}";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenMSRFList(int clientId, string DepartmentType)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/{DepartmentType}Local/MSRFList?ClientId={clientId}";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenEVNENIACarePlanList(int remoteClientId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/EVNENIALocal/ClientCarePlanList?ClientId={remoteClientId}";
            System.Diagnostics.Process.Start(url);
        }

        public static void DownloadPublishedForm(string publishId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            string url = $"https://{domain}/Common/OpenPublishedFile?publishId={publishId}";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenIncomingPackages(int? remoteClientId)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            // Opens nothing unless the id is above zero and a domain is set; a null id fails the
            // lifted comparison.
            if (remoteClientId>0 && !string.IsNullOrEmpty(domain))
            {
                var url = $"https://{domain}/DataForm/IncomingPackages?clientId={remoteClientId}";
                System.Diagnostics.Process.Start(url);
            }
        }

        public static void OpenChart(int? remoteClientId, int? packageId=null)
        {
            var domain = TELBELIA.Persistence.Facade.Common.ClientApplicationService.Current.Company.Domain;
            if (remoteClientId > 0 && !string.IsNullOrEmpty(domain))
            {
                var url = $"https://{domain}/DataForm/ChartPackages?clientId={remoteClientId}";
                // The package filter is added only for ids above zero; a null id fails the
                // comparison.
                if (packageId>0)
                    url+= $"&packageId={packageId}";
                System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// Fetches the user's signature image from the GetUserSignature action, with userId added
        /// to the authorized address. Errors from the download or from image decoding propagate to
        /// the caller.
        /// </summary>
        protected static System.Drawing.Image GetSignature(int remoteUserId, string username)
        {
            var service = new CloudHttpService();
            var url = service.AuthorizedUrl("GetUserSignature", username);
            url += "&userId=" + remoteUserId.ToString();
            System.Drawing.Image image = null;
            using (var wc = new System.Net.WebClient())
            {
                var data = wc.DownloadData(url);
                using (var stream = new System.IO.MemoryStream(data))
                {
                    // The decoded image is copied into a new Bitmap because Image.FromStream needs
                    // its stream open for the image's lifetime; the stream and the decoded image
                    // are both disposed here.
                    using (var streamImage = System.Drawing.Image.FromStream(stream))
                        image = new System.Drawing.Bitmap(streamImage);
                }
            }

            return image;
        }

        /// <summary>
        /// Runs the same lookup and discards the error text.
        /// </summary>
        public static bool GetCurrentUser(string email,string username, string departmentKey)
        {
            string error;
            return GetCurrentUser(email, username, departmentKey, out error);
        }

        public static bool GetCurrentUser(string email, string username, string departmentKey, out string error)
        {
            // All four statics are cleared first, so a failed or skipped lookup leaves no earlier
            // user behind.
            error = "";
            CurrentUser = null;
            CurrentUserSignature = null;
            CurrentDepartmentId = null;
            CurrentDepartmentTitle = null;
            // An empty or null email returns false without sending any request.
            if (!string.IsNullOrEmpty(email))
            {
                var req = new GetRemoteUsersRequest { UserEMail = email, DepartmentKey = departmentKey};
                var resp = new CloudHttpService().Post<GetRemoteUsersResponse>(req, "GetUsers",out error);
                if (resp.Ok)
                {
                    // The first returned user becomes current; the department id and title are
                    // kept even when the user list is empty.
                    CurrentUser = resp.Users.Any() ? resp.Users.First() : null;
                    CurrentDepartmentId = resp.DepartmentId;
                    CurrentDepartmentTitle = resp.DepartmentTitle;
                    if (CurrentUser!=null)
                    {
                        // The signature is fetched only when the user reports having one, with
                        // username used to authorize the download.
                        if (CurrentUser.HaveSignature)
                            CurrentUserSignature = GetSignature(CurrentUser.UserId, username);
                    }
                }
                // Returns the service's Ok flag, which can be true even when no user was found.
                return resp.Ok;
            }
            return false;
        }
    }

    /// <summary>
    /// Adds a department key to the base request; GetCurrentUser sets it, while GetUsers leaves it
    /// null.
    /// </summary>
    public class GetRemoteUsersRequest : CloudBaseRequest
    {
        public string DepartmentKey { get; set; }
    }

    public class GetRemoteUsersResponse : CloudBaseResponse
    {
        /// <summary>
        /// Starts as an empty list, so Any() has a list to test when nothing fills it.
        /// </summary>
        public List<RemoteUserInfo> Users = new List<RemoteUserInfo>();
        public int? DepartmentId { get; set; }
        public string DepartmentTitle { get; set; }
    }

    /// <summary>
    /// One cloud user as returned by GetUsers; HaveSignature decides whether GetCurrentUser
    /// downloads a signature.
    /// </summary>
    public class RemoteUserInfo
    {
        public int UserId { get; set; } 
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public bool HaveSignature { get; set; }
        public List<RoleInfo> Roles { get; set; } 
    }

    public class RoleInfo
    {
        public string Name { get; set; }
        public string Key { get; set; }
    }
}
