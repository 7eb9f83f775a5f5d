using System;

namespace TELBELIA.DomainModel.Transport
{
    public class DownloadFileRobotTask
    {

        /// <summary>
        /// execution time
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// unique user id (NOT client id!)
        /// </summary>
        public string UID { get; set; }


        /// <summary>
        /// ответ робота о последнем выполнении
        /// </summary>
        public RobotResponse Response { get; set; }

        public RobotTaskStatus Status { get; set; }

        /// <summary>
        /// This returns "File: NONE" when there is no response, no file, or no run time. Otherwise
        /// it shows Response.time, the last run, not the last successful one. The format is
        /// month-day-year with 24-hour time. The ':' separators follow the current culture.
        /// </summary>
        public string FileInfo
        {
            get {
                if (Response == null || !Response.file || !Response.time.HasValue)
                    return "File: NONE";

                return "File: " + Response.time.Value.ToString("MM-dd-yyyy HH:mm:ss");
            }
        }
    }
}
