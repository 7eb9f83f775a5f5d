/*
 * Computes a per-unit pay rate, a billing modifier and a service subtype from a procedure code, a
 * unit count, a level and a service date. Each rate family has its own cutover dates, and the date
 * is turned into a version index for each family. These indexes pick the amount from small
 * per-code tables. Results are memoized in a static dictionary keyed by every input that affects
 * them, and Examples exposes the distinct rates cached so far.
 */
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Billing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Billing
{
    public static class PayRateFacade
    {
        /// <summary>
        /// Three cutover dates give four versions, matching the four entries in SFCGRates.
        /// </summary>
        static DateTime[] SFCGDates = new DateTime[] {
            new DateTime(2023, 4, 1),
            new DateTime(2023, 8, 11),
            new DateTime(2024, 7, 1)
        };
        static float[] SFCGRates = new float[] { 90.20f, 99.22f, 99.72f, 110.39f };

        static DateTime PCSVersion1Date = new DateTime(2014, 10, 1);
        static DateTime HDMVersion1Date = new DateTime(2014, 10, 1);
        static DateTime EVNENIAVersion1Date = new DateTime(2016, 7, 1);

        static DateTime PCSVersion2Date = new DateTime(2017, 11, 1);
        static DateTime HDMVersion2Date = new DateTime(2017, 11, 1);
        static DateTime EVNENIAVersion2Date = new DateTime(2018, 7, 1);

        static DateTime EVNENIAVersion3Date = new DateTime(2021, 7, 1);
        static DateTime PCSVersion3Date = new DateTime(2021, 7, 1);
        static DateTime HDMVersion3Date = new DateTime(2021, 7, 1);

        static DateTime PCSVersion4Date = new DateTime(2023, 8, 11);
        static DateTime HDMVersion4Date = new DateTime(2023, 8, 11);
        static DateTime EVNENIAVersion4Date = new DateTime(2023, 8, 11);

        static DateTime PCSVersion5Date = new DateTime(2024, 7, 1);
        static DateTime HDMVersion5Date = new DateTime(2024, 7, 1);
        static DateTime EVNENIAVersion5Date = new DateTime(2024, 7, 1);

        /// <summary>
        /// Counts how many cutover dates are on or before the date. For example, 2023-09-01 passes
        /// the first two dates, gives 2 and selects 99.72 in SFCGRates.
        /// </summary>
        static int GetRateVersion(DateTime date, DateTime[] rateDates)
        {
            int res = 0;
            foreach (DateTime d in rateDates)
            {
                if (date >= d)
                    res++;
            }
            return res;
        }

        private static Dictionary<string, PayRate> rates_ = new Dictionary<string, PayRate>();

        /// <summary>
        /// calculate true bypasses the cache for both reading and writing, so a fresh PayRate is
        /// built each time.
        /// </summary>
        public static PayRate Get(String cpt, UInt32 units, UInt32 adhlevel, DateTime date, string info = null, bool calculate = false)
        {
            // Each chain yields 0 before the family's first date and up to 5 on or after its
            // fifth. For example, 2022-01-01 falls before PCSVersion4Date, so pcsv is 3.
            int pcsv = (date < PCSVersion1Date ? 0 : (date < PCSVersion2Date ? 1 : (date < PCSVersion3Date ? 2 : (date < PCSVersion4Date ? 3 : (date < PCSVersion5Date ? 4 : 5)))));
            int adhv = (date < EVNENIAVersion1Date ? 0 : (date < EVNENIAVersion2Date ? 1 : (date < EVNENIAVersion3Date ? 2 : (date < EVNENIAVersion4Date ? 3 : (date < EVNENIAVersion5Date ? 4 : 5)))));
            int sfcgv = GetRateVersion(date, SFCGDates);
            int hdmv = (date < HDMVersion1Date ? 0 : (date < HDMVersion2Date ? 1 : (date < HDMVersion3Date ? 2 : (date < HDMVersion4Date ? 3 : (date < HDMVersion5Date ? 4 : 5)))));

            cpt = (cpt ?? "").ToUpper();
            // The key uses version numbers instead of the date itself, so all dates within one
            // rate period share a cache entry.
            var key = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}", units, adhlevel, cpt, pcsv, adhv, sfcgv, hdmv);

            if (rates_.ContainsKey(key) && !calculate)
                return rates_[key];

            var amountPerUnit = 0F;
            var modifier = "";
            var subType = ServiceSubType.Regular;
            
            // Zero units, an empty code or an unlisted code leave amount 0, no modifier and
            // Regular subtype, and that result is cached as well.
            if (units > 0 && cpt != "")
            {
                switch (cpt)
                {
                    case "S5101":
                        amountPerUnit = (new float[] { 30.27F, 31.78F, 33.37F, 36.71F, 36.89f, 50.14f })[adhv];
                        if (adhlevel == 2)
                        {
                            modifier = "TF";
                            amountPerUnit = (new float[] { 37.85F, 39.74F, 41.73F, 45.90F, 46.13f, 66.22f })[adhv];
                        }
                        break;
                    case "S5102":
                        // Levels other than 1 or 2 match neither branch, and the amount stays 0.
                        if (adhlevel == 1)
                            amountPerUnit = (new float[] { 50.45F, 52.97F, 55.62F, 61.18F, 61.49f, 82.49f })[adhv];
                        if (adhlevel == 2)
                        {
                            amountPerUnit = (new float[] { 63.07F, 66.22F, 69.53F, 76.48F, 76.86f, 108.23f })[adhv];
                            modifier = "TF";
                        }
                        break;
                    case "T1019":
                        // Up to 10 units (150 minutes at 15 per unit) get the regular rate; 11 or
                        // more get the lower TF rate, flagged as LTCRespite.
                        if (units * 15 <= 150)
                            amountPerUnit = (new float[] { 4.74F, 5.05f, 5.07f, 5.58f, 5.61f, 6.38f })[pcsv];
                        else
                        {
                            amountPerUnit = (new float[] { 4.21F, 4.49F, 4.51F, 4.96F, 4.98f, 5.52f })[pcsv];
                            modifier = "TF";
                            subType = ServiceSubType.LTCRespite;
                        }
                        break;
                    case "T1020":
                        amountPerUnit = SFCGRates[sfcgv];
                        modifier = "UK";
                        break;
                    case "T1021":
                        // At 30 per unit, the limit is 5 units. Both tables yield 0 from version 4
                        // on.
                        if (units * 30 <= 150)
                        {
                            amountPerUnit = (new float[] { 9.47F, 10.1F, 10.14F, 10.14F, 0, 0 })[pcsv];
                            modifier = "U1";
                        }
                        else
                        {
                            amountPerUnit = (new float[] { 8.41F, 8.98F, 9.02F, 9.02F, 0, 0 })[pcsv];
                            modifier = "TF";
                            subType = ServiceSubType.LTCRespite;
                        }
                        break;
                    case "S5170":
                        amountPerUnit = (new float[] { 6.58F, 6.58F, 6.74F, 7.41F, 7.45f, 8.15f })[hdmv];
                        break;
                    default:
                        break;
                }
            }

            var rate = new PayRate()
            {
                AmountPerUnit = amountPerUnit,
                Modifier = modifier,
                SubType = subType,
            };

            if (!calculate)
                rates_[key] = rate;

            return rate;
        }

        /// <summary>
        /// One cached PayRate for each distinct modifier and amount pair; it reflects only the
        /// lookups made so far without calculate.
        /// </summary>
        public static PayRate[] Examples {
            get {
                return rates_.Values.GroupBy(v => new {Modifier=v.Modifier, AmountPerUnit=v.AmountPerUnit}).Select(v => v.First()).ToArray();
            }
        }
    }
}
