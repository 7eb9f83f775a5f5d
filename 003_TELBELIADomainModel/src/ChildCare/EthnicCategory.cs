/*
 * Lists ethnicity choices, each carrying display text through a Description attribute.
 */
using System.ComponentModel;

namespace TELBELIA.DomainModel.ChildCare
{
    public enum EthnicCategory
    {
        /// <summary>
        /// Zero is the enum's default, so an unset value reads as Unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,

        [Description("Hispanic or Latino")]
        Hispanic = 1,

        [Description("Not Hispanic or Latino")]
        NotHispanic = 2
    }
}
