/*
 * Keeps an in-memory list of employees loaded from a local XML file, and can refresh that file
 * from the database. LoadFromCloud reads every employee through the base facade's List, writes
 * them as employee elements under a data root, then forces LoadFromXml to rebuild the list from
 * that file. The list is static state shared with SignFacade.SaveSign, so one of the two loaders
 * must run before All is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.CheckIn;
using System.IO;
using System.Xml;
using System.Security;
namespace TELBELIA.Persistence.Cloud.CheckIn
{
    public class EmployeeFacade : BaseFacade<Employee>
    {
        /// <summary>
        /// Stays null until a loader runs; each load replaces it with a new list instead of
        /// appending to the old one.
        /// </summary>
        private static List<Employee> list_ = null;
        public static List<Employee> All
        {
            get
            {
                return list_;
            }
        }

        /// <summary>
        /// Without force, a second call does nothing once the list exists. The list is reset before
        /// the file check, so a missing file leaves an empty list rather than null.
        /// </summary>
        public static void LoadFromXml(string path, bool force = false)
        {
            if (!force && list_ != null)
                return;
            list_ = new List<Employee>();
            if (File.Exists(path))
            {
                string xml = File.ReadAllText(path);
                // The whole file text is parsed as an element fragment; every employee element
                // found becomes one Employee, and unknown attributes are ignored.
                XmlTextReader reader = new XmlTextReader(xml, XmlNodeType.Element, null);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                while (reader.Read())
                {
                    if (reader.Name.ToLower() == "employee" && reader.NodeType == XmlNodeType.Element)
                    {
                        Employee em = new Employee();
                        for (int i = 0; i < reader.AttributeCount; i++)
                        {
                            reader.MoveToAttribute(i);
                            switch (reader.Name.ToLower())
                            {
                                case "ssn":
                                    em.SSN = reader.Value;
                                    break;
                                case "firstname":
                                    em.FirstName = reader.Value;
                                    break;
                                case "lastname":
                                    em.LastName = reader.Value;
                                    break;
                                case "id":
                                    // Convert.ToInt32 throws on a non-numeric id, which stops the
                                    // load part way through.
                                    em.EmployeeId = Convert.ToInt32(reader.Value);
                                    break;
                            }
                        }
                        list_.Add(em);
                    }

                }
                reader.Close();
            }
        }

        public static void LoadFromCloud(string path)
        {
            List<string> xmlContent = new List<string> { "<data>" };
            // Apostrophes in names become hyphens before escaping, so O'Neil is stored as O-Neil;
            // the SSN is only escaped.
            xmlContent.AddRange(Instance.List().Select(x => string.Format("<employee ssn='{0}' lastname='{1}' firstname='{2}' id='{3}'/>", SecurityElement.Escape(x.SSN), SecurityElement.Escape(x.LastName.Replace("'", "-")), SecurityElement.Escape(x.FirstName.Replace("'", "-")), x.EmployeeId)));
            xmlContent.Add("</data>");
            File.WriteAllLines(path, xmlContent);
            // Forcing the reload makes All match the file just written instead of keeping an
            // earlier list.
            LoadFromXml(path,true);
        }

    }
}
