/*
 * Wraps a CheckBoxListFilter control as a report filter over items of type T. The constructor
 * builds and labels the control, Load fills it from the LoadData callback, and SelectedItems reads
 * the checked entries back as T.
 */
using TELBELIA.Report.Filter.Controls;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace TELBELIA.Report.Filter
{
    public class CheckListFilter<T> : IReportFilter
    {
        public delegate List<T> LoadObjectsDelegate();

        private CheckBoxListFilter control_;

        public LoadObjectsDelegate LoadData { get; set; }

        bool loaded_ = false;

        public CheckListFilter(string displayMember, string title = null)
        {
            control_ = new CheckBoxListFilter();
            control_.DisplayMember = displayMember;
            // With no title, the type name is shown; for CheckListFilter<string> that is "String".
            control_.Title = title ?? typeof(T).Name;
        }

        private void SetData(List<T> data)
        {
            control_.SetData(data);
        }

        public List<T> SelectedItems
        {
            get
            {
                return control_.SelectedItems.Cast<T>().ToList();
            }
        }

        public Control Control
        {
            get
            {
                return control_;
            }
        }

        public void Load(bool force = false)
        {
            // Loads on the first call or when force is true. If LoadData is null, nothing is
            // loaded and loaded_ stays false, so a later call tries again.
            if (!loaded_ | force)
                if (LoadData != null)
                {
                    SetData(LoadData());
                    loaded_ = true;
                }
        }
    }
}
