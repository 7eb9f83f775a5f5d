using System;
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.CheckIn;
using System.IO;
using System.Security;
using System.Xml;

namespace TELBELIA.Persistence.Cloud.CheckIn {

    public class CheckInEmployeeFacade : BaseReadFacade<CheckInEmployee> {

        private static List<CheckInEmployee> list_;
        public static List<CheckInEmployee> All { get { return list_; } }


        /// <summary>
        /// Loads only once unless force is set. A missing file leaves All as an empty list. Element
        /// and attribute names are matched case-insensitively.
        /// </summary>
        public static void LoadFromXml(string path, bool force = false)    {

            if (!force && list_ != null)
                return;

            // The list is replaced before the file check, so a missing file empties All instead of
            // keeping the old entries.
            list_ = new List<CheckInEmployee>();
            if (File.Exists(path))
            {
                string xml = File.ReadAllText(path);

                // The Element context makes the reader parse the text as a fragment, not as a full
                // document.
                XmlTextReader l_xmldoc = new XmlTextReader(xml, XmlNodeType.Element, null);
                l_xmldoc.XmlResolver = null;

                while (l_xmldoc.Read()) // Read until end of file
                {
                    if (l_xmldoc.Name.ToLower() == "employee" && l_xmldoc.NodeType == XmlNodeType.Element)
                    {
                        CheckInEmployee ce = new CheckInEmployee();
                        for (int a = 0; a < l_xmldoc.AttributeCount; a++)
                        {
                            l_xmldoc.MoveToAttribute(a);
                            string attr = l_xmldoc.Name.ToLower();
                            switch(attr)
                            {
                                case "firstname":
                                    ce.FirstName = l_xmldoc.Value;
                                    break;
                                case "lastname":
                                    ce.LastName = l_xmldoc.Value;
                                    break;
                                case "id":
                                    // A non-numeric id throws here and stops the load, leaving All
                                    // with only the employees read so far.
                                    ce.EmployeeId = Convert.ToInt32(l_xmldoc.Value);
                                    break;
                            }

                        }
                        list_.Add(ce);
                    }
                }
                l_xmldoc.Close();
            }
        }


        public static void LoadFromCloud(string path)
        {

           List<string> list = new List<string>() { "<data>" };
           // Apostrophes become "-" before escaping, so "O'Brien" is written as "O-Brien" inside
           // the single-quoted attributes.
           list.AddRange(CheckInEmployeeFacade.Reader.List().Select(x => string.Format("<employee lastname='{0}' firstname='{1}' id='{2}'/>", SecurityElement.Escape(x.LastName.Replace( "'", "-" )), SecurityElement.Escape(x.FirstName.Replace( "'", "-" )), x.EmployeeId)));
           list.Add("</data>");

           File.WriteAllLines(path, list.ToArray());
            // Reload is forced so All matches the file just written, even if it was loaded before.
            LoadFromXml(path, true);

        }


    }

}
