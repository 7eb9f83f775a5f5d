/*
 * Looks up ICD10 records and keeps every record it loads in a static cache keyed by code. The
 * overridden List fills that cache, so GetByStart, GetByName and single-code Get all add to it as
 * a side effect. Once a code has been loaded, Get by code answers it from the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Common;
using DBMapper;
using Utils.Misc;

namespace TELBELIA.Persistence.Common {

    public partial class ICD10Facade : BaseFacade<ICD10> {

        private static ICD10Facade instance_;
        private static ICD10Facade Instance
        {
            get
            {
                if (instance_ == null)
                    instance_ = new ICD10Facade();
                return instance_;
            }
        }


        private static Dictionary<string, ICD10> codes_;

        public static List<ICD10> GetByStart(string codeKey)
        {
            SQLQuery<ICD10> query = new SQLQuery<ICD10>().Where(x => x.Code.StartsWith(codeKey));
            return Instance.List(query);
        }

        /// <summary>
        /// A code that is not cached triggers a query. When nothing matches it returns null, and
        /// since nothing was cached the next call queries again.
        /// </summary>
        public static ICD10 Get(string code)
        {
            if (codes_ == null)
                codes_ = new Dictionary<string, ICD10>();

            if (codes_.ContainsKey(code)) 
                return codes_[code];

            SQLQuery<ICD10> query = new SQLQuery<ICD10>().Where(x => x.Code == code);
            return Instance.List(query).FirstOrDefault();

        }


        public static List<ICD10> Get(List<string> codes)
        {
            Preload(codes);
            return codes.Select(c => codes_[c]).ToList();
        }

        public static List<ICD10> GetByName(string txt)
        {
            SQLQuery<ICD10> query = new SQLQuery<ICD10>().Where(x => x.Name.Contains(txt));
            return Instance.List(query);
        }

        /// <summary>
        /// Only the first instance seen for a code is cached and given its FullName. Later rows
        /// with the same code are replaced in the result by that cached instance, so callers share
        /// one object per code and the result keeps the query's order.
        /// </summary>
        public override List<ICD10> List(SQLQuery<ICD10> query = null, params System.Linq.Expressions.Expression<Func<ICD10, object>>[] columns)
        {
            if (codes_ == null)
                codes_ = new Dictionary<string, ICD10>();

            List<ICD10> l = base.List(query, columns);

            List<string> codes = l.Select(x => x.Code).ToList();
            foreach (ICD10 icd10 in l)
            {
                if (!codes_.ContainsKey(icd10.Code))
                {
                    codes_[icd10.Code] = icd10;
                    icd10.FullName = GetFullName(icd10);
                }
            }

            return codes.Select(x => codes_[x]).ToList();
        }


        private static string GetFullName(ICD10 icd10)
        {
            return Utils.text.CharSpaceRight(icd10.PointCode, 10, ' ') + icd10.Name;
        }


    }
}
