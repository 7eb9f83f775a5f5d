using TELBELIA.DomainModel.Cloud;
using System;

namespace TELBELIA.DomainModel.Transport
{
    /// <summary>
    /// ok reports success of the call. time is the last run whatever its result, while last is the
    /// last successful one. DownloadFileRobotTask.FileInfo reads only file and time.
    /// </summary>
    public class RobotResponse : CloudBaseResponse
    {
        /// <summary>
        /// unique user id (NOT client id!)
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// serialized response
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// процесс прошел без ошибок и выполнен
        /// успех
        /// </summary>
        public bool ok { get; set; }

        /// <summary>
        /// last (previous) run
        /// </summary>
        public DateTime? time { get; set; }

        /// <summary>
        /// last successfull run
        /// </summary>
        public DateTime? last { get; set; }

        /// <summary>
        /// был ли файл загружен
        /// </summary>
        public bool file { get; set; }
    }
}
