/*
 * Exposes a date-range control as a report filter, reading From and To from the control every time
 * they are requested.
 */
using TELBELIA.Report.Filter.Controls;
using System;
using System.Windows.Forms;

namespace TELBELIA.Report.Filter
{
    public class IntervalFilter : IReportFilter
    {
        private TELBELIA.Report.Filter.Controls.IntervalFilter control_;

        public IntervalFilter()
        {
            control_ = new TELBELIA.Report.Filter.Controls.IntervalFilter();
        }

        public Control Control
        {
            get
            {
                return control_;
            }
        }

        public DateTime From
        {
            get
            {
                return control_.From;
            }
        }

        public DateTime To
        {
            get
            {
                return control_.To;
            }
        }

        /// <summary>
        /// There is nothing to fetch, so Load does nothing and force has no effect.
        /// </summary>
        public void Load(bool force = false)
        {
        }
    }
}
