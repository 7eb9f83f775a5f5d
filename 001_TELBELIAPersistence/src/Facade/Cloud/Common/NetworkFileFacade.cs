/*
 * Moves files to and from a remote controller by form posts. Each public method fills a Request,
 * and a private helper turns its non-empty fields plus a staff auth code into name/value pairs and
 * posts them to a named action. Downloads split the reply into separate files. One WebClient,
 * created on first use, serves every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public static class NetworkFileFacade
    {
        /// <summary>
        /// Fields left null or empty are not posted, except Data, which uploads always send.
        /// </summary>
        public class Request
        {
            public string Authcode { get; set; }
            public string Section { get; set; }
            public string Subsection { get; set; }
            public string UID { get; set; }
            public string UIDList { get; set; }
            public string Data { get; set; }
        }

        /// <summary>
        /// Shared by all methods; each one creates it if it is still null.
        /// </summary>
        static System.Net.WebClient client_;

        /// <summary>
        /// Posts to SetNetworkFileData and ignores the reply body.
        /// </summary>
        private static void UploadFile(Request request)
        {
            if (client_ == null)
                client_ = new System.Net.WebClient();

            var values = new System.Collections.Specialized.NameValueCollection();
            values.Add("Authcode", CloudHttpService.AuthCode("staff"));
            if (!string.IsNullOrEmpty(request.Section)) values.Add("Section", request.Section);
            if (!string.IsNullOrEmpty(request.Subsection)) values.Add("Subsection", request.Subsection);
            if (!string.IsNullOrEmpty(request.UID)) values.Add("UID", request.UID);
            values.Add("Data", request.Data);

            var url = CloudHttpService.PrepareUrl(CloudHttpService.RemoteControllerUrl, "SetNetworkFileData");
            client_.UploadValues(url, values);
        }

        /// <summary>
        /// Posts to DeleteNetworkFileData; Subsection and Data are never sent here.
        /// </summary>
        private static void DeleteFile(Request request)
        {
            if (client_ == null)
                client_ = new System.Net.WebClient();

            var values = new System.Collections.Specialized.NameValueCollection();
            values.Add("Authcode", CloudHttpService.AuthCode("staff"));
            if (!string.IsNullOrEmpty(request.Section)) values.Add("Section", request.Section);
            if (!string.IsNullOrEmpty(request.UID)) values.Add("UID", request.UID);
            if (!string.IsNullOrEmpty(request.UIDList)) values.Add("UIDList", request.UIDList);

            var url = CloudHttpService.PrepareUrl(CloudHttpService.RemoteControllerUrl, "DeleteNetworkFileData");
            client_.UploadValues(url, values);
        }

        /// <summary>
        /// Returns the raw reply bytes, which callers pass to ReadFilesFromBytes to split into
        /// files.
        /// </summary>
        private static byte[] DownloadFiles(Request request)
        {
            if (client_ == null)
                client_ = new System.Net.WebClient();

            var values = new System.Collections.Specialized.NameValueCollection();
            values.Add("Authcode", CloudHttpService.AuthCode("staff"));
            if (!string.IsNullOrEmpty(request.Section)) values.Add("Section", request.Section);
            if (!string.IsNullOrEmpty(request.Subsection)) values.Add("Subsection", request.Subsection);
            if (!string.IsNullOrEmpty(request.UID)) values.Add("UID", request.UID);
            if (!string.IsNullOrEmpty(request.UIDList)) values.Add("UIDList", request.UIDList);

            var url = CloudHttpService.PrepareUrl(CloudHttpService.RemoteControllerUrl, "GetNetworkFileData");
            return client_.UploadValues(url, values);
        }

        /// <summary>
        /// Returns the first file of the reply, or null if the reply is empty or its first entry
        /// has length zero.
        /// </summary>
        public static byte[] GetCloudNetworkFile(string section, string uid, string subsection = null)
        {
            var request = new Request { Section = section, Subsection = subsection, UID = uid };
            var data = DownloadFiles(request);
            var files= ReadFilesFromBytes(data);
            return files.FirstOrDefault();
        }

        /// <summary>
        /// Posts to GetNetworkPlainFile and returns the reply as is, without splitting it by length
        /// prefixes.
        /// </summary>
        public static byte[] GetCloudPlainFile(string section, string uid, string subsection = null)
        {
            var request = new Request { Section = section, Subsection = subsection, UID = uid };
            if (client_ == null)
                client_ = new System.Net.WebClient();

            var values = new System.Collections.Specialized.NameValueCollection();
            values.Add("Authcode", CloudHttpService.AuthCode("staff"));
            if (!string.IsNullOrEmpty(request.Section)) values.Add("Section", request.Section);
            if (!string.IsNullOrEmpty(request.Subsection)) values.Add("Subsection", request.Subsection);
            if (!string.IsNullOrEmpty(request.UID)) values.Add("UID", request.UID);

            var url = CloudHttpService.PrepareUrl(CloudHttpService.RemoteControllerUrl, "GetNetworkPlainFile");
            return client_.UploadValues(url, values);
        }

        public static void SaveCloudNetworkFile(string section, string uid, byte[] bb)
        {
                // Convert.ToBase64String throws on a null array, so bb must be set.
                var request = new Request 
                {
                    Section = section,
                    UID = uid, Data = Convert.ToBase64String(bb)
                };
                UploadFile(request);
        }

        public static void DeleteCloudNetworkFile(string section, string uid)
        {

            var request = new Request { Section = section, UID = uid };
            DeleteFile(request);
        }

        public static void DeleteCloudNetworkFile(string section, string[] uids)
        {

            // Ids are comma-joined, so {"a","b"} becomes "a,b"; an empty array gives an empty
            // string, which is then not posted.
            var request = new Request { Section = section, UIDList = string.Join(",", uids) };
            DeleteFile(request);
        }

        /// <summary>
        /// Returns one entry per file in reply order, with null for each zero-length entry.
        /// </summary>
        public static List<byte[]> GetCloudNetworkFileList(string section, string[] uids)
        {
            var request = new Request { Section = section, Subsection = null, UIDList = string.Join(",", uids) };
            var data = DownloadFiles(request);
            return  ReadFilesFromBytes(data);
        }


        /// <summary>
        /// Reads one entry at position: a 4-byte Int32 length in the machine's byte order, then
        /// that many bytes, and moves position past both. For example, bytes 03 00 00 00 41 42 43
        /// at position 0 give size 3, file 41 42 43 and new position 7.
        /// </summary>
        private static byte[] ReadFromBytes(byte[] data, ref int position)
        {
            var sizeB = data.Skip(position).Take(4).ToArray();
            var size = BitConverter.ToInt32(sizeB, 0);
            position += 4;

            // A length of zero yields null after moving past the prefix only.
            if (size == 0)
                return null;
            // If fewer than size bytes remain, Take returns only the bytes that are left.
            var file = data.Skip(position).Take(size).ToArray();
            position += size;
            return file;

        }

        /// <summary>
        /// Reads entries until position reaches the end of the data; an empty reply gives an empty
        /// list.
        /// </summary>
        private static List<byte[]> ReadFilesFromBytes(byte[] data)
        {
            int position = 0;
            var files = new List<byte[]>();
            while (position < data.Length)
            {
                files.Add(ReadFromBytes(data, ref position));
            }
            return files;
        }


        /// <summary>
        /// Posts only Section and Subsection, with no UID, and returns every entry of the reply.
        /// </summary>
        public static List<byte[]> GetCloudSubsectionFiles(string section, string subsection)
        {
            var request = new Request { Section = section, Subsection = subsection };
            var data = DownloadFiles(request);
            return ReadFilesFromBytes(data);

        }
    }
}
