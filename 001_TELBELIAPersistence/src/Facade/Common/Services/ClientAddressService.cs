/*
 * Builds the real address, legal address and phone numbers shown for a client, preferring the
 * remote client record and falling back to the local client's own fields. Edit loads all three and
 * lets the user change them in one address form. It then copies the chosen groups onto a freshly
 * loaded remote client and saves it with update stamps. Two reflection helpers read and write a
 * property by name on any object.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class ClientAddressService
    {
        public static bool Edit(ILocalClientWithAddress client)
        {
            // Always false here, so the form is opened with that flag off.
            bool addMapAddress = false;
            if (!client.RemoteId.HasValue) return false;
            var legalAddress = GetLegal(client);
            var realAddress = GetReal(client);
            var clientPhones = GetPhones(client);
            var editForm = new EditAddressesForm(legalAddress, realAddress, clientPhones, addMapAddress);
            // The form also gets every VKDCClient row whose RemoteId matches this client.
            editForm.Addresses = BaseReadFacade<VKDCClient>.Reader.List(BaseReadFacade<VKDCClient>.Reader.Query.Where(x => x.RemoteId == client.RemoteId));
            if (editForm.ShowDialog() != DialogResult.OK) return false;
            var clientUpdate = RemoteClientFacade.GetById(client.RemoteId, true);
            if (clientUpdate == null) return false;
            // PartialSave picks which group is written. Null or empty writes the real address, the
            // legal address and the phones, while "REAL", "LEGAL" or "PHONES" writes only that
            // group. Any other value writes none of them, yet the update stamp and the save below
            // still run.
            if (string.IsNullOrEmpty(editForm.PartialSave) || editForm.PartialSave == "REAL")
            {
                // Values are read from the same address objects handed to the form, so they carry
                // the user's edits only if the form writes into those instances.
                clientUpdate.Address1 = realAddress.Address;
                clientUpdate.Apt = realAddress.Room;
                clientUpdate.City = realAddress.City;
                clientUpdate.Zip = realAddress.Zip;
                clientUpdate.State = realAddress.State;
                clientUpdate.CountyId = realAddress.CountyId;
                clientUpdate.MapAddress = realAddress.MapAddress;
            }
            if (string.IsNullOrEmpty(editForm.PartialSave) || editForm.PartialSave == "LEGAL")
            {
                clientUpdate.LegalAddress1 = legalAddress.Address;
                clientUpdate.LegalApt = legalAddress.Room;
                clientUpdate.LegalCity = legalAddress.City;
                clientUpdate.LegalZip = legalAddress.Zip;
                clientUpdate.LegalState = legalAddress.State;
                clientUpdate.LegalCountyId = legalAddress.CountyId;
            }
            if (string.IsNullOrEmpty(editForm.PartialSave) || editForm.PartialSave == "PHONES")
            {
                clientUpdate.Phone1 = clientPhones.Phone1;
                clientUpdate.Phone2 = clientPhones.Phone2;
                clientUpdate.PhoneExt1 = clientPhones.PhoneExt1;
                clientUpdate.PhoneExt2 = clientPhones.PhoneExt2;
            }
            clientUpdate.DateUpdate = DateTime.Now;
            clientUpdate.UserUpdate = ApplicationService.Current.CurrentUserName;
            BaseFacade<Client>.Instance.Save(clientUpdate);
            RemoteClientFacade.Reset(clientUpdate.ClientId);
            return true;
        }

        /// <summary>
        /// Sets the public instance property with that name on the object's runtime type. A null
        /// item or an unknown name is ignored without error.
        /// </summary>
        public static void SetPropertyValue<T>(T item, string propertyName, object value)
        {
            if (item == null) return;
            PropertyInfo p = item.GetType().GetProperty(propertyName);
            if (p != null) p.SetValue(item, value);
        }

        /// <summary>
        /// Returns null for a null item or an unknown name, so null does not tell a missing
        /// property from a null value.
        /// </summary>
        public static object GetPropertyValue<T>(T item, string propertyName)
        {
            if (item == null) return null;
            PropertyInfo p = item.GetType().GetProperty(propertyName);
            return p == null ? null : p.GetValue(item);
        }

        /// <summary>
        /// Maps the remote record's primary address fields into a BaseClientAddress flagged as
        /// remote, with IsEmpty true when Address1 is null or empty. Returns null when no remote
        /// record is found.
        /// </summary>
        public static BaseClientAddress GetRemoteRealAddress(int? remoteClientId)
        {
            var client = RemoteClientFacade.GetById(remoteClientId, false);
            if (client != null) return new BaseClientAddress
            {
                ClientId = remoteClientId.Value,
                Address = client.Address1,
                Room = client.Apt,
                City = client.City,
                Zip = client.Zip,
                State = client.State,
                CountyId = client.CountyId,
                MapAddress = client.MapAddress,
                IsEmpty = string.IsNullOrEmpty(client.Address1),
                IsRemote = true,
                CountyName = LookupFacade.GetValue(client.CountyId),
            };
            return null;
        }

        /// <summary>
        /// Same mapping for the legal fields. The legal address has no map address, so MapAddress
        /// is always empty.
        /// </summary>
        public static BaseClientAddress GetRemoteLegalAddress(int? remoteClientId)
        {
            var client = RemoteClientFacade.GetById(remoteClientId, false);
            if (client != null) return new BaseClientAddress
            {
                ClientId = remoteClientId.Value,
                Address = client.LegalAddress1,
                Room = client.LegalApt,
                City = client.LegalCity,
                Zip = client.LegalZip,
                State = client.LegalState,
                CountyId = client.LegalCountyId,
                MapAddress = string.Empty,
                IsEmpty = string.IsNullOrEmpty(client.LegalAddress1),
                IsRemote = true,
                CountyName = LookupFacade.GetValue(client.LegalCountyId),
            };
            return null;
        }

        /// <summary>
        /// Uses the remote real address unless it is missing or its street line is blank. Otherwise
        /// it builds one from the local fields, with nulls turned into empty strings. For example,
        /// a remote record with City set but Address1 empty is ignored in favour of the local
        /// values.
        /// </summary>
        public static BaseClientAddress GetReal(ILocalClientWithAddress client)
        {
            BaseClientAddress remote = GetRemoteRealAddress(client.RemoteId);
            if (remote != null && !remote.IsEmpty)
                return remote;
            return new BaseClientAddress
            {
                ClientId = client.ClientId,
                Address = client.RealAddress ?? "",
                Room = client.RealRoom ?? "",
                City = client.RealCity ?? "",
                Zip = client.RealZip ?? "",
                State = client.RealState ?? "",
                CountyId = client.RealCountyId,
                MapAddress = client.MapAddress ?? "",
                CountyName = LookupFacade.GetValue(client.RealCountyId),
            };
        }

        public static BaseClientAddress GetLegal(ILocalClientWithAddress client)
        {
            BaseClientAddress remote = GetRemoteLegalAddress(client.RemoteId);
            if (remote != null && !remote.IsEmpty)
                return remote;
            return new BaseClientAddress
            {
                ClientId = client.ClientId,
                Address = client.LegalAddress ?? "",
                Room = client.LegalRoom ?? "",
                City = client.LegalCity ?? "",
                Zip = client.LegalZip ?? "",
                State = client.LegalState ?? "",
                CountyId = client.LegalCountyId,
                MapAddress = string.Empty,
                CountyName = LookupFacade.GetValue(client.LegalCountyId),
            };
        }

        public static string GetPhonesString(ILocalClientWithAddress client)
        {
            ClientPhones p = GetPhones(client);
            // Trim strips commas, spaces, hyphens and brackets only at the ends. So "555-0100" and
            // "" give "555-0100, ", which is trimmed to "555-0100", and two empty phones give "".
            return $"{p.Phone1}, {p.Phone2}".Trim(new[] { ',', ' ', '-', '(', ')' });
        }

        public static ClientPhones GetPhones(ILocalClientWithAddress client)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            // Remote phones are used only when the remote Phone1 is filled. Otherwise all four
            // values come from the local client, so a remote record with only Phone2 set is
            // ignored.
            if (remoteClient != null && !string.IsNullOrEmpty(remoteClient.Phone1))
            {
                return new ClientPhones
                {
                    Phone1 = remoteClient.Phone1 ?? "",
                    Phone2 = remoteClient.Phone2 ?? "",
                    PhoneExt1 = remoteClient.PhoneExt1 ?? "",
                    PhoneExt2 = remoteClient.PhoneExt2 ?? "",
                };
            }
            else
            {
                return new ClientPhones
                {
                    Phone1 = client.Phone1 ?? "",
                    Phone2 = client.Phone2 ?? "",
                    PhoneExt1 = client.PhoneExt1 ?? "",
                    PhoneExt2 = client.PhoneExt2 ?? "",
                };
            }
        }
    }    
}
