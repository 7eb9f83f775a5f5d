/*
 * Generic report filter that shows a list of T in a single-choice drop-down control. The
 * constructor sets the display member and title, Load pulls items once through LoadData into
 * SetData, and Selected casts the control's current choice back to T.
 */
using TELBELIA.Report.Filter.Controls;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TELBELIA.Report.Filter
{
    public class DropDownFilter<T> : IReportFilter
    {
        public delegate List<T> LoadObjectsDelegate();

        private string display_;
        private ComboBox all_;
        private TELBELIA.Report.Filter.Controls.DropDownFilter control_;

        public LoadObjectsDelegate LoadData { get; set; }

        bool loaded_ = false;

        public DropDownFilter(string displayMember, string title = null)
        {
            control_ = new TELBELIA.Report.Filter.Controls.DropDownFilter();
            control_.DisplayMember = displayMember;
            control_.Title = title ?? typeof(T).Name;
        }

        public void SetData(List<T> data)
        {
            // Cast<Object>().ToList() builds a new list, so later changes to data do not reach the
            // control.
            control_.SetData(data.Cast<Object>().ToList(), null);
        }

        public T Selected
        {
            get
            {
                // The cast throws if the selection is not a T, or if it is null and T is a value
                // type.
                return (T)control_.SelectedItem;
            }
        }

        public System.Windows.Forms.Control Control
        {
            get
            {
                return control_;
            }
        }

        public void Load(bool force = false)
        {
            // Same rule as the other list filters: load once unless force is set, and retry later
            // while LoadData is null.
            if (!loaded_ | force)
                if (LoadData != null)
                {
                    SetData(LoadData());
                    loaded_ = true;
                }
        }
    }
}
