using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using TELBELIA.DomainModel.Billing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// План клиент ухода
    /// </summary>
    public class ClientCarePlan
    {
        /// <summary>
        /// План можно заполнять (в него можно сохранять данные)
        /// </summary>
        public bool IsFillable { get; set; }
        public int ClientCarePlanId { get; set; }
        public int ClientId { get; set; }
        public DateTime Date { get; set; }
        public DateTime? ExpiredDate { get; set; }
        /// <summary>
        /// This uses the Billing ServiceType enum, while ClientICD and ClientSchedule keep
        /// ServiceTypeId as int?.
        /// </summary>
        public ServiceType ServiceTypeId { get; set; }
        public int DepartmentId { get; set; }
        public int SourceId { get; set; }
        public string SourceDb { get; set; }
        public string DoctorName { get; set; }
        /// <summary>
        /// для xml-файла
        /// </summary>
        public string SMI { get; set; }
        /// <summary>
        /// для xml-файла
        /// </summary>
        public string SYMP { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Когда клиент выгружен, сюда ставится id выгрузки чтобы запретить изменять план
        /// </summary>
        public string PublishId { get; set; }
        public virtual bool IsActive { get; set; }
        /// <summary>
        /// код расписания
        /// </summary>
        public int? DFormId { get; set; }
        public DForm DForm { get; set; }

        /// <summary>
        /// If schedule is on selected period
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public bool IsOn(DateTime from, DateTime to) {
            // Both ends are inclusive, and a null ExpiredDate means the plan never ends. A plan
            // starting on the 10th with no ExpiredDate is on for any range ending on or after the
            // 10th. If it expires on the 5th, it is off for a range starting on the 6th.
            return this.Date <= to && (!this.ExpiredDate.HasValue || this.ExpiredDate.Value >= from);
        }

        /// <summary>
        /// Preventive care 1 is in the care-1 DFormValue 
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetSchedule() {
            // A missing form gives an empty dictionary, never null, so callers can iterate without
            // checks.
            if (this.DForm == null)
                return new Dictionary<int, string>();

            string prefix = "care-";
            
            // The key is the number after "care-", so "care-3" becomes key 3. A suffix that is not
            // a number, or "care-" alone, makes Convert.ToInt32 throw. Codes that parse to the
            // same number, such as "care-1" and "care-01", make ToDictionary throw. A null Code
            // throws on StartsWith.
            return this.DForm.Values
                .Where(x => x.Code.StartsWith(prefix))
                .ToDictionary(x => Convert.ToInt32(x.Code.Substring(prefix.Length)), x => x.Value);
        }


        /// <summary>
        /// Опубликован (не может редактироваться)
        /// </summary>
        public virtual bool IsPublished
        {
            // Any non-empty PublishId counts as published. Null or empty means the plan is still
            // editable.
            get { return !String.IsNullOrEmpty(this.PublishId); }
        }

        /// <summary>
        /// Маппит поля для загрузки данных
        /// </summary>
        public class ClientCarePlanMap : BaseMap<ClientCarePlan>
        {
            public ClientCarePlanMap()
            {
                Table("telbelia_global.clientcareplan");
                Map(x => x.ClientCarePlanId).Identity();
                MapAll();
            }
        }
    }
}
