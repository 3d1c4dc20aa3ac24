/*
 * Keeps the profile tab's bindable state in one observable object: profiles and the selection, a
 * memory figure, stored macros, a popup and two flags that the view model reads. Every setter
 * stores its value and then raises PropertyChanged with the property's name. It does not compare
 * with the old value, so assigning the same value again still refreshes bindings.
 */
using System.Collections.ObjectModel;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.Model
{
    public class GabbieLiteModel : ObservableObject
    {
        /// <summary>
        /// Both collections start empty rather than null, so bindings and loops work before the
        /// first load.
        /// </summary>
        private ObservableCollection<GabbieLiteProfile> getProfileList = new ObservableCollection<GabbieLiteProfile>();
        /// <summary>
        /// Null until a profile is assigned.
        /// </summary>
        private GabbieLiteProfile selectedProfile;
        /// <summary>
        /// Stored as given; no range or unit is enforced here.
        /// </summary>
        private double availableMem;
        private ObservableCollection<GabbieLiteStoredMacros> gabbieLiteStoredMacrosList = new ObservableCollection<GabbieLiteStoredMacros>();
        private bool showPopup;
        private string popupText;
        // A selection is taken as the user's unless the view model clears this around its own.
        private bool isCallFromUI = true;
        private bool isCallFromRemoveProfile;

        /// <summary>
        /// Adds and removes on the current collection notify through the collection itself; this
        /// setter notifies only when the whole instance is replaced.
        /// </summary>
        public ObservableCollection<GabbieLiteProfile> GetProfileList
        {
            get { return getProfileList; }
            set
            {
                getProfileList = value;
                OnPropertyChanged("GetProfileList");
            }
        }

        public GabbieLiteProfile SelectedProfile
        {
            get { return selectedProfile; }
            set
            {
                selectedProfile = value;
                OnPropertyChanged("SelectedProfile");
            }
        }

        public double AvailableMem
        {
            get { return availableMem; }
            set
            {
                availableMem = value;
                OnPropertyChanged("AvailableMem");
            }
        }

        public ObservableCollection<GabbieLiteStoredMacros> GabbieLiteStoredMacrosList
        {
            get { return gabbieLiteStoredMacrosList; }
            set
            {
                gabbieLiteStoredMacrosList = value;
                OnPropertyChanged("GabbieLiteStoredMacrosList");
            }
        }

        public bool ShowPopup
        {
            get { return showPopup; }
            set
            {
                showPopup = value;
                OnPropertyChanged("ShowPopup");
            }
        }

        public string PopupText
        {
            get { return popupText; }
            set
            {
                popupText = value;
                OnPropertyChanged("PopupText");
            }
        }

        public bool IsCallFromUI
        {
            get { return isCallFromUI; }
            set
            {
                isCallFromUI = value;
                OnPropertyChanged("IsCallFromUI");
            }
        }

        public bool IsCallFromRemoveProfile
        {
            get { return isCallFromRemoveProfile; }
            set
            {
                isCallFromRemoveProfile = value;
                OnPropertyChanged("IsCallFromRemoveProfile");
            }
        }
    }
}
