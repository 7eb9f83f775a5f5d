/*
 * One line of a ClientServicePlan, keyed back by ClientServicePlanId, whose weekly schedule is
 * stored in Weekdays as a bit mask and read or written as a DayOfWeek list through Days. Bit i
 * stands for (DayOfWeek)i, so Sunday is bit 0 and Saturday bit 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientServicePlanLine
    {
        public int ClientServicePlanLineId { get; set; }

        public int ClientServicePlanId { get; set; }

        public int Weekdays { get; set; }
        /// <summary>
        /// Mask per day in DayOfWeek order, 1 through 64.
        /// </summary>
        private int[] dayMaskList = { 1, (1 << 1), (1 << 2), (1 << 3), (1 << 4), (1 << 5), (1 << 6) };

        public List<DayOfWeek> Days
        {
            get
            {
                // A new list is built on each read, so adding to the returned list leaves Weekdays
                // unchanged.
                var ret = new List<DayOfWeek>();
                for (int i = 0; i < 7; i++)
                {
                    if ((Weekdays & dayMaskList[i]) > 0)
                        ret.Add((DayOfWeek)i);
                }
                return ret;
            }
            set
            {
                // Each day must appear at most once: Sum adds masks, so Monday and Wednesday give
                // 2 + 8 = 10, but Monday twice gives 4, which reads back as Tuesday; null sets 0.
                this.Weekdays = value == null ? 0 : value.Sum(v => dayMaskList[(int)v]);
            }
        }

        public DateTime? StartTime { get; set; }
        public int? Sort { get; set; }

        public int? Units { get; set; }

        public int? LineTypeId { get; set; }
        public string Shift { get; set; }
        public String Notes { get; set; }

        public class ClientServicePlanLineMap : BaseMap<ClientServicePlanLine>
        {
            public ClientServicePlanLineMap()
            {
                Table("telbelia_global.clientserviceplanline");
                Map(x => x.ClientServicePlanLineId).Identity();
                MapAll();
            }
        }
    }
}
