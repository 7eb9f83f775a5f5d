/*
 * Wraps one FTPService connection built from the current environment's cloud FTP host and
 * credentials. It uses that connection to upload byte arrays, optionally gzip-compressed, and to
 * download single files or whole folder trees to local disk. Open and Close manage the shared
 * connection. Send, CopyFolder and CopyFile use the connection as it stands, while SendAndClose
 * opens and closes it around its own write.
 */
using System;
using System.IO;
using Utils;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud
{
    public class CloudFTPService
    {
        /// <summary>
        /// Created once per service instance, so every method of the instance shares this
        /// connection and its open or closed state.
        /// </summary>
        FTPService ftp = new FTPService(Environment.Current.CloudFTPHost, Environment.Current.CloudFTPUsername, Environment.Current.CloudFTPPassword);

        public bool Open()
        {
            return ftp.Open();
        }

        public bool Close()
        {
            return ftp.Close();
        }

        /// <summary>
        /// Returns false without writing when Open fails; if Write throws, the connection is closed
        /// before the exception is rethrown.
        /// </summary>
        public bool SendAndClose(byte[] data, string filename, bool gzip)
        {
            bool success = ftp.Open();

            if (success)
            {
                try
                {
                    ftp.Write(gzip ? Utils.Pack.GZipCompress(data) : data, filename);
                }
                catch
                {
                    ftp.Close();
                    throw;
                }
            }

            // Close runs only after a successful open, and its result becomes the return value.
            success = success ? ftp.Close() : success;

            return success;
        }

        /// <summary>
        /// Neither opens nor closes the connection, so the caller must have called Open first and
        /// must call Close afterwards.
        /// </summary>
        public void Send(byte[] data, string filename, bool gzip)
        {
            ftp.Write(gzip ? Utils.Pack.GZipCompress(data) : data, filename);
        }

        public void CopyFolder(string folder, string destination, IProgressForm progress = null)
        {
            var list = ftp.Dir(folder);
            if (list.Any())
            {
                // For example, three listed entries give a range of 0 to 3, and the loop reports
                // 1, 2 and 3.
                progress?.Range(0, list.Count());
                int i = 0;

                Directory.CreateDirectory(destination);

                foreach (var item in list)
                {
                    progress?.Progress(++i);
                    try
                    {
                        var dest = destination + @"\" + Path.GetFileName(item);
                        ftp.SaveFile(dest, item);
                    }
                    catch
                    {
                        var dest = destination + @"\" + Path.GetFileName(item);
                        CopyFolder(folder + @"\" + Path.GetFileName(item), dest);
                    }
                }
            }
        }

        public void CopyFile(string sourcePath, string destinationPath)
        {
            var dir = Path.GetDirectoryName(destinationPath);
            Directory.CreateDirectory(dir);
            ftp.SaveFile(destinationPath, sourcePath);
        }
    }
}
