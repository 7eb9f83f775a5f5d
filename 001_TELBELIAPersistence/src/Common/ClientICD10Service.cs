/*
 * Converts lists of client ICD-10 codes to and from a comma-separated text form in which a leading
 * "-" marks a non-billing code. It can also attach the matching ICD10 records through ICD10Facade,
 * and FromString can run Preload on what it parses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Common {
    public static class ClientICD10Service {

        /// <summary>
        /// A null list is ignored. Otherwise all codes are preloaded in one batch, then each entry
        /// gets its record from Get.
        /// </summary>
        public static void Preload(ClientICD10[] list)
        {

            if (list != null)
            {

                ICD10Facade.Preload(list.Select(x => x.Code).ToList());
                foreach (ClientICD10 icd10 in list)
                    icd10.ICD10 = ICD10Facade.Get(icd10.Code);
            }

        }

        /// <summary>
        /// Example: A01 (billing) and B02 (non-billing) give "A01, -B02".
        /// </summary>
        public static string ToString(ClientICD10[] list)
        {
            string s = "";
            foreach (ClientICD10 icd10 in list)
            {
                if (s != "") s += ", ";

                if (!icd10.Billing)
                    s += "-";
                s += icd10.Code;
            }
            return s;
        }



        public static ClientICD10[] FromString(string s, bool preload = false)
        {
            // Commas, semicolons and spaces all separate codes, and empty pieces are dropped, so
            // "A01, -B02" yields two parts and null yields an empty array.
            string[] parts = (s ?? "").Split(new string[] { ",", ";", " " }, StringSplitOptions.RemoveEmptyEntries);

            List<ClientICD10> l = new List<ClientICD10>();
            foreach (string part in parts)
            {
                bool billing = true;

                string code = part;
                if (code.StartsWith("-"))
                {
                    billing = false;
                    code = code.Substring(1);
                }

                l.Add(new ClientICD10(code, billing));
            }

            if (preload)
                Preload(l.ToArray());
            return l.ToArray();
        }

        /// <summary>
        /// The match is exact and case-sensitive; the first matching index is returned, or -1 if
        /// none matches.
        /// </summary>
        public static int IndexOf(ClientICD10[] list, string code)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].Code == code)
                    return i;
            }
            return -1;
        }

    }

}
