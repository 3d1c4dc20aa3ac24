/*
 * Pairs a device service profile with a separate local name string, raising PropertyChanged on
 * each assignment. The two are not kept in step here: setting ProfileNameLocal leaves
 * DeviceProfile.Name unchanged, and replacing DeviceProfile does not refresh the local name.
 */
using Contract.Common;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.Model
{
    public class GabbieLiteProfile : ObservableObject
    {
        private Profile deviceProfile;
        private string profileNameLocal;

        public Profile DeviceProfile
        {
            get { return deviceProfile; }
            set
            {
                deviceProfile = value;
                OnPropertyChanged("DeviceProfile");
            }
        }

        public string ProfileNameLocal
        {
            get { return profileNameLocal; }
            set
            {
                profileNameLocal = value;
                OnPropertyChanged("ProfileNameLocal");
            }
        }
    }
}
