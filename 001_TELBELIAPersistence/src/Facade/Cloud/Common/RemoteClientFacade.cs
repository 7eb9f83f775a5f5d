/*
 * Static helpers that look up, validate, create and link central Client records against the local
 * clients handled by LocalClientService, showing WinForms dialogs along the way. Remote clients
 * are read through the facade's Instance and cached by ClientId in one shared static dictionary,
 * but the default force=true drops the cached entry so each such call goes back to the database.
 * Creating and editing go through ClientForm, whose Save callback writes the remote record first
 * and only then touches the local client. Adding a client is split into a UI-free classification
 * step and a step that acts on the resulting AddClientDialogResult.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class RemoteClientFacade : BaseFacade<Client>
    {
        /// <summary>
        /// Process-wide cache keyed by ClientId, shared by every caller of this class; entries are
        /// added only by GetById and removed by Reset or a forced GetById.
        /// </summary>
        static Dictionary<int, Client> clients_ = new Dictionary<int, Client>();

        /// <summary>
        /// Drops one cached client so the next GetById reloads it; a null id does nothing.
        /// </summary>
        public static void Reset(int? remoteId)
        {
            if(remoteId != null)
                clients_.Remove(remoteId.Value);
        }

        /// <summary>
        /// Delegates to GetByIds with the same force flag, so with the default every listed id is
        /// refetched rather than served from cache.
        /// </summary>
        public static void LoadList(List<int> remoteIds, bool force = true)
        {
            GetByIds(remoteIds, force);
        }
         
        /// <summary>
        /// Returns null for a null id without querying. With force=true (the default) the cache
        /// entry is removed first, so the lookup below always misses and hits the database; only
        /// force=false can return a cached instance.
        /// </summary>
        public static Client GetById(int? remoteId, bool force = true)
        {
            if (remoteId == null)
                return null;

            if (force)
                clients_.Remove(remoteId.Value);

            // Uses ContainsKey before indexing because the Dictionary indexer throws on a missing
            // key.
            var client = clients_.ContainsKey(remoteId.Value) ? clients_[remoteId.Value] : null;

            if (client == null)
            {
                // Only the first row matching the ClientId is used; a miss leaves the cache
                // untouched, so a not-found id is looked up again on every call.
                client = Instance.List(Instance.Query.Where(x => x.ClientId == remoteId.Value)).FirstOrDefault();

                if (client != null)
                    clients_[remoteId.Value] = client;
            }

            return client;
        }

        /// <summary>
        /// Chooses the filter by which identifiers are non-empty; when both are empty it returns a
        /// new empty list without touching the database, which callers rely on for the "nothing to
        /// search" case.
        /// </summary>
        public static List<Client> FindRemoteClients(string medicaid, string ssn)
        {
            var query = Instance.Query;

            if (!string.IsNullOrEmpty(medicaid) && !string.IsNullOrEmpty(ssn))
                query.Where(x => x.Medicaid == medicaid || x.SSNCode == ssn);
            else if (!string.IsNullOrEmpty(medicaid))
                query.Where(x => x.Medicaid == medicaid);
            else if (!string.IsNullOrEmpty(ssn))
                query.Where(x => x.SSNCode == ssn);
            else
                return new List<Client>();

            return Instance.List(query);
        }
        /// <summary>
        /// Validates, then persists through Instance.Save; any validation message or save exception
        /// is shown in a message box here and reported to the caller only as false, so callers
        /// should not show the same error again.
        /// </summary>
        static bool SaveRemoteClient(Client client)
        {
            var error = ValidateRemoteClient(client);

            if (!string.IsNullOrEmpty(error))
            {
                System.Windows.Forms.MessageBox.Show(error);
                return false;
            }

            try
            {
                Instance.Save(client);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Trims before measuring, so with the default minLength of 2 a value like " A " fails; the
        /// message says "is empty" even when the value is merely too short. On success error is
        /// reset to an empty string.
        /// </summary>
        static bool CheckIfStringIsNotEmpty(string name, string value, out string error, int minLength = 2)
        {
            error = string.Empty;

            if (string.IsNullOrEmpty(value) || value.Trim().Length < minLength)
            {
                error = $"{name} is empty";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string when the client is acceptable, otherwise the first failure in
        /// this order: null client, legal last name, legal first name, birth date.
        /// </summary>
        public static string ValidateRemoteClient(Client remoteClient)
        {
            string error = string.Empty;

            if (remoteClient == null)
            {
                error = "Client is null";
            }
            else if (!CheckIfStringIsNotEmpty("Legal Last Name", remoteClient.LegalLastName, out error))
            {
                return error;
            }
            else if (!CheckIfStringIsNotEmpty("Legal First Name", remoteClient.LegalFirstName, out error))
            {
                return error;
            }
            else if (remoteClient.BirthDate == DateTime.MinValue)
            {
                error = "Birthday is empty";
            }

            return error;
        }
        /// <summary>
        /// Returns null when the service lacks Create permission, when the dialog is closed without
        /// saving, or when the remote save fails; otherwise returns the local client built from the
        /// saved remote one.
        /// </summary>
        public static ILocalClient CreateClient(string medicaid, string ssn, Facade.Common.LocalClientService service)
        {
            var hasPermission = service.HasPermission(ClientEditPermission.Create);

            if (!hasPermission)
                return null;

            // The new client carries only the two identifiers; everything else is entered in the
            // form.
            var client = new Client()
            {
                Medicaid = medicaid,
                SSNCode = ssn,
            };

            // Captured by the Save callback below, so its value after ShowDialog reflects whether
            // a save succeeded.
            ILocalClient localClient = null;

            // EditAll is passed directly, so the form opens fully editable regardless of the
            // service's edit permissions; only Create was checked above.
            var form = new ClientForm(client, service, ClientEditPermission.EditAll);

            form.SetSaveTitle("Create Client");
            // The local client is built only after the remote save succeeds, so a failed save
            // leaves localClient null. It is not persisted here; callers such as EndClientAdding
            // save it afterwards.
            form.Save = (c) =>
            {
                var saved = SaveRemoteClient(c);

                if (saved)
                    localClient = service.ModifyLocalClient(c, null);
            };
            // Modal, so the captured localClient is final when this returns.
            form.ShowDialog();

            return localClient;
        }

        /// <summary>
        /// Refreshes the currently open editor, if any, with a freshly loaded client (force
        /// defaults to true); with no editor open nothing is loaded. A missing id passes null to
        /// FillClient.
        /// </summary>
        public static void ChangeEditingClient(int? remoteId)
        {
            if (ClientForm.EditForm != null)
            {
                var client = GetById(remoteId);

                ClientForm.EditForm.FillClient(client);
            }
        }

        /// <summary>
        /// Opens the editor modelessly and registers it as the single ClientForm.EditForm so
        /// ChangeEditingClient can retarget it; nothing opens when the remote client is not found.
        /// </summary>
        public static void EditClient(int? remoteId, Facade.Common.LocalClientService service, Action action, ILocalClient client)
        {
            var form = GetEditClientForm(remoteId, service, action, client);

            if (form != null)
            {
                ClientForm.EditForm = form;
                // Clears the static reference on close so ChangeEditingClient does not fill a
                // disposed form.
                ClientForm.EditForm.FormClosed += (s, ev) => ClientForm.EditForm = null;
                ClientForm.EditForm.TopMost = true;
                ClientForm.EditForm.Show();
            }
        }

        /// <summary>
        /// Loads the remote client fresh and builds a form limited to the service's current edit
        /// permissions; returns null when no remote client matches the id.
        /// </summary>
        static ClientForm GetEditClientForm(int? remoteId, Facade.Common.LocalClientService service, Action action, ILocalClient client)
        {
            var remoteClient = GetById(remoteId);

            if (remoteClient != null)
            {
                var form = new ClientForm(remoteClient, service, service.GetClientEditPermissions());

                // Save is wired only for EditAll or EditLocal; otherwise the form is returned
                // without a Save callback.
                if (service.HasAnyPermission(ClientEditPermission.EditAll, ClientEditPermission.EditLocal))
                {
                    form.SetSaveTitle("Save");
                    // Order matters: remote save, then copy into the passed local client, then
                    // save it locally, and run the caller's action only if that local save
                    // succeeds. A failed remote save stops the chain before the local client is
                    // modified.
                    form.Save = (c) =>
                    {
                        var saved = SaveRemoteClient(c);

                        if (saved)
                        {
                            service.ModifyLocalClient(c, client);
                            var savedLocal = service.SaveLocalClient(client);

                            if (savedLocal)
                                action();
                        }
                    };
                }

                return form;
            }
            else
                return null;
        }

        /// <summary>
        /// Links a local client to a central record, creating one if needed. Returns null with a
        /// non-empty error when input or identity checks fail, and null with an empty error when
        /// the user cancels a dialog or nothing can be found after creation.
        /// </summary>
        public static Client CreateRemoteClient(ILocalClient local, Facade.Common.LocalClientService service, out string error)
        {
            error = string.Empty;
            // An invalid Medicaid is silently dropped rather than reported: "12345678901" has 11
            // digits, becomes null here, and the method continues on the SSN alone if that is well
            // formed.
            var medicaid = !string.IsNullOrEmpty(local.Medicaid) && local.Medicaid.Length == 12 && text.IsNumeric(local.Medicaid) ? local.Medicaid : null;
            var ssn = !string.IsNullOrEmpty(local.SSN) && text.IsSSNFormat(local.SSN) ? local.SSN : null;

            // Checked in this order, so only the first problem is reported.
            if (medicaid == null && ssn == null)
            {
                error = "Both Medicaid number and SSN are invalid or empty. Please, fix them.";
                return null;
            }
            else if (local.DOB == null)
            {
                error = "Date of Birth is empty. Please, enter it.";
                return null;
            }
            else if (string.IsNullOrEmpty(local.LastName) || string.IsNullOrEmpty(local.FirstName))
            {
                error = "First or Last name is empty. Please, fix it.";
                return null;
            }
            // Cross-checks run only when both identifiers are usable; with one of them, these
            // checks are skipped entirely.
            if (medicaid != null && ssn != null)
            {
                // Department records (VKDCClient) with the same Medicaid count as conflicts only
                // if their SSN is well formed and differs, so malformed or empty department SSNs
                // are ignored.
                var departmentQuery = BaseReadFacade<VKDCClient>.Reader.Query.Where(x => x.Medicaid == medicaid);
                var conflicts = BaseReadFacade<VKDCClient>.Reader.List(departmentQuery).Where(x => text.IsSSNFormat(x.SSNCode) && ssn != x.SSNCode).ToList();

                if (conflicts.Any())
                {
                    error = "Another SSN found for this client in other departments. Somebody need to fix SSN.\n";
                    error += string.Join("\n", conflicts.Select(x => $"DB: {x.DB}, Medicaid: {x.Medicaid}, SSN: {x.SSNCode}"));
                    return null;
                }

                departmentQuery = BaseReadFacade<VKDCClient>.Reader.Query.Where(x => x.SSNCode == ssn);
                // The mirror check: same SSN with a different valid 12-digit numeric Medicaid
                // elsewhere; conflicting rows are listed in the error with their DB.
                conflicts = BaseReadFacade<VKDCClient>.Reader.List(departmentQuery).Where(x => !string.IsNullOrEmpty(x.Medicaid) && x.Medicaid.Length == 12 && text.IsNumeric(x.Medicaid) && medicaid != x.Medicaid).ToList();

                if (conflicts.Any())
                {
                    error = "Another Medicaid Number found for this client in other departments. Somebody need to fix Medicaid Number.\n";
                    error += string.Join("\n", conflicts.Select(x => $"DB: {x.DB}, Medicaid: {x.Medicaid}, SSN: {x.SSNCode}"));
                    return null;
                }

                // Only the first central client with this Medicaid is compared, and an empty SSN
                // on it is not a conflict.
                var query = Instance.Query.Where(x => x.Medicaid == medicaid);
                var client = Instance.List(query).FirstOrDefault();

                if (client != null && !string.IsNullOrEmpty(client.SSNCode) && client.SSNCode != ssn)
                {
                    error = "Client with same Medicaid Number, but with another SSN found in central client database.\nPlease, check if your SSN is correct and try again.\nOr call to administrator for assistance.";
                    return null;
                }

                // Same rule in the other direction: the first central client with this SSN
                // conflicts only if it has a different non-empty Medicaid.
                query = Instance.Query.Where(x =>  x.SSNCode == ssn);
                client = Instance.List(query).FirstOrDefault();

                if (client != null && !string.IsNullOrEmpty(client.Medicaid) && client.Medicaid != medicaid)
                {
                    error = "Client with same SSN, but with another Medicaid Number found in central client database.\nPlease, check if your Medicaid Number is correct and try again.\nOr call to administrator for assistance.";
                    return null;
                }
            }

            // Searches with the already validated values, so a dropped identifier is passed as
            // null and not used as a criterion.
            var remoteClient = FindRemoteClients(medicaid, ssn).FirstOrDefault();

            if (remoteClient == null)
            {
                // Legal and display names both start from the local names; the user can change
                // them in the form before saving.
                var newClient = new Client()
                {
                    Medicaid = medicaid,
                    SSNCode = ssn,
                    LegalLastName = local.LastName,
                    LegalFirstName = local.FirstName,
                    LegalMiddleName = local.MiddleName,
                    LastName = local.LastName,
                    FirstName = local.FirstName,
                    MiddleName = local.MiddleName,
                    BirthDate = local.DOB.Value
                };

                var form = new ClientForm(newClient, service, ClientEditPermission.EditAll);

                form.SetSaveTitle("Create Client");
                // Re-searches even when the save failed, so remoteClient is whatever now matches
                // the identifiers, possibly still null. On failure the user sees both
                // SaveRemoteClient's own message and this one.
                form.Save = (c) =>
                {
                    var saved = SaveRemoteClient(c);

                    if (!saved)
                    {
                        System.Windows.Forms.MessageBox.Show("Couldn't save client to central database. Plase, contact administrator.");
                    }

                    remoteClient = FindRemoteClients(medicaid, ssn).FirstOrDefault();
                };
                form.ShowDialog();
            }
            // Reached both for an existing match and after the creation dialog; the link is
            // written only when the fix form returns OK.
            if (remoteClient != null)
            {
                var fixForm = new LocalClientFixForm(remoteClient, local, service);

                if (fixForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The link is stored on the local client before saving it; the result of
                    // SaveLocalClient is not checked, so the remote client is returned even if
                    // that save fails.
                    local.RemoteId = remoteClient.ClientId;

                    service.SaveLocalClient(local);

                    return remoteClient;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows exactly the same validation, conflict checks, creation and linking flow as
        /// CreateRemoteClient, with the same null and empty-error meanings for cancellation.
        /// </summary>
        public static Client AssignRemoteClient(ILocalClient local, Facade.Common.LocalClientService service, out string error)
        {
            error = string.Empty;
            // As above: a Medicaid that is not exactly 12 numeric characters and an SSN failing
            // IsSSNFormat are treated as absent, not as errors.
            var medicaid = !string.IsNullOrEmpty(local.Medicaid) && local.Medicaid.Length == 12 && text.IsNumeric(local.Medicaid) ? local.Medicaid : null;
            var ssn = !string.IsNullOrEmpty(local.SSN) && text.IsSSNFormat(local.SSN) ? local.SSN : null;

            if (medicaid == null && ssn == null)
            {
                error = "Both Medicaid number and SSN are invalid or empty. Please, fix them.";
                return null;
            }
            else if (local.DOB == null)
            {
                error = "Date of Birth is empty. Please, enter it.";
                return null;
            }
            else if (string.IsNullOrEmpty(local.LastName) || string.IsNullOrEmpty(local.FirstName))
            {
                error = "First or Last name is empty. Please, fix it.";
                return null;
            }
            // Department and central conflict checks apply only when both identifiers survived
            // validation.
            if (medicaid != null && ssn != null)
            {
                var departmentQuery = BaseReadFacade<VKDCClient>.Reader.Query.Where(x => x.Medicaid == medicaid);
                var conflicts = BaseReadFacade<VKDCClient>.Reader.List(departmentQuery).Where(x => text.IsSSNFormat(x.SSNCode) && ssn != x.SSNCode).ToList();

                if (conflicts.Any())
                {
                    error = "Another SSN found for this client in other departments. Somebody need to fix SSN.\n";
                    error += string.Join("\n", conflicts.Select(x => $"DB: {x.DB}, Medicaid: {x.Medicaid}, SSN: {x.SSNCode}"));
                    return null;
                }

                departmentQuery = BaseReadFacade<VKDCClient>.Reader.Query.Where(x => x.SSNCode == ssn);
                conflicts = BaseReadFacade<VKDCClient>.Reader.List(departmentQuery).Where(x => !string.IsNullOrEmpty(x.Medicaid) && x.Medicaid.Length == 12 && text.IsNumeric(x.Medicaid) && medicaid != x.Medicaid).ToList();

                if (conflicts.Any())
                {
                    error = "Another Medicaid Number found for this client in other departments. Somebody need to fix Medicaid Number.\n";
                    error += string.Join("\n", conflicts.Select(x => $"DB: {x.DB}, Medicaid: {x.Medicaid}, SSN: {x.SSNCode}"));
                    return null;
                }

                var query = Instance.Query.Where(x => x.Medicaid == medicaid);
                var client = Instance.List(query).FirstOrDefault();

                if (client != null && !string.IsNullOrEmpty(client.SSNCode) && client.SSNCode != ssn)
                {
                    error = "Client with same Medicaid Number, but with another SSN found in central client database.\nPlease, check if your SSN is correct and try again.\nOr call to administrator for assistance.";
                    return null;
                }

                query = Instance.Query.Where(x => x.SSNCode == ssn);
                client = Instance.List(query).FirstOrDefault();

                if (client != null && !string.IsNullOrEmpty(client.Medicaid) && client.Medicaid != medicaid)
                {
                    error = "Client with same SSN, but with another Medicaid Number found in central client database.\nPlease, check if your Medicaid Number is correct and try again.\nOr call to administrator for assistance.";
                    return null;
                }
            }

            // With no match, the creation dialog below runs; its Save callback updates
            // remoteClient through the closure.
            var remoteClient = FindRemoteClients(medicaid, ssn).FirstOrDefault();

            if (remoteClient == null)
            {
                var newClient = new Client()
                {
                    Medicaid = medicaid,
                    SSNCode = ssn,
                    LegalLastName = local.LastName,
                    LegalFirstName = local.FirstName,
                    LegalMiddleName = local.MiddleName,
                    LastName = local.LastName,
                    FirstName = local.FirstName,
                    MiddleName = local.MiddleName,
                    BirthDate = local.DOB.Value
                };

                var form = new ClientForm(newClient, service, ClientEditPermission.EditAll);

                form.SetSaveTitle("Create Client");
                form.Save = (c) =>
                {
                    var saved = SaveRemoteClient(c);

                    if (!saved)
                    {
                        System.Windows.Forms.MessageBox.Show("Couldn't save client to central database. Plase, contact administrator.");
                    }

                    remoteClient = FindRemoteClients(medicaid, ssn).FirstOrDefault();
                };
                form.ShowDialog();
            }
            // The remote client is linked only after the user confirms in LocalClientFixForm.
            if (remoteClient != null)
            {
                var fixForm = new LocalClientFixForm(remoteClient, local, service);

                if (fixForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    local.RemoteId = remoteClient.ClientId;

                    service.SaveLocalClient(local);

                    return remoteClient;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the widget's identifiers into a result object, classifies the request without any
        /// UI, then performs the UI step for that classification; the caller reads the final Result
        /// and LocalClient from the returned object.
        /// </summary>
        public static AddClientInformation AddLocalClient(AddClientWidget widget, Facade.Common.LocalClientService service)
        {
            var result = new AddClientInformation() { Medicaid = widget.Medicaid, SSN = widget.SSN };

            StartClientAdding(result, service);
            EndClientAdding(result, widget, service);

            return result;
        }

        /// <summary>
        /// Only CreateNewClient and SingleRemoteClientFound can end in LocalClientCreated, and only
        /// when the local save succeeds; every other result just shows its message.
        /// </summary>
        static void EndClientAdding(AddClientInformation result, AddClientWidget widget, Facade.Common.LocalClientService service)
        {
            switch (result.Result)
            {
                case AddClientDialogResult.CreateNewClient:
                    // For this result the message asks the user to confirm creation before the
                    // form opens.
                    System.Windows.Forms.MessageBox.Show(result.ErrorMessage);
                    var local = CreateClient(result.Medicaid, result.SSN, service);
                    // CreateClient returns null if the user cancels or the remote save fails, and
                    // that value is still passed to SaveLocalClient; Result changes only when it
                    // reports success.
                    var saved = service.SaveLocalClient(local);

                    if (saved)
                    {
                        result.LocalClient = local;
                        result.Result = AddClientDialogResult.LocalClientCreated;
                    }
                    break;
                case AddClientDialogResult.NewInformationFoundRemotely:
                    // Writes the identifier found remotely into the widget so the user can check
                    // it and add again; Result stays NewInformationFoundRemotely.
                    widget.MedicaidBox.Text = result.Medicaid;
                    widget.SSNBox.Text = result.SSN;
                    System.Windows.Forms.MessageBox.Show(result.ErrorMessage);
                    break;
                case AddClientDialogResult.SingleRemoteClientFound:
                    var msg = System.Windows.Forms.MessageBox.Show(result.ErrorMessage, "Adding new client", System.Windows.Forms.MessageBoxButtons.YesNo);

                    if (msg == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A new local client is built from the remote record (null existing
                        // client) and saved only after the user answers Yes.
                        local = service.ModifyLocalClient(result.RemoteClient, null);
                        saved = service.SaveLocalClient(local);

                        if (saved)
                        {
                            result.LocalClient = local;
                            result.Result = AddClientDialogResult.LocalClientCreated;
                        }
                    }
                    break;
                // Covers every other outcome StartClientAdding produces; None never reaches here
                // because each path below sets a result.
                default:
                    System.Windows.Forms.MessageBox.Show(result.ErrorMessage);
                    break;
            }
        }

        /// <summary>
        /// Decides the outcome in a fixed order: input present, input format, local duplicates,
        /// remote matches, then identifier disagreements with the single remote match. The first
        /// rule that fires sets Result and ErrorMessage and returns.
        /// </summary>
        static void StartClientAdding(AddClientInformation result, Facade.Common.LocalClientService service)
        {
            result.Result = AddClientDialogResult.None;

            if (string.IsNullOrEmpty(result.Medicaid) && string.IsNullOrEmpty(result.SSN))
            {
                result.Result = AddClientDialogResult.NeedSearchCriteria;
                result.ErrorMessage = "Need Medicaid or SSN to add client";
                return;
            }
            // A non-empty Medicaid must be exactly 12 numeric characters; the SSN is checked only
            // when the Medicaid passed.
            if (!string.IsNullOrEmpty(result.Medicaid) && (result.Medicaid.Length != 12 || !text.IsNumeric(result.Medicaid)))
            {
                result.Result = AddClientDialogResult.MedicaidIsWrong;
                result.ErrorMessage = "Medicaid is incorrect";
                return;
            }
            else if (!string.IsNullOrEmpty(result.SSN) && !text.IsSSNFormat(result.SSN))
            {
                result.Result = AddClientDialogResult.SSNIsWrong;
                result.ErrorMessage = "SSN is incorrect";
                return;
            }
            // Local matches are checked before the cloud, so an existing local client is reported
            // even if the remote data has problems.
            var localClients = service.FindLocalClientsInfo(result.Medicaid, result.SSN);

            if (localClients.Count > 1)
            {
                result.Result = AddClientDialogResult.MultiplyLocalClientsFound;
                result.ErrorMessage = $"WARNING!\nFound multiply clients by these criteria.\nIt is serious error in the system.\nCall to administrator immediatelly.\n{string.Join("\n", localClients)}";
                return;
            }
            if (localClients.Count == 1)
            {
                result.Result = AddClientDialogResult.SingleLocalClientFound;
                result.ErrorMessage = $"You already have this client in your system.\nPlease find him/her and reenroll if it is neccessary.\n{string.Join("\n", localClients)}";
                return;
            }
            // Expects zero or one match; more than one is reported as a system error listing each
            // client's name, DOB and identifiers.
            var remoteClients = FindRemoteClients(result.Medicaid, result.SSN);

            if (remoteClients.Count > 1)
            {
                result.Result = AddClientDialogResult.MultiplyRemoteClientsFound;
                result.ErrorMessage = $"WARNING!\nFound multiply clients in the cloud.\nIt is serious error in the system.\nCall to administrator immediatelly.\n{string.Join("\n", remoteClients.Select(c => $"{c.FullName}, DOB:{c.BirthDate}, Medicaid:{c.Medicaid}, SSN: {c.SSNCode}"))}";
                return;
            }
            if (remoteClients.Count == 0)
            {
                // With no remote match, the outcome depends on Create permission: without it the
                // user is told to ask an administrator, with it EndClientAdding opens the creation
                // form.
                if (!service.HasPermission(ClientEditPermission.Create))
                {
                    result.Result = AddClientDialogResult.ClientNotFound;
                    result.ErrorMessage = $"Can't find client with provided criteria.\nPlease, change criteria or ask Cloud Administrator to create new client";
                    return;
                }
                else
                {
                    result.Result = AddClientDialogResult.CreateNewClient;
                    result.ErrorMessage = $"Can't find client with provided criteria.\nClick 'Ok' for create new client for ALL deparments";
                    return;
                }
            }
            var remoteClient = remoteClients.First();

            // Both identifiers must agree where both sides have a value. For example, entering
            // Medicaid A and SSN S that matches a remote client holding Medicaid B stops here.
            if (!string.IsNullOrEmpty(result.Medicaid) && !string.IsNullOrEmpty(remoteClient.Medicaid) && result.Medicaid != remoteClient.Medicaid)
            {
                result.Result = AddClientDialogResult.AnotherMedicaidOrSSNFound;
                result.ErrorMessage = $"Found client with same SSN but with another Medicaid Number. Please, fix your request and try again." + $"{remoteClient.FullName}, DOB: {remoteClient.BirthDate}, Medicaid: {remoteClient.Medicaid}, SSN: {remoteClient.SSNCode}";
                return;
            }
            if (!string.IsNullOrEmpty(result.SSN) && !string.IsNullOrEmpty(remoteClient.SSNCode) && result.SSN != remoteClient.SSNCode)
            {
                result.Result = AddClientDialogResult.AnotherMedicaidOrSSNFound;
                result.ErrorMessage = $"Found client with same Medicaid Number but with another SSN. Please, fix your request and try again." + $"{remoteClient.FullName}, DOB: {remoteClient.BirthDate}, Medicaid: {remoteClient.Medicaid}, SSN: {remoteClient.SSNCode}";
                return;
            }
            // Fills in an identifier the user left blank from the remote client and asks for a
            // retry instead of adding immediately; the Medicaid case is checked before the SSN
            // case, so only one is filled per attempt.
            if (string.IsNullOrEmpty(result.Medicaid) && !string.IsNullOrEmpty(remoteClient.Medicaid))
            {
                result.Result = AddClientDialogResult.NewInformationFoundRemotely;
                result.ErrorMessage = $"We found medicaid number for this client. If it is correct then try to add client again.\n{remoteClient.FullName}";
                result.Medicaid = remoteClient.Medicaid;
                return;
            }
            if (string.IsNullOrEmpty(result.SSN) && !string.IsNullOrEmpty(remoteClient.SSNCode))
            {
                result.Result = AddClientDialogResult.NewInformationFoundRemotely;
                result.ErrorMessage = $"We found SSN for this client. If it is correct then try to add client again.\n{remoteClient.FullName}";
                result.SSN = remoteClient.SSNCode;
                return;
            }
            // Only a single, fully consistent remote match reaches here; RemoteClient is set only
            // on this path, which EndClientAdding uses after a Yes answer.
            result.Result = AddClientDialogResult.SingleRemoteClientFound;
            result.RemoteClient = remoteClient;
            result.ErrorMessage = $"Found Client. Would you like to add him/her to the system?\n{remoteClient.FullName}, DOB: {remoteClient.BirthDate}, Medicaid: {remoteClient.Medicaid}, SSN: {remoteClient.SSNCode}";
        }
    }
}
