/*
 * Keeps a local list of check-in children and queues their sign-ins and sign-outs as small XML
 * files before posting them to the database. LoadFromCloud queries the children view, writes them
 * to an XML file and reloads the static list from it, while LoadFromXml fills the list from such a
 * file without any query. SaveSignIn writes one file per event; SendSignsToCloud later reads
 * settled files, records visits, checkout times and check-ins, then deletes the files. All must be
 * loaded before SaveSignIn is called.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.CheckIn;
using TELBELIA.DomainModel.CheckIn.Childcare;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;

namespace TELBELIA.Persistence.CheckIn.Childcare
{
    public class ChildFacade : BaseFacade<Child>
    {
        /// <summary>
        /// Shared by every caller; stays null until LoadFromXml or LoadFromCloud runs.
        /// </summary>
        private static List<Child> list_;

        public static List<Child> Load()
        {
            // Children without a code are left out of both the query result and the file
            // LoadFromCloud writes.
            return Instance.List(new SQLQuery<Child>("childcare.vcheckinchildren").Where(x => x.Code != null && x.Code != ""));
        }

        public static void SaveSignIn(string folder, int childId, DateTime checkOutTime, SignInType type, int? pickupPersonId = null, string signature = null)
        {
            // Looks the child up in the cached list: a child missing from All writes nothing, and
            // an unloaded list makes this call throw.
            var ch = All.FirstOrDefault(x => x.Id == childId);
            if (ch != null)
            {
                // A dashless GUID gives each event its own 32-character file name, so signs do not
                // overwrite each other.
                var path = Path.Combine(folder, Guid.NewGuid().ToString().Replace("-", "") + ".xml");
                // Uses the same time format LoadFromFile parses, keeping seconds but not
                // milliseconds; a null pickup person is written as 0, which LoadFromFile turns
                // back into null.
                var line = $"<sign clientId='{ch.Id}' time='{checkOutTime.ToString("MMddyyyyHHmmss")}' type='{(int)type}' pickupId='{(pickupPersonId == null ? 0 : pickupPersonId.Value)}'>{signature ?? ""}</sign>";
                File.WriteAllText(path, line);
            }
        }

        public static void UpdateCheckoutTime(DateTime checkOutTime, Child ch)
        {
            ch.CheckOutTime = checkOutTime;
            // Names only the CheckOutTime column for the update, which is how SendSignsToCloud can
            // pass a Child carrying just an Id.
            Instance.Update(ch, x => x.CheckOutTime);
        }

        public static List<Child> All
        {
            get
            {
                return list_;
            }
        }

        public static void LoadFromXml(string path, bool force = false)
        {
            // Without force an already loaded list is kept; LoadFromCloud passes force to pick up
            // the file it has just written. A missing file leaves an empty list, not null.
            if (!force && list_ != null) return;
            list_ = new List<Child>();
            if (File.Exists(path))
            {
                var xml = File.ReadAllText(path);
                // The text is parsed as an element fragment; attribute names are matched
                // case-insensitively.
                var tr = new XmlTextReader(xml, XmlNodeType.Element, null);
                while (tr.Read())
                {
                    if (tr.Name.ToLower() == "child" && tr.NodeType == XmlNodeType.Element)
                    {
                        var ch = new Child();
                        for (var i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            switch (tr.Name.ToLower())
                            {
                                case "groupid":
                                    // Group 0 stands for no group, the same value LoadFromCloud
                                    // writes for a null group.
                                    ch.CurrentGroupId = tr.Value == "0" ? (uint?)null : Convert.ToUInt32(tr.Value);
                                    break;
                                case "msg":
                                    ch.Msg = tr.Value;
                                    break;
                                case "caps":
                                    // Only "1" sets Caps; any other value clears it.
                                    ch.Caps = tr.Value == "1";
                                    break;
                                case "code":
                                    ch.Code = tr.Value;
                                    break;
                                case "firstname":
                                    ch.FirstName = tr.Value;
                                    break;
                                case "lastname":
                                    ch.LastName = tr.Value;
                                    break;
                                case "id":
                                    ch.Id = Convert.ToUInt32(tr.Value);
                                    break;
                            }
                        }
                        list_.Add(ch);
                    }
                }
                tr.Close();
            }
        }

        public static void LoadFromCloud(string path)
        {
            var lines = new List<string> { "<data>" };
            // Apostrophes in names and messages become dashes before SecurityElement.Escape
            // escapes the remaining XML characters; the message also loses surrounding spaces and
            // line breaks.
            lines.AddRange(Load().Select(x => $"<child id='{x.Id}' lastname='{SecurityElement.Escape(x.LastName.Replace("'", "-"))}' firstname='{SecurityElement.Escape(x.FirstName.Replace("'", "-"))}' groupId='{(x.CurrentGroupId == null ? "0" : x.CurrentGroupId.Value.ToString())}' code='{SecurityElement.Escape(x.Code)}' caps='{(x.Caps ? 1 : 0)}' msg='{(x.Msg == null ? "" : SecurityElement.Escape(x.Msg.Replace("'", "-").Trim(' ', '\n', '\r')))}'/>"));
            lines.Add("</data>");
            File.WriteAllLines(path, lines.ToArray());
            LoadFromXml(path, true);
        }

        public static ChildSignData LoadFromFile(string path)
        {
            if (File.Exists(path))
            {
                ChildSignData data = null;
                var xml = File.ReadAllText(path);
                var tr = new XmlTextReader(xml, XmlNodeType.Element, null);
                while (tr.Read())
                {
                    if (tr.Name.ToLower() == "sign" && tr.NodeType == XmlNodeType.Element)
                    {
                        data = new ChildSignData();
                        for (var i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            switch (tr.Name.ToLower())
                            {
                                case "clientid":
                                    data.ClientId = Convert.ToInt32(tr.Value);
                                    break;
                                case "pickupid":
                                    data.PickupPersonId = tr.Value == "0" ? (int?)null : Convert.ToInt32(tr.Value);
                                    break;
                                case "time":
                                    data.Time = DateTime.ParseExact(tr.Value, "MMddyyyyHHmmss", null);
                                    break;
                                case "type":
                                    data.Type = (SignInType)Convert.ToInt32(tr.Value);
                                    break;
                            }
                        }
                        // The element text is the signature, empty when SaveSignIn had none.
                        data.Signature = tr.ReadString();
                    }
                    // Stops after the first node read, so the result is null unless the file
                    // starts with a sign element.
                    break;
                }
                tr.Close();
                return data;
            }
            // A file that does not exist also yields null.
            return null;
        }

        public static Dictionary<FileInfo, ChildSignData> LoadAllSignsFromFile(string folder, int delay)
        {
            Directory.CreateDirectory(folder);
            // Only files last written more than delay seconds ago are taken; with delay 5, a file
            // written 2 seconds ago waits for a later call.
            var files = new DirectoryInfo(folder).GetFiles().Where(f => f.LastWriteTime < DateTime.Now.AddSeconds(-delay));
            var data = new Dictionary<FileInfo, ChildSignData>();
            foreach (var f in files)
            {
                var d = LoadFromFile(f.FullName);
                // Files that yield no sign are left out, so they are not deleted either.
                if (d != null) data[f] = d;
            }
            return data;
        }

        public static void Delete(List<FileInfo> files)
        {
            foreach (var f in files) File.Delete(f.FullName);
        }

        public static void SendSignsToCloud(string signsFolder, int delay)
        {
            var signs = LoadAllSignsFromFile(signsFolder, delay);
            if (signs.Any())
            {
                Transactor.Run(() =>
                {
                    // Oldest files first, so a child's sign-in is applied before a later sign-out.
                    foreach (var s in signs.OrderBy(x => x.Key.LastWriteTime))
                    {
                        var sign = s.Value;
                        if (sign.Type == SignInType.SignIn)
                        {
                            // A sign-in records a visit for the calendar day of the sign time;
                            // CheckInFacade gets no pickup person or signature.
                            ChildVisitFacade.Create((uint)sign.ClientId, sign.Time.Date);
                            CheckInFacade.Create((uint)sign.ClientId, (uint)sign.Type, null, null);
                        }
                        else
                        {
                            // Any other type stamps the checkout time on a Child holding only the
                            // id.
                            UpdateCheckoutTime(sign.Time, new Child { Id = (uint)sign.ClientId });
                            // A missing or zero pickup id is passed as null, since null > 0 is
                            // false.
                            CheckInFacade.Create((uint)sign.ClientId, (uint)sign.Type, sign.PickupPersonId > 0 ? (uint)sign.PickupPersonId : (uint?)null, sign.Signature);
                        }
                    }
                });
                // Runs only after Transactor.Run returns, so if it throws the files stay for the
                // next call.
                Delete(signs.Keys.ToList());
            }
        }
    }
}
