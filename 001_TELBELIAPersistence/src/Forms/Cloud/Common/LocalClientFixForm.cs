/*
 * Shows a remote Client record beside a local client, one grid row per field, and lets the user
 * copy a remote value onto the local object by clicking that row's button. The constructor stores
 * both objects, then FillClients builds the rows. Each row's Tag holds a ClientCompareField whose
 * CopyField delegate does the copy. A click on the action cell runs that delegate against the
 * stored remote_ and local_, then rebuilds the grid so the values and the "=" or "<<" markers
 * reflect the change. The SAVE button closes the form with DialogResult.OK.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using LocalClientService = TELBELIA.Persistence.Facade.Common.LocalClientService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace TELBELIA.Persistence.Forms.Cloud.Common
{
    public partial class LocalClientFixForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// The copy delegates read from remote_ and write to local_. FillClients reassigns both
        /// fields each time it runs.
        /// </summary>
        Client remote_ = null;
        ILocalClient local_ = null;
        LocalClientService service_ = null;
        public LocalClientFixForm(Client remote, ILocalClient local, LocalClientService service)
        {
            InitializeComponent();
            service_ = service;
            remote_ = remote;
            local_ = local;
            FillClients(remote_, local_);
        }

        /// <summary>
        /// Rows.Clear runs first, so calling this again after each copy replaces the rows rather
        /// than appending duplicates.
        /// </summary>
        public void FillClients(Client remote, ILocalClient local)
        {
            remote_ = remote;
            local_ = local;

            gvFields.Rows.Clear();


            List<ClientCompareField> list = new List<ClientCompareField>() {
                new ClientCompareField()
                {
                    // DOB is shown as MM/dd/yyyy text on both sides, and a null local DOB shows as
                    // an empty string. Sex copies the lookup key directly. Race and Marital Status
                    // hold a lookup Sort value on the local side: the local display searches that
                    // field's lookup list for the entry whose Sort matches, and the copy writes
                    // the Sort of the remote entry, or null if LookupFacade.Get finds none.
                    Field = "Medicaid",
                    RemoteValue = remote_.Medicaid,
                    LocalValue = local_.Medicaid,
                    CopyField=delegate(Client r, ILocalClient l) { l.Medicaid = r.Medicaid; }
                },
                new ClientCompareField()
                {
                    Field = "SSN",
                    RemoteValue = remote_.SSNCode,
                    LocalValue = local_.SSN,
                    CopyField=delegate(Client r, ILocalClient l) { l.SSN = r.SSNCode; }
                },
                new ClientCompareField()
                {
                    Field = "First Name",
                    RemoteValue = remote_.LegalFirstName,
                    LocalValue = local_.FirstName,
                    CopyField=delegate(Client r, ILocalClient l) { l.FirstName = r.LegalFirstName; }
                },
                new ClientCompareField()
                {
                    Field = "Last Name",
                    RemoteValue = remote_.LegalLastName,
                    LocalValue = local_.LastName,
                    CopyField=delegate(Client r, ILocalClient l) { l.LastName = r.LegalLastName; }
                },
                new ClientCompareField()
                {
                    Field = "Middle Name",
                    RemoteValue = remote_.LegalMiddleName,
                    LocalValue = local_.MiddleName,
                    CopyField=delegate(Client r, ILocalClient l) { l.MiddleName = r.LegalMiddleName; }
                },
                new ClientCompareField()
                {
                    Field = "DOB",
                    RemoteValue = remote_.BirthDate.ToString("MM/dd/yyyy"),
                    LocalValue = local_.DOB?.ToString("MM/dd/yyyy") ?? "",
                    CopyField=delegate(Client r, ILocalClient l) { l.DOB = r.BirthDate; }
                },
                new ClientCompareField()
                {
                    Field = "Sex",
                    RemoteValue = LookupFacade.GetValue(remote_.Sex),
                    LocalValue = LookupFacade.GetValue(local_.SexId),
                    CopyField=delegate(Client r, ILocalClient l) { l.SexId = r.Sex; }
                },
                new ClientCompareField()
                {
                    Field = "Race",
                    RemoteValue = LookupFacade.GetValue(remote_.Race),
                    LocalValue = LookupFacade.GetValues((int)LookupField.Race).FirstOrDefault(f=>f.Sort==local_.RaceId )?.Value,
                    CopyField=delegate(Client r, ILocalClient l) { l.RaceId =  LookupFacade.Get(r.Race)?.Sort; }
                },
                new ClientCompareField()
                {
                    Field = "Marital Status",
                    RemoteValue = LookupFacade.GetValue(remote_.Marital),
                    LocalValue = LookupFacade.GetValues((int)LookupField.Marital).FirstOrDefault(f=>f.Sort==local_.MaritalId )?.Value,
                    CopyField=delegate(Client r, ILocalClient l) { l.MaritalId =  LookupFacade.Get(r.Marital)?.Sort; }
                },

            };


            foreach (ClientCompareField field in list)
            {
                // Rows.Add returns the new row's index n, and each cell is then addressed by its
                // column's index and n.
                int n = gvFields.Rows.Add();
                gvFields[cField.Index, n].Value = field.Field;
                gvFields[cRemote.Index, n].Value = field.RemoteValue;
                gvFields[cLocal.Index, n].Value = field.LocalValue;

                DataGridViewButtonCell button = (DataGridViewButtonCell)gvFields[cAction.Index, n];
                // "<<" offers to copy from the Central Database column into the Local Client
                // column; "=" marks values already equal.
                button.Value = field.IsEqual ? "=" : "<<";
                // The row keeps its field object so the click handler can reach the matching copy
                // delegate.
                gvFields.Rows[n].Tag = field;

            }





        }

        private void gvFields_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report a RowIndex of -1, so header clicks are ignored.
            if (e.ColumnIndex == cAction.Index && e.RowIndex >= 0)
            {
                ClientCompareField field = gvFields.Rows[e.RowIndex].Tag as ClientCompareField;
                if (field != null)
                {
                    // Clicks on rows that already match, or on rows without a delegate, do
                    // nothing.
                    if (!field.IsEqual && field.CopyField != null)
                    {
                        field.CopyField(remote_, local_);
                        // Refilling re-reads local_, so the clicked row shows the copied value,
                        // and "=" if the two values now compare equal.
                        FillClients(remote_, local_);
                    }
                }
            }
        }


    }

}
