/*
 * Base type for cloud request objects. It carries an override URL and the user's identity, and it
 * can turn itself into a flat string dictionary by reflection.
 */
using System.Collections.Generic;

namespace TELBELIA.DomainModel.Cloud
{
    public abstract class CloudBaseRequest
    {
        public string OverrideUrl { get; set; }
        public string Username { get; set; }
        public string UserEMail { get; set; }

        /// <summary>
        /// Reads every public property of the runtime type, so subclass properties are included.
        /// Each key is the property name. A null value becomes an empty string, and any other value
        /// goes through ToString; for example, true becomes "True". Entries are written with the
        /// indexer rather than Add, so a repeated name overwrites the earlier entry instead of
        /// throwing.
        /// </summary>
        public virtual Dictionary<string, string> Serialize()
        {
            var res = new Dictionary<string, string>();
            foreach (var prop in GetType().GetProperties())
            {
                var val = prop.GetValue(this);
                res[prop.Name] = val==null ? "": val.ToString();
            }
            return res;
        }

    }
}
