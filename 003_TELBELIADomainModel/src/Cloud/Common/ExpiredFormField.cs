/*
 * Row describing a form field that is expired, empty or due, together with client, case manager,
 * form and package names. Description builds a message from Type, FieldTitle, Value and
 * ReceiveDate. The nested map calls only MapAll and names no table.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class ExpiredFormField
    {
        public string FormCode { get; set; }

        public ExpiredFormFieldType Type { get; set; }
        
        /// <summary>
        /// For Expired, a null Value gives "&lt;FieldTitle&gt; is empty". Otherwise it gives
        /// "&lt;FieldTitle&gt; is expired at" followed by Value as month/day/four-digit year. For
        /// Due, the date comes from ReceiveDate, not Value. Any other Type gives an empty string.
        /// </summary>
        public string Description
        {
            get
            {
                if (Type == ExpiredFormFieldType.Expired)
                {
                    if (!Value.HasValue)
                        return string.Format("{0} is empty", FieldTitle);
                    else
                        return string.Format("{0} is expired at {1}", FieldTitle, Value.Value.ToString("MM/dd/yyyy"));
                }
                else if (Type == ExpiredFormFieldType.Due)
                {
                    return string.Format("{0} due after {1}", FieldTitle, ReceiveDate.ToString("MM/dd/yyyy"));
                }
                else return "";
            }
        }
        public string ClientName { get; set; }
        public string CaseManagerName { get; set; }
        public string SourceName { get; set; }
        public int ClientId { get; set; }
        public DateTime ReceiveDate { get; set; }
        public DateTime? Value { get; set; }
        public string FieldTitle { get; set; }
        public string FormTitle { get; set; }
        public string PackageTitle { get; set; }
        public int FormId { get; set; }
        public int PackageId { get; set; }
        
        public class ExpiredFormFieldMap : BaseMap<ExpiredFormField>
        {
            public ExpiredFormFieldMap()
            {
                MapAll();
            }
        }
    }
}
