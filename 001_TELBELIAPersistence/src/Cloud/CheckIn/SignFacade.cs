/*
 * Queues employee sign-ins and sign-outs as small XML files in a folder and later uploads them in
 * batches. SaveSign writes one file per sign, identifying the employee by the SSN taken from
 * EmployeeFacade.All. SendToCloud reads the files old enough to be complete, saves the parsed Sign
 * records through the base facade inside Transactor.Run, and then deletes the files it saved. The
 * time format MMddyyyyHHmmss is shared by writer and reader and must stay identical in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.CheckIn;
using System.IO;
using DBMapper.Service;
using System.Xml;
using System.Data;
using System.Security;

namespace TELBELIA.Persistence.Cloud.CheckIn
{
    public class SignFacade : BaseFacade<Sign>
    {
        public static void SaveSign(string signFolder, int employeeId, int type, string signature, int location)
        {
            // Requires EmployeeFacade.All to be loaded first; an id not found in it writes nothing
            // and reports nothing.
            Employee employee = EmployeeFacade.All.FirstOrDefault(x => x.EmployeeId == employeeId);
            if (employee != null)
            {
                // A GUID without dashes gives a 32-character hex file name, so separate signs get
                // separate files.
                string signFile = Path.Combine(signFolder,Guid.NewGuid().ToString().Replace("-","") + ".xml");
                // A time of 14:05:09 ends the time attribute with 140509, after the month, day and
                // four-digit year.
                string xmlContent = string.Format("<sign ssn='{0}' location='{1}' type='{2}' time='{3}'>{4}</sign>", SecurityElement.Escape(employee.SSN), location, type, DateTime.Now.ToString("MMddyyyyHHmmss"), SecurityElement.Escape(signature));
                File.WriteAllText(signFile, xmlContent);
            }
        }

        /// <summary>
        /// Returns null when the file is missing or its first node is not a sign element.
        /// </summary>
        public static Sign LoadFromFile(string path)
        {
            if (File.Exists(path))
            {
                Sign sign = null;
                string xml = File.ReadAllText(path);
                XmlTextReader reader = new XmlTextReader(xml,XmlNodeType.Element,null);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                while (reader.Read())
                {
                    if (reader.Name.ToLower() == "sign" && reader.NodeType == XmlNodeType.Element)
                    {
                        sign = new Sign();
                        for (int i = 0; i < reader.AttributeCount; i++)
                        {                            
                            reader.MoveToAttribute(i);
                            switch (reader.Name.ToLower())
                            {
                                case "ssn":
                                    sign.SSN = reader.Value;
                                    break;
                                case "location":
                                    // The integer is cast to the enum with no range check.
                                    sign.Location = (LocationType)Convert.ToInt32(reader.Value);
                                    break;
                                case "type":
                                    sign.Type = (SignType)Convert.ToInt32(reader.Value);
                                    break;
                                case "time":
                                    sign.SignTime = DateTime.ParseExact(reader.Value, "MMddyyyyHHmmss",null);
                                    break;
                            }
                        }
                        // The element's text content, read after the attributes, becomes the
                        // signature.
                        sign.Signature = reader.ReadString();                     
                    }
                    // The loop always stops after the first node, so only a sign element at the
                    // start of the text is parsed.
                    break;
                }
                reader.Close();
                return sign;
            }
            return null;
        }

        public static Dictionary<FileInfo, Sign> LoadAllFromFile(string folder, int delay)
        {
            Directory.CreateDirectory(folder);
            // Files written within the last delay seconds are skipped, e.g. with delay 30 a file
            // saved 10 seconds ago waits for a later run, so a file still being written is not
            // read.
            var files = new DirectoryInfo(folder).GetFiles().Where(f => f.LastWriteTime < DateTime.Now.AddSeconds(-delay));            
            Dictionary<FileInfo, Sign> signs = new Dictionary<FileInfo, Sign>();
            // Files that do not parse as a sign are left out of the result and therefore never
            // deleted by SendToCloud.
            foreach (var file in files)
            {
                var sign = LoadFromFile(file.FullName);
                if (sign != null)
                    signs[file] = sign;
            }
            return signs;
        }

        /// <summary>
        /// Deletes each listed file by its full path, with no existence check.
        /// </summary>
        public static void Delete(List<FileInfo> files)
        {
            foreach (var file in files)
                File.Delete(file.FullName);
        }

        /// <summary>
        /// Delete runs only after Save returns; if the save throws, Delete is skipped and the files
        /// remain for the next call.
        /// </summary>
        public static void SendToCloud(string signsFolder, int delay)
        {
            var signs = LoadAllFromFile(signsFolder, delay);
            if (signs.Any())
            {
                Transactor.Run(() => Instance.Save(signs.Values.ToList()));
                Delete(signs.Keys.ToList());                
            }
        }
    }
}
