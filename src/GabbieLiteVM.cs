/*
 * View model for one device's profile list and its on-board memory macros, built on
 * GabbieLiteModel and CalibrationModel. The constructor wires commands to private handlers, reads
 * the current device's on-board memory data, then fills the stored-macros list. Add, delete and
 * duplicate run on a background task: they call ProfileControllerClient, apply list changes
 * through the UI dispatcher, then reassign a re-sorted profile list. Changing the selected
 * profile, or a successful rename, rebuilds the stored-macros list. IsCallFromUI and
 * IsCallFromRemoveProfile on the model are switched around code-driven selection and removal so
 * the model can tell those changes from user actions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Ixtelin.Synapse3.ViewModelCommon;
using Ixtelin.Synapse3.Common;
using System.Linq;
using Ixtelin.Synapse3.NewMouseSensitivityViewModel;
using Contract.OnBoardMemLib;
using Ixtelin.Synapse3.Model;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.Common;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows;
using LightingStudio.WPF.DragDrop;
using Ixtelin.Synapse3.Logging;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>
    /// Each property setter raises change notification through ObservableObject's
    /// OnPropertyChanged, passing the property name as a string literal; renaming a property
    /// without updating that literal breaks the binding.
    /// </summary>
    public class GabbieLiteVM : ObservableObject
    {
        private Ixtelin.Synapse3.Model.GabbieLiteModel objGabbieLite;
        private Ixtelin.Synapse3.Model.CalibrationModel objCalibration;
        private Ixtelin.Synapse3.Common.AccountsClient _accounts;
        
        /// <summary>
        /// Pending drop information; CancelOverwrite sets it back to null and turns dragging on
        /// again.
        /// </summary>
        IDropInfo dropInfo=null;
        /// <summary>
        /// Read by EditProfile to skip the rename, and set back to false on each path out of
        /// EditProfile.
        /// </summary>
        bool isEscapeKey = false;
        bool updateBindings = false;
        bool isDraggingEnabled = true;
        /// <summary>
        /// Busy indicator that add, delete and duplicate make visible from their background tasks;
        /// it may be null, and each use checks for that.
        /// </summary>
        CheckBox customizeTabBusyAnimation;
        NewMouseSensitivityStageViewModel m_SensitivityStageViewModel;

        /// <summary>
        /// Starts at 4 and is replaced by the device's MaxProfiles when on-board memory data is
        /// found.
        /// </summary>
        public int MaxObmProfiles { get; internal set; } = 4;

 


        /// <summary>
        /// objGabbieLite must exist before InitializeOBM runs, because InitializeOBM and
        /// UpdateStoredMacrosList write through GetGabbieLite.
        /// </summary>
        public GabbieLiteVM(CheckBox busyAnimation)
        {
            objGabbieLite = new GabbieLiteModel();
            objCalibration = new Ixtelin.Synapse3.Model.CalibrationModel();
            customizeTabBusyAnimation = busyAnimation;
            _accounts = AccountsClient.Instance();
            
            CreateAddProfileCommand();
            CreateDeleteProfileCommand();
            CreateEditProfileCommand();
            CreateDuplicateProfileCommand();
            CreateCancelCommand();
            CreateDeleteButtonPressedCommand();
            CreateCancelDeleteCommand();
            InitializeOBM();
        }

        
        public bool UpdateBindings
        {
            get { return updateBindings; }
            set
            {
                updateBindings = value;
                OnPropertyChanged("UpdateBindings");
            }
        }
        
        public bool IsDraggingEnabled
        {
            get { return isDraggingEnabled; }
            set
            {
                isDraggingEnabled = value;
                OnPropertyChanged("IsDraggingEnabled");
            }
        }
        
        public GabbieLiteModel GetGabbieLite
        {
            get
            {
                return objGabbieLite;
            }
            set
            {
                objGabbieLite = value;
                OnPropertyChanged("GetGabbieLite");
            }
        }
        
        /// <summary>
        /// When the model list has items, the getter returns a new sorted copy, so adding to or
        /// replacing items in the returned collection leaves the model's own list unchanged; an
        /// empty list is returned as the model's own instance.
        /// </summary>
        public ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteProfile> GetProfileList
        {
            get
            {
                if (objGabbieLite.GetProfileList.Count > 0)
                    return new ObservableCollection<Model.GabbieLiteProfile>(objGabbieLite.GetProfileList.OrderBy(o => o.ProfileNameLocal));
                else
                    return objGabbieLite.GetProfileList;
            }
            // Reference comparison: a sorted copy from the getter is always a different instance,
            // so assigning it back always stores it and raises the notification.
            set
            {
                if (objGabbieLite.GetProfileList != value)
                {
                    objGabbieLite.GetProfileList = value;
                    OnPropertyChanged("GetProfileList");
                }

            }
        }

        /// <summary>
        /// Each real change rebuilds the stored-macros list, because that list records which
        /// profiles use each on-board macro.
        /// </summary>
        public Ixtelin.Synapse3.Model.GabbieLiteProfile SelectedProfile
        {
            get
            {
                return objGabbieLite.SelectedProfile;
            }
            set
            {
                if (objGabbieLite.SelectedProfile != value)
                {
                    objGabbieLite.SelectedProfile = value;
                    OnPropertyChanged("SelectedProfile");
                    UpdateStoredMacrosList();
                }
            }
        }


        public bool IsEscapeKey
        {
            get
            {
                return isEscapeKey;
            }

            set
            {
                if (isEscapeKey != value)
                {
                    isEscapeKey = value;
                    OnPropertyChanged("IsEscapeKey");
                }
            }
        }

      

        public ICommand AddProfileCommand { get; internal set; }
        void CreateAddProfileCommand()
        {
            AddProfileCommand = new RelayCommand(AddProfile);
        }

        public ICommand DeleteProfileCommand { get; internal set; }
        void CreateDeleteProfileCommand()
        {
            DeleteProfileCommand = new RelayCommand(DeleteProfile);
        }

        public ICommand EditProfileCommand { get; internal set; }
        void CreateEditProfileCommand()
        {
            EditProfileCommand = new RelayCommand(EditProfile);
        }

        public ICommand DeleteOnBoardProfileCommand { get; internal set; }

        public ICommand CancelCommand { get; internal set; }
        private void CreateCancelCommand()
        {
            CancelCommand = new RelayCommand(CancelOverwrite);
        }
        /// <summary>
        /// Cancels a pending overwrite by dropping the stored drop information and allowing drag
        /// again.
        /// </summary>
        private void CancelOverwrite(object obj)
        {
            dropInfo = null;
           IsDraggingEnabled = true;
        }

        public ICommand OverwriteCommand { get; internal set; }
        public ICommand DeleteButtonPressedCommand { get; internal set; }
        private void CreateDeleteButtonPressedCommand()
        {
            DeleteButtonPressedCommand = new RelayCommand(DeleteButtonPressed);
        }
        private void DeleteButtonPressed(object obj)
        {
            return;
        }
        public ICommand CancelDeleteCommand { get; internal set; }
        private void CreateCancelDeleteCommand()
        {
            CancelDeleteCommand = new RelayCommand(CancelDelete);
        }
        private void CancelDelete(object obj)
        {
            return;
        }

        public ICommand DuplicateProfileCommand { get; internal set; }
        void CreateDuplicateProfileCommand()
        {
            DuplicateProfileCommand = new RelayCommand(DuplicateProfile);
        }

        public Ixtelin.Synapse3.Model.CalibrationModel GetSetCalibrationModel
        {
            get
            {
                return objCalibration;
            }
            set
            {
                if (objCalibration != value)
                {
                    objCalibration = value;
                    OnPropertyChanged("GetSetCalibrationModel");
                }
            }
        }
        public NewMouseSensitivityStageViewModel SensitivityStageViewModel
        {
            get
            {
                return m_SensitivityStageViewModel;
            }
            set
            {
                m_SensitivityStageViewModel = value;
                OnPropertyChanged("SensitivityStageViewModel");
            }
        }

        /// <summary>
        /// The first call creates the sensitivity stage view model; later calls reuse it and call
        /// OnLoad on it.
        /// </summary>
        public void LoadNewMouseSensitivityStage()
        {
            if (SensitivityStageViewModel == null)
            {
                SensitivityStageViewModel = new NewMouseSensitivityStageViewModel();
            }
            else
            {
                SensitivityStageViewModel.OnLoad();
            }
        }
        /// <summary>
        /// UnLoad is called before the reference is cleared, so the next
        /// LoadNewMouseSensitivityStage builds a fresh instance.
        /// </summary>
        public void Unload()
        {
            if (SensitivityStageViewModel != null)
            {
                SensitivityStageViewModel.UnLoad();
            }
            SensitivityStageViewModel = null;
            
        }

        void InitializeOBM()
        {
            RzLogger.WriteLine("GabbieLiteVM InitializeOBM Called");
            IsDraggingEnabled = true;
            var currentDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                     
            // CurrentDevice is cast to Contract.Common.Device to get its Handle; a null result
            // means no on-board memory data, and the defaults stay in place.
            var OBMData = (new OnBoardMemClient()).GetByDeviceHandle(((Contract.Common.Device)currentDevice).Handle);
            if (OBMData != null)
            {
                MaxObmProfiles = OBMData.MaxProfiles;
                // Rounds half away from zero: an available memory of 12.5 becomes 13, and 12.4
                // becomes 12.
                GetGabbieLite.AvailableMem = Convert.ToInt32(Math.Round(Convert.ToDecimal(OBMData.AvailableMemory), MidpointRounding.AwayFromZero));
            }
            UpdateStoredMacrosList();
            RzLogger.WriteLine("GabbieLiteVM InitializeOBM Completed");
        }
       /// <summary>
       /// Builds the list in two passes. The first pass takes macros already in on-board memory,
       /// merges entries that share a name, and subtracts each size from AvailableMem. The second
       /// pass adds macro mappings too large for what is left as unsupported entries.
       /// </summary>
       public void UpdateStoredMacrosList()
        {
           RzLogger.WriteLine("GabbieLiteVM UpdateStoredMacrosList called");
            // A new collection replaces the old one on each call, so no entries carry over from an
            // earlier call.
            GetGabbieLite.GabbieLiteStoredMacrosList = new ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteStoredMacros>();
            var applicationSetting = ApplicationSetting.GetApplicationSettingInstance();
            var selectedDevice = applicationSetting.CurrentDevice;
            var device = UtilityFunctions.ConvertDevice(selectedDevice);
            using (var macroClient = new MacroClient())
            {
                using (var onBoardMemClient = new OnBoardMemClient())
                {
                    // The count restarts at 100 on each call and each stored macro's size is
                    // subtracted; for example, sizes 30 and 25 leave 45.
                    GetGabbieLite.AvailableMem = 100;
                    List<OnBoardMacro> MacroProfileList = onBoardMemClient.GetOnBoardMacroProfileList(device);
                    if (MacroProfileList != null)
                    {
                        
                        foreach (var obmMacro in MacroProfileList)
                        {
                            // On-board entries whose Guid the macro client cannot resolve are
                            // skipped and use no memory in this count.
                            var macro = macroClient.Get(obmMacro.Guid);
                            if (macro != null)
                            {
                                // When two on-board entries share a name, RequiredMem keeps the
                                // size of the last one but both sizes are subtracted: sizes 10 and
                                // 12 show 12 and lower the count by 22.
                                var macroMem = onBoardMemClient.GetMacroSize(device.Handle, macro);
                                // Matching is on the name from the macro client, the same name
                                // the entry is given, so duplicates are merged.
                                var storedMacro = GetGabbieLite.GabbieLiteStoredMacrosList.FirstOrDefault(x => x.MacroName == macro.Name);
                                if (storedMacro == null)
                                {
                                    storedMacro = new Ixtelin.Synapse3.Model.GabbieLiteStoredMacros();
                                    GetGabbieLite.GabbieLiteStoredMacrosList.Add(storedMacro);
                                }
                                storedMacro.IsSupported = true;
                                storedMacro.MacroName = macro.Name;
                                storedMacro.RequiredMem = macroMem;
                                GetGabbieLite.AvailableMem -= macroMem;
                                // Profile names are added once each, even when several merged
                                // entries list the same profile.
                                foreach (OnBoardProfile profile in obmMacro.OnBoardProfiles)
                                {
                                    if (!storedMacro.ProfileNames.Contains(profile.Name))
                                        storedMacro.ProfileNames.Add(profile.Name);
                                }
                            }
                        }
                    }
                    // The mapping pass only compares sizes and never subtracts, so each mapped
                    // macro is tested against the same remaining value; a size equal to what is
                    // left is not listed.
                    using (var mappingClient = new MappingClient())
                    {
                        var mappings = mappingClient.GetByDeviceHandle(device.Handle);
                        if (mappings != null)
                        {
                            foreach (var mapping in mappings.MappingList)
                            {
                                // Only mappings in the Macro group carry a macro to look up; all
                                // others are skipped.
                                if (mapping.MappingGroup != MappingGroup.Macro)
                                {
                                    continue;
                                }
                                var mappingMacro = macroClient.Get(mapping.MacroGroup.Id);
                                if (mappingMacro != null)
                                {
                                    var macroMem = onBoardMemClient.GetMacroSize(device.Handle, mappingMacro);
                                    if (macroMem > GetGabbieLite.AvailableMem)
                                    {
                                        // These entries are added without a name check, so a name
                                        // can appear both as stored and as unsupported.
                                        var storedMacro = new GabbieLiteStoredMacros { IsSupported = false, MacroName = mappingMacro.Name, RequiredMem = macroMem };
                                        GetGabbieLite.GabbieLiteStoredMacrosList.Add(storedMacro);
                                    }                                   
                                }
                            }
                        }
                    }
                }
            }

           RzLogger.WriteLine("GabbieLiteVM UpdateStoredMacrosList Completed");
        }

        
        /// <summary>
        /// iResults is a bit set. Only the MacroStoreOnBoardFailed bit is tested, so other bits are
        /// ignored. When that bit is clear, an earlier popup is left as it was.
        /// </summary>
        public void ShowErrorMessage(int iResults, Profile profile)
        {
            if ((iResults & (int)ApplyProfileResults.MacroStoreOnBoardFailed) != 0)
            {
                objGabbieLite.ShowPopup = true;
                objGabbieLite.PopupText = profile.Name + " contains macros that are not stored on-board due to insufficient memory.";
            }
        }

        /// <summary>
        /// Runs off the UI thread. The busy indicator is a UI element, so it is set through the
        /// dispatcher. The new profile is added to the model's own list rather than the sorted copy
        /// the property returns.
        /// </summary>
        void AddProfile(object obj)
        {
            Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (customizeTabBusyAnimation != null)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Visible;
                    }
                });
                var applicationSetting = ApplicationSetting.GetApplicationSettingInstance();
                var selectedDevice = applicationSetting.CurrentDevice;
                var device = UtilityFunctions.ConvertDevice(selectedDevice);
                using (var pc = new ProfileControllerClient())
                {
                    var profile = pc.Add(device);
                    // A profile with an empty name is not added or selected, but the list is still
                    // re-sorted below.
                    if (profile.Name != "")
                    {
                        var sp = new Ixtelin.Synapse3.Model.GabbieLiteProfile { DeviceProfile = profile, ProfileNameLocal = profile.Name };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            objGabbieLite.GetProfileList.Add(sp);
                            // IsCallFromUI is false only while the selection is made, so the model
                            // treats this selection as code-driven.
                            objGabbieLite.IsCallFromUI = false;
                            SelectedProfile = sp;
                            objGabbieLite.IsCallFromUI = true;
                        });
                    }
                }
                // Reassigning a sorted copy puts the new profile in name order and raises the list
                // notification; it runs after the client is disposed, whether or not a profile was
                // added.
                GetProfileList = new ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal));
            });
        }

        /// <summary>
        /// Deletes the selected profile on a background task. On success it removes that profile
        /// from the model list, selects the device's active profile when it is still in the list,
        /// and re-sorts. When Delete returns false the list is left as it was.
        /// </summary>
        void DeleteProfile(object obj)
        {
            Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (customizeTabBusyAnimation != null)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Visible;
                    }
                });
                using (var pc = new ProfileControllerClient())
                {
                    // The selection is captured before the service call, so later changes to
                    // SelectedProfile do not change which item is removed.
                    var spToBeDeleted = SelectedProfile;
                    if (pc.Delete(spToBeDeleted.DeviceProfile))
                    {
                       var selectedDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                       var activeProfile = pc.GetActiveProfileByDeviceHandle(((Contract.Common.Device)selectedDevice).Handle);
                       // Dispatcher.Invoke waits for the removal, so the flag stays true for the
                       // whole Remove and is cleared only afterwards.
                       objGabbieLite.IsCallFromRemoveProfile = true;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            objGabbieLite.GetProfileList.Remove(spToBeDeleted);
                        });
                        objGabbieLite.IsCallFromRemoveProfile = false;
                        if (activeProfile.Name != "")
                        {
                            // Matching is by ProfileId rather than by name, since the active
                            // profile comes back as a separate object from the client.
                            Ixtelin.Synapse3.Model.GabbieLiteProfile activeProfileModel = objGabbieLite.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == activeProfile.ProfileId);
                            if (activeProfileModel != null)
                            {
                                objGabbieLite.IsCallFromUI = false;
                                Application.Current.Dispatcher.Invoke(() => SelectedProfile = activeProfileModel);
                                objGabbieLite.IsCallFromUI = true;
                            }
                        }
                        GetProfileList = new ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal).ToList());
                    }
                }
            });
        }

        /// <summary>
        /// Runs on the calling thread with no background task. A blank name after trimming ends the
        /// edit at once. The escape flag skips the rename but still re-sorts.
        /// </summary>
        void EditProfile(object obj)
        {
                string newName = (obj as string).Trim();
            if (newName == "")
            {
                IsEscapeKey = false;
                return;
            }
            if (!IsEscapeKey)
            {
               
                // Exact, case-sensitive match against every profile, the selected one included:
                // "Work" blocks "Work" but not "work", and giving a profile its current name also
                // ends here.
                if (GetProfileList.Where(p => p.DeviceProfile.Name.Equals(newName)).Count()>0)
                {
                    IsEscapeKey = false;
                    return;
                }
                var selectedProfile = SelectedProfile;
                using (var pc = new ProfileControllerClient())
                {
                    // The local copy is updated before Rename is called and set back to the old
                    // name if the rename reports failure.
                    var oldName = selectedProfile.DeviceProfile.Name;
                    selectedProfile.DeviceProfile.Name = newName;
                    selectedProfile.ProfileNameLocal = newName;
                    if (pc.Rename(selectedProfile.DeviceProfile))
                    {
                        // Finds the entry by ProfileId and stops at the first match.
                        for (int i = 0; i < GetProfileList.Count; i++)
                        {
                            if (selectedProfile.DeviceProfile.ProfileId == GetProfileList[i].DeviceProfile.ProfileId)
                            {
                                GetProfileList[i] = selectedProfile;
                                break;
                            }
                        }
                        // Stored macros keep profile names as strings, so the list is rebuilt to
                        // show the new name.
                        UpdateStoredMacrosList();
                    }
                    else
                    {
                        selectedProfile.DeviceProfile.Name = oldName;
                        selectedProfile.ProfileNameLocal = oldName;
                    }
                }
            }
            // Reached after a successful rename, a failed rename that restored the old name, or an
            // escape; each one ends with a re-sorted list.
            GetProfileList = new ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal).ToList());
                IsEscapeKey = false;
        }

        /// <summary>
        /// Works like AddProfile but copies the selected profile. No empty-name check is made on
        /// the copy. When the selected profile has no DeviceProfile, the task ends before any
        /// client call.
        /// </summary>
        void DuplicateProfile(object obj)
        {
            Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (customizeTabBusyAnimation != null)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Visible;
                    }
                });
                var profileToBeDuplicated = SelectedProfile.DeviceProfile;
                if (profileToBeDuplicated == null)
                {
                    return;
                }
                using (var pc = new ProfileControllerClient())
                {
                    var profile = pc.Duplicate(profileToBeDuplicated);
                    var sp = new Ixtelin.Synapse3.Model.GabbieLiteProfile { DeviceProfile = profile, ProfileNameLocal = profile.Name };
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        objGabbieLite.GetProfileList.Add(sp);
                        objGabbieLite.IsCallFromUI = false;
                        // The copy is selected with IsCallFromUI false, the same as a new profile
                        // in AddProfile.
                        SelectedProfile = sp;
                        objGabbieLite.IsCallFromUI = true;
                    });

                    // This re-sort runs inside the using block, before the client is disposed.
                    GetProfileList = new ObservableCollection<Ixtelin.Synapse3.Model.GabbieLiteProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal));
                }
            });
        }
    }
}
