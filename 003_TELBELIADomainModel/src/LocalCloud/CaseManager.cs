/*
 * Keeps a case manager's name and contact numbers in telbelia_global.casemanager. Info builds
 * display lines from them, adding each phone, fax or cell line only when that number is not empty.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class CaseManager
    {
        public int CaseManagerId { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }
        public string Fax { get; set; }

        public string PhoneExt { get; set; }
        public string FaxExt { get; set; }

        public string CellPhone { get; set; }

        /// <summary>
        /// Name is always the first entry, even when it is null. For Phone "555" with PhoneExt
        /// null, the text "Phone: 555()" becomes "Phone: 555". With PhoneExt "12" it stays "Phone:
        /// 555(12)".
        /// </summary>
        public string[] Info
        {
            get
            {
                var result = new List<string>();

                result.Add(Name);

                if (!String.IsNullOrEmpty(Phone))
                    result.Add(String.Format("Phone: {0}({1})", Phone, PhoneExt ?? "").Replace("()", "").Trim());

                if (!String.IsNullOrEmpty(Fax))
                    result.Add(String.Format("Fax: {0}({1})", Fax, FaxExt ?? "").Replace("()", "").Trim());

                if (!String.IsNullOrEmpty(CellPhone))
                    result.Add(String.Format("Cell: {0}", CellPhone));

                return result.ToArray();
            }
        }

        public class CaseManagerMap : BaseMap<CaseManager>
        {
            public CaseManagerMap()
            {
                Table("telbelia_global.casemanager");
                Map(x => x.CaseManagerId).Identity();
                MapAll();
            }
        }
    }
}
