/*
 * Writes a File's Data to disk in a subfolder named by the first two characters of UniqueId;
 * FilePath builds the same path, so a written file can be found again.
 */
using System;
using DBMapper;
using TELBELIA.DomainModel.Personal;
using System.IO;
using File = TELBELIA.DomainModel.Personal.File;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class FileFacade : BaseFacade<File>
    {

        /// <summary>
        /// A backslash separator selects the fixed Windows path; otherwise the folder sits under
        /// local application data.
        /// </summary>
        static string destination = System.IO.Path.DirectorySeparatorChar == '\\' ? @"C:\kdcdata\docscan\staff_photo\empchart1" :
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "kdcdata/docscan/staff_photo/empchart1");

        public static string FilePath(File file)
        {
            return System.IO.Path.Combine(destination, file.UniqueId.Substring(0, 2), file.UniqueId);
        }

        /// <summary>
        /// Any failure, such as a UniqueId shorter than two characters, is reported as false rather
        /// than thrown.
        /// </summary>
        public static bool WriteFile(File file)
        {
            try
            {
                string fullDirPath = System.IO.Path.Combine(destination, file.UniqueId.Substring(0, 2));
                Directory.CreateDirectory(fullDirPath);

                string path = System.IO.Path.Combine(fullDirPath, file.UniqueId);
                System.IO.File.WriteAllBytes(path, file.Data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
