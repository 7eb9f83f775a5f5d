/*
 * Validates a new-client entry form and then creates the client in the local store, in the cloud,
 * or in both, linking the two records by remote id. The caller passes the form controls to the
 * constructor, and the properties read those controls each time they are accessed, cleaning up the
 * masked and trimmed text. Validate is the single entry point. It clears the cached matches, then
 * runs the input checks, a cloud search, a local search and a decision step in that order, and
 * stops at the first failure with the reason in message. Each search leaves at most one matching
 * record in a private field, and the decision step combines them into the Result value that
 * selects the creation branch.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using LocalClientService = TELBELIA.Persistence.Facade.Common.LocalClientService;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TELBELIA.Persistence.Forms.Cloud.Common
{
    /// <summary>
    /// Holds only control references, the single matches found during Validate, and the outcome in
    /// Result and ResultClient, so one instance can be validated repeatedly.
    /// </summary>
    public class AddClientWidget
    {
        /// <summary>
        /// Control references supplied by the constructor. The getters below read from them on
        /// every access, and the searches may write found identifiers back into the two masked
        /// boxes.
        /// </summary>
        private MaskedTextBox medicaid_ = null;
        private MaskedTextBox ssn_ = null;
        private TextBox first_ = null;
        private TextBox last_ = null;
        private DateTimePicker dob_ = null;
        //
        public AddClientResult Result { get; set; }
        /// <summary>
        /// Parses SSN xxx-xx-xxxx into xxxxxxxxx.
        /// </summary>
        /// <param name="ssn"></param>
        /// <returns></returns>
        public static string ParseSSN(MaskedTextBox ssn)
        {
            // Removes prompt characters anywhere in Text, then trims spaces and dashes only from
            // the ends, so interior dashes present in Text stay. With prompt '_', "___-__-____"
            // becomes "--" and then an empty string, while "123-45-____" becomes "123-45".
            return ssn.Text.Replace(ssn.PromptChar.ToString(), "").Trim(new char[] { ' ', '-' });
        }
        /// <summary>
        /// medicaid_ is a widget for medicaid data (first field).
        /// SSNs is a widget for SSN number (second field).
        /// </summary>
        /// <param name="medicaid"></param>
        /// <param name="ssn"></param>
        /// <param name="teFirstName"></param>
        /// <param name="teLastName"></param>
        /// <param name="dtpDOB"></param>
        public AddClientWidget(MaskedTextBox medicaid, MaskedTextBox ssn, TextBox teFirstName, TextBox teLastName, DateTimePicker dtpDOB)
        {
            // Only references are stored, so the widget always sees what the user currently has in
            // the controls.
            medicaid_ = medicaid;
            ssn_ = ssn;
            first_ = teFirstName;
            last_ = teLastName;
            dob_ = dtpDOB;
        }
        /// <summary>
        /// Returns medicaid text box widget.
        /// </summary>
        public MaskedTextBox MedicaidBox
        {
            get
            {
                return medicaid_;
            }
        }
        /// <summary>
        /// Returns SSN text box widget.
        /// </summary>
        public MaskedTextBox SSNBox
        {
            get
            {
                return ssn_;
            }
        }
        /// <summary>
        /// Medicaid number, or null if it is empty.
        /// </summary>
        public string Medicaid
        {
            get
            {
                // An untouched box yields an empty string once prompt characters are removed, and
                // it is returned as null so the checks and the search receive null rather than an
                // empty value.
                string medicaid = medicaid_.Text.Replace(medicaid_.PromptChar.ToString(), "");
                if (String.IsNullOrEmpty(medicaid))
                    medicaid = null;
                return medicaid;
            }
        }
        /// <summary>
        /// SSN without separators.
        /// </summary>
        public string SSN
        {
            get
            {
                // Unlike Medicaid, an empty SSN comes back as an empty string, not null; the
                // checks below use IsNullOrEmpty so both cases are treated alike.
                return ParseSSN(ssn_);
            }
        }
        public DateTime DOB
        {
            get
            {
                // Only the date part is returned, so a picker value with a time component still
                // equals a stored date at midnight.
                return dob_.Value.Date;
            }
        }
        public string FirstName
        {
            get
            {
                // Surrounding whitespace is trimmed, so a name made only of spaces counts as empty
                // in ValidateData.
                return first_.Text.Trim();
            }
        }
        public string LastName
        {
            get
            {
                return last_.Text.Trim();
            }
        }
        //
        private Client remoteClient_ = null;
        /// <summary>
        /// Set only when the matching search finds exactly one record that agrees with the entered
        /// identifiers. Validate resets both fields to null before each run so a previous match
        /// cannot carry into the next decision.
        /// </summary>
        private ILocalClient localClient_ = null;
        /// <summary>
        /// Gets resulted client if it was created successfully.
        /// </summary>
        public ILocalClient ResultClient { get; set; }
        #region Validation.
        /// <summary>
        /// Validates general input data.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateData(ref string message)
        {
            // Checks run in a fixed order and only the first failing one sets message. At least
            // one of Medicaid or SSN is required, and a Medicaid that is present must be exactly
            // 12 characters and pass IsNumeric, so "12345" fails on length before the SSN is
            // looked at.
            bool result = true;
            if (String.IsNullOrEmpty(Medicaid) && String.IsNullOrEmpty(SSN))
            {
                result = false;
                message = "Both Medicaid and SSN are empty";
            }
            else if (!String.IsNullOrEmpty(Medicaid) && (Medicaid.Length != 12 || !Utils.text.IsNumeric(Medicaid)))
            {
                result = false;
                message = "Medicaid is incorrect";
            }
            else if (!String.IsNullOrEmpty(SSN) && !Utils.text.IsSSNFormat(SSN))
            {
                result = false;
                message = "SSN is incorrect";
            }
            else if (String.IsNullOrEmpty(dob_.CustomFormat.Trim()))
            {
                // The date is judged by the picker's CustomFormat rather than its Value: a custom
                // format that trims to empty is reported as a missing date of birth.
                result = false;
                message = "Date Of Birthday is empty";
            }
            else if (String.IsNullOrEmpty(FirstName) || String.IsNullOrEmpty(LastName))
            {
                result = false;
                message = "First or Last Name is empty";
            }
            return result;
        }
        /// <summary>
        /// Searches client in the cloud.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateRemoteClient(ref string message)
        {
            bool result = true;
            // Either argument may be null or empty here. Zero matches leaves result true with
            // remoteClient_ still null, so the decision step treats the client as unknown in the
            // cloud.
            List<Client> remoteClients = RemoteClientFacade.FindRemoteClients(Medicaid, SSN);
            // Several matches cannot be resolved automatically, so every match is listed in the
            // message and validation stops.
            if (remoteClients.Count > 1)
            {
                result = false;
                message = "WARNING!" +
                      "\nFound multiply clients in the cloud." +
                      "\nIt is serious error in the system." +
                      "\nCall to administrator immediatelly.\n" +
                      String.Join("\n", remoteClients.Select(c =>
                          String.Format("{0}, DOB:{1}, Medicaid:{2}, SSN: {3}", c.FullName, c.BirthDate,
                              c.Medicaid, c.SSNCode)));
            }
            else if (remoteClients.Count == 1)
            {
                // With one match, identifiers present on both sides must agree. A Medicaid
                // conflict is checked before an SSN conflict, and only after both are gaps on the
                // entered side filled from the cloud record.
                Client client = remoteClients.First();
                //redirect flow if found client is not equal to entered client.
                if (!String.IsNullOrEmpty(Medicaid) && !String.IsNullOrEmpty(client.Medicaid) &&
                    Medicaid != client.Medicaid)
                {
                    result = false;
                    message = "Found client in the cloud with same SSN but with another Medicaid Number. Please, fix your request and try again." +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.BirthDate,
                        client.Medicaid, client.SSNCode);
                }
                else if (!String.IsNullOrEmpty(SSN) && !String.IsNullOrEmpty(client.SSNCode) &&
                    SSN != client.SSNCode)
                {
                    result = false;
                    message = "Found client in the cloud with same Medicaid Number but with another SSN. Please, fix your request and try again." +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.BirthDate,
                        client.Medicaid, client.SSNCode);
                }
                else if (String.IsNullOrEmpty(Medicaid) && !String.IsNullOrEmpty(client.Medicaid))
                {
                    result = false;
                    message = "You did not specify Medicaid number, but we found some medicaid number in the cloud. If it is correct then try to add client again.\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.BirthDate,
                        client.Medicaid, client.SSNCode);
                    // Copying the cloud value into the box and failing lets the user see it and
                    // submit again. For example, if only an SSN was typed and the record also
                    // carries a Medicaid number, the first run fills the box and stops; on the
                    // next run the Medicaid property returns that value, the comparisons agree,
                    // and the else branch records the match.
                    medicaid_.Text = client.Medicaid;
                }
                else if (String.IsNullOrEmpty(SSN) && !String.IsNullOrEmpty(client.SSNCode))
                {
                    result = false;
                    message = "You did not specify SSN, but we found some SSN in the cloud. If it is correct then try to add client again.\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.BirthDate,
                        client.Medicaid, client.SSNCode);
                    // Same pattern for the SSN: the box is filled from the cloud record and the
                    // user must submit again.
                    ssn_.Text = client.SSNCode;
                }
                else
                    remoteClient_ = client; //saves existing client.
            }
            // remoteClient_ is assigned only in the final else, when no rule above fired, so any
            // failure leaves it null.
            return result;
        }
        /// <summary>
        /// Searches client in the local system.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateLocalClient(ref string message, LocalClientService service)
        {
            bool result = true;
            // Mirrors the cloud search against the local store through the supplied service, with
            // the same branch order. Here the found client's DOB is nullable and the fill-in
            // messages show only the full name.
            List<ILocalClient> localClients = service.FindLocalClients(Medicaid, SSN);
            if (localClients.Count > 1)
            {
                result = false;
                message = "WARNING!" +
                      "\nFound multiply clients in the system." +
                      "\nIt is serious error in the system." +
                      "\nCall to administrator immediatelly.\n" +
                      String.Join("\n", localClients.Select(c =>
                          String.Format("{0}, DOB:{1}, Medicaid:{2}, SSN: {3}", c.FullName, c.DOB,
                              c.Medicaid, c.SSN)));
            }
            else if (localClients.Count == 1)
            {
                ILocalClient client = localClients.First();
                //redirect flow if found client is not equal to entered client.
                if (!String.IsNullOrEmpty(Medicaid) && !String.IsNullOrEmpty(client.Medicaid) &&
                    Medicaid != client.Medicaid)
                {
                    result = false;
                    message = "Found client in the cloud with same SSN but with another Medicaid Number. Please, fix your request and try again." +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.DOB,
                        client.Medicaid, client.SSN);
                }
                else if (!String.IsNullOrEmpty(SSN) && !String.IsNullOrEmpty(client.SSN) &&
                    SSN != client.SSN)
                {
                    result = false;
                    message = "Found client in the cloud with same Medicaid Number but with another SSN. Please, fix your request and try again." +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", client.FullName, client.DOB,
                        client.Medicaid, client.SSN);
                }
                else if (String.IsNullOrEmpty(Medicaid) && !String.IsNullOrEmpty(client.Medicaid))
                {
                    result = false;
                    message = "You did not specify Medicaid number, but we found some medicaid number in the cloud. If it is correct then try to add client again.\n" +
                        client.FullName;
                    // Writes the local record's value into the form box and fails, so the next
                    // Validate sees it; the SSN branch below does the same for the SSN box.
                    medicaid_.Text = client.Medicaid;
                }
                else if (String.IsNullOrEmpty(SSN) && !String.IsNullOrEmpty(client.SSN))
                {
                    result = false;
                    message = "You did not specify SSN, but we found some SSN in the cloud. If it is correct then try to add client again.\n" +
                        client.FullName;
                    ssn_.Text = client.SSN;
                }
                else
                    localClient_ = client; //saves existing client.
            }
            // localClient_ is set only when exactly one local record matched without any rule
            // above firing.
            return result;
        }
        /// <summary>
        /// Main part of final validation. 
        /// </summary>
        /// <param name="message"></param>
        /// <settable name="remoteClient_"></param>
        /// <settable name="localClient_"></param>
        /// <returns></returns>
        private bool ValidateResult(ref string message)
        {
            bool result = true;
            // Result is reset first so that every path which does not choose an action leaves
            // None.
            Result = AddClientResult.None;
            // The four branches cover every combination of a cloud match and a local match being
            // present or absent.
            if (remoteClient_ != null && localClient_ != null) //yes in SVC and yes in local
            {
                message = "This client found both in your system and in the cloud, but records are conflicting:";
                // Null identifiers are compared as empty strings, ignoring case, so a null on one
                // side and an empty value on the other count as equal.
                if (!(remoteClient_.Medicaid ?? "").Equals(localClient_.Medicaid ?? "", StringComparison.CurrentCultureIgnoreCase))
                {
                    result = false;
                    message += "\n       medicaid numbers are different.";
                }
                if (!(remoteClient_.SSNCode ?? "").Equals(localClient_.SSN ?? "", StringComparison.CurrentCultureIgnoreCase))
                {
                    result = false;
                    message += "\n       SSN are different.";
                }
                // Fails when the local DOB is missing, or when any pair among the cloud date, the
                // local date and the entered DOB differs. The cloud BirthDate is compared to DOB
                // without taking its Date part, so a time component on it also counts as a
                // difference.
                if ((localClient_.DOB != null && (remoteClient_.BirthDate.Date != localClient_.DOB.Value.Date || remoteClient_.BirthDate != DOB || localClient_.DOB.Value.Date != DOB))
                    || (localClient_.DOB == null)) //in this case we do know more nither local client nor pretended client.
                {
                    result = false;
                    message += "\n       Dates of Birth are different.";
                }
                // The local record must point at this exact cloud record through RemoteId.
                if (localClient_.RemoteId != remoteClient_.ClientId)
                {
                    result = false;
                    message += "\n       Local client is not assigned to the cloud client.";
                }
                // Each failing check above appended its own line, so several differences can be
                // listed together before both records are shown.
                if (!result) //if result is false then all falsed conditions were upper set to false.
                {
                    message += String.Format("\nIn Cloud: {0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", remoteClient_.FullName, remoteClient_.BirthDate,
                        remoteClient_.Medicaid, remoteClient_.SSNCode);
                    message += String.Format("\nIn the system: {0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", localClient_.FullName, localClient_.DOB,
                        localClient_.Medicaid, localClient_.SSN);
                    message += "\nPlease, ask Administrator to resolve this conflict.";
                }
                else //If associated clients found then final validation is false.
                {
                    // Even with no conflict this branch fails, because the client already exists
                    // in both places. The message is replaced, which drops the conflict header set
                    // above.
                    message = "Client is already found in the system and in the cloud.\nYou should not create new one, use existing client and renroll him.";
                    message += String.Format("\nIn Cloud: {0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", remoteClient_.FullName, remoteClient_.BirthDate,
                        remoteClient_.Medicaid, remoteClient_.SSNCode);
                    message += String.Format("\nIn the system: {0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", localClient_.FullName, localClient_.DOB,
                        localClient_.Medicaid, localClient_.SSN);
                    result = false;
                }
            }
            else if (remoteClient_ != null && localClient_ == null) //yes in SVC and no local
            {
                // An exact DateTime comparison decides here. On a match the user is asked whether
                // to copy the cloud client into the local system.
                if (remoteClient_.BirthDate != DOB)
                {
                    message = "Client found in the cloud, but there is different Date of Birth:\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", remoteClient_.FullName, remoteClient_.BirthDate,
                        remoteClient_.Medicaid, remoteClient_.SSNCode);
                    message += "\nPlease, enter another DOB or ask administrator to fix data.";
                    result = false;
                }
                else
                {
                    message = "Client found in the cloud:\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", remoteClient_.FullName, remoteClient_.BirthDate,
                        remoteClient_.Medicaid, remoteClient_.SSNCode);
                    message += "\n\nWould you like to add this client into your system?";
                    DialogResult dres = MessageBox.Show(message, "Create client in the local system",
                        MessageBoxButtons.YesNo);
                    // The method returns true whatever the user answers. A No leaves Result at
                    // None, so Validate returns true without creating anything.
                    result = true;
                    Result = dres == DialogResult.Yes ? AddClientResult.CreateLocal : AddClientResult.None;
                }
            }
            else if (remoteClient_ == null && localClient_ != null) //no in SVC and yes local
            {
                // A positive RemoteId means the local record refers to a cloud record that the
                // search did not find. This is reported as a data error rather than offered for
                // creation.
                if(localClient_.RemoteId > 0) 
                {
                    result = false;
                    message = String.Format("Client found in your system, but not found in the cloud: REF# {0}", localClient_.RemoteId);
                    message += "\nIt is serious error. Please, ask Administrator to fix it.";
                    message += String.Format("\n{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", localClient_.FullName, localClient_.DOB,
                        localClient_.Medicaid, localClient_.SSN);
                }
                else if (localClient_.DOB != null && localClient_.DOB.Value.Date != DOB)
                {
                    // A missing local DOB does not count as a mismatch here; only a stored date
                    // that differs from the entered one fails.
                    message = "Client found in the local system, but there is different Date of Birth:\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", localClient_.FullName, localClient_.DOB,
                        localClient_.Medicaid, localClient_.SSN);
                    message += "\nPlease, enter another DOB or ask administrator to fix data.";
                    result = false;
                }
                else
                {
                    message = "Client found in the your system:\n" +
                        String.Format("{0}, DOB: {1:MM/dd/yyyy}, Medicaid: {2}, SSN: {3}", localClient_.FullName, localClient_.DOB,
                        localClient_.Medicaid, localClient_.SSN);
                    message += "You should find this client and reenroll him if it is nessessary.";
                    message += "Would you like to create this client in the cloud?";
                    DialogResult dres = MessageBox.Show(message, "Create client in the cloud",
                        MessageBoxButtons.YesNo);
                    // Both answers return true; only Yes selects CreateRemote.
                    if (dres == DialogResult.Yes)
                    {
                        Result = AddClientResult.CreateRemote;
                        result = true;
                    }
                    else
                    {
                        Result = AddClientResult.None;
                        result = true;
                    }
                }
            }
            else //no in SVC and no local
            {
                // Neither store knows the client, so both records are to be created from the form
                // values.
                Result = AddClientResult.CreateBoth;
                result = true;
            }
            return result;
        }
        #endregion //Validation.
        /// <summary>
        /// Validates input data.
        /// Searches client in the cloud and in local database.
        /// Returns true if search is ok.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Validate(ref string message, LocalClientService service)
        {
            // Clearing the cached matches first matters because the searches assign them only on a
            // clean single match, and ValidateResult reads whatever they hold.
            remoteClient_ = null;
            localClient_ = null;
            // Each stage runs only if the previous one succeeded, and the caller receives the
            // message of the stage that failed.
            bool validated = ValidateData(ref message); if (!validated) return validated;
            //
            validated = ValidateRemoteClient(ref message); if (!validated) return validated;
            //
            validated = ValidateLocalClient(ref message, service); if (!validated) return validated;
            //
            validated = ValidateResult(ref message); if (!validated) return validated;
            //try to create result
            if (Result == AddClientResult.CreateRemote)
            {
                // CreateRemote: the cloud client takes its names from the local record and its
                // identifiers from the form. Its birth date comes from the local record, falling
                // back to the entered DOB when that is null.
                Client createRemoteClient = new Client() {
                    FirstName = localClient_.FirstName,
                    LastName = localClient_.LastName,
                    LegalFirstName = localClient_.FirstName,
                    LegalLastName = localClient_.LastName,
                };
                createRemoteClient.Medicaid = String.IsNullOrEmpty(Medicaid) ? null : Medicaid;
                createRemoteClient.SSNCode = String.IsNullOrEmpty(SSN) ? null : SSN;
                createRemoteClient.BirthDate = localClient_.DOB ?? DOB;
                try
                {
                    // The saved client's ClientId is read afterwards. A positive id is copied to
                    // the local record's RemoteId and the local record is saved; otherwise
                    // validated keeps its true value and ResultClient is not assigned.
                    BaseFacade<Client>.Instance.Save(createRemoteClient);
                    if (createRemoteClient.ClientId > 0)
                    {
                        localClient_.RemoteId = createRemoteClient.ClientId;
                        validated = service.SaveLocalClient(localClient_);
                        ResultClient = validated ? localClient_ : null;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from either save becomes a false result with the exception text
                    // as the message.
                    validated = false;
                    message = ex.Message;
                }
            }
            else if (Result == AddClientResult.CreateLocal)
            {
                // CreateLocal: the local client is built from the cloud record. Its SSN falls back
                // to the entered SSN when the cloud record has none, and its RemoteId is set to
                // the cloud ClientId before saving.
                ILocalClient newLocalClient = service.CreateClient(
                    remoteClient_.FirstName,
                    remoteClient_.LastName,
                    String.IsNullOrEmpty(remoteClient_.Medicaid)? null : remoteClient_.Medicaid,
                    String.IsNullOrEmpty(remoteClient_.SSNCode) ? SSN : remoteClient_.SSNCode,
                    remoteClient_.BirthDate);
                newLocalClient.RemoteId = remoteClient_.ClientId;
                // Empty identifiers are stored as null rather than as empty strings.
                if (String.IsNullOrEmpty(newLocalClient.SSN))
                    newLocalClient.SSN = null;
                if (String.IsNullOrEmpty(newLocalClient.Medicaid))
                    newLocalClient.Medicaid = null;
                // This branch has no try block, so an exception from CreateClient or
                // SaveLocalClient reaches the caller of Validate.
                validated = service.SaveLocalClient(newLocalClient);
                ResultClient = validated ? newLocalClient : null;
            }
            else if (Result == AddClientResult.CreateBoth)
            {
                // CreateBoth: the local object is built first but saved only after the cloud save
                // yields a positive ClientId, so that it can carry that id as RemoteId.
                ILocalClient newLocalClient = service.CreateClient(
                    FirstName, LastName, Medicaid, SSN, DOB);
                Client createRemoteClient = new Client()
                {
                    FirstName = FirstName,
                    LastName = LastName,
                    LegalFirstName = FirstName,
                    LegalLastName = LastName,
                    Medicaid = String.IsNullOrEmpty(Medicaid) ? null : Medicaid, 
                    SSNCode = String.IsNullOrEmpty(SSN) ? null : SSN, 
                    BirthDate = DOB,
                };
                try
                {
                    BaseFacade<Client>.Instance.Save(createRemoteClient);
                    if (createRemoteClient.ClientId > 0)
                    {
                        newLocalClient.RemoteId = createRemoteClient.ClientId;
                        validated = service.SaveLocalClient(newLocalClient);
                        ResultClient = validated ? newLocalClient : null;
                    }
                }
                catch (Exception ex)
                {
                    validated = false;
                    message = ex.Message;
                }
            }
            // Returns false for the first failing stage, for an exception caught above, or for a
            // failed local save, and true otherwise. ResultClient is assigned only in the creation
            // branches, so a run that creates nothing leaves it unchanged.
            return validated;
        }
    }
}
