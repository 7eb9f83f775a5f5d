/*
 * Placement and state of one signature on a page of a remote file. The Place strings hold the
 * positions for the signature, date, time, name and initials.
 */
using System;

namespace TELBELIA.DomainModel.Cloud
{
    public class RemoteFileSignature
    {
        public int PageNumber { get; set; }
        /// <summary>
        /// Nullable, so a signature row can exist with no remote user.
        /// </summary>
        public int? RemoteUserId { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public bool IsSigned { get; set; }
        public string Title { get; set; }
        public string SignPlace { get; set; }
        public string DatePlace { get; set; }
        public string TimePlace { get; set; }
        public string NamePlace { get; set; }
        public string InitialsPlace { get; set; }
    }
}
