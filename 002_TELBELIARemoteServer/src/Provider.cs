/*
 * Typed view of a provider row. Each property reads its named column through the DBItem getters,
 * and All loads the whole telbelia_global.provider table from the remote database once and then
 * keeps it.
 */
using System.Collections.Generic;
using System.Linq;

using Utils;
using CMN;

namespace TELBELIA.RemoteServer
{
    public class Provider : CMN.DBItem<Provider>
    {
        public int ProviderId   { get { return getInt("ProviderId"); } }
        public string Name      { get { return getString("Name"); } }
        public string Description{ get { return getString("Description"); } }
        public string Address   { get { return getString("Address"); } }
        public string Address2  { get { return getString("Address2"); } }
        public string City      { get { return getString("City"); } }
        public string State     { get { return getString("State"); } }
        public string Zip       { get { return getString("Zip"); } }
        public string REF       { get { return getString("REF"); } }
        public string MCD       { get { return getString("MCD"); } }
        public string NPI       { get { return getString("NPI"); } }
        public string BSE       { get { return getString("BSE"); } }

        /// <summary>
        /// Cache behind All, null until the first successful load.
        /// </summary>
        static List<Provider> providers { get; set; }
        /// <summary>
        /// If loading fails, this throws InvalidOperationException with the loader's error text and
        /// leaves the cache null, so the next access tries again. Once loaded, the list is never
        /// reloaded.
        /// </summary>
        public static List<Provider> All { get { if (providers == null) { var m = ""; providers = Manager.LoadRemote<Provider>("select * from telbelia_global.provider", null, ref m) ?? throw new System.InvalidOperationException(m); } return providers; } }
    }
}
