/*
 * Opens the medication profile dialog modally for a client, passing false as its flag, and
 * disposes the form when it closes.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Facade.Common.Services {
    public static class MedicationProfileService {
        public static void Edit(ILocalClient client) {
            var isMedicationProfile = false;
            using (var form = new MedicationProfileForm(client, isMedicationProfile))
                form.ShowDialog();
        }
    }
}
