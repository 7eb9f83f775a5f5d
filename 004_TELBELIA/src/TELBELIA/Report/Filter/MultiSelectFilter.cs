/*
 * Report filter that lets the user pick several items of type T from a multi-select control. The
 * constructor creates and labels the control, Load fills it through the LoadData callback, and
 * AllItems and SelectedItems read its full and chosen lists back as T.
 */
using TELBELIA.Report.Filter.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TELBELIA.Report.Filter
{
    public class MultiSelectFilter<T> : IReportFilter
    {
        public delegate List<T> LoadObjectsDelegate();

        private TELBELIA.Report.Filter.Controls.MultiSelectFilter control_;

        public LoadObjectsDelegate LoadData { get; set; }

        bool loaded_ = false;

        /// <summary>
        /// Passes the given control straight through to the inner control, which the constructor
        /// has already created.
        /// </summary>
        public void SetFilterPanel(Control control)
        {
            control_.SetFilterPanel(control);
        }

        public MultiSelectFilter(string displayMember, string title = null)
        {
            control_ = new TELBELIA.Report.Filter.Controls.MultiSelectFilter();
            control_.DisplayMember = displayMember;
            control_.Title = title ?? typeof(T).Name;
        }

        public Control Control
        {
            get
            {
                return control_;
            }
        }

        private void SetData(List<T> data)
        {
            // Items are copied into a new list of object, so later edits to data are not seen by
            // the control.
            control_.SetData(data.Cast<Object>().ToList());
        }

        public List<T> SelectedItems
        {
            get
            {
                // Each read casts the selected items to T and builds a new list, so editing the
                // result leaves the control unchanged.
                return control_.SelectedItems.Cast<T>().ToList();
            }
        }

        public List<T> AllItems
        {
            get
            {
                return control_.AllItems.Cast<T>().ToList();
            }
        }

        public void Load(bool force = false)
        {
            // Loads on the first call or when forced. A null LoadData leaves loaded_ false, so a
            // later call can still load.
            if (!loaded_ | force)
                if (LoadData != null)
                {
                    SetData(LoadData());
                    loaded_ = true;
                }
        }
    }
}
