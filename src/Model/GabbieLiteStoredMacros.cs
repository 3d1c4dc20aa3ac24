/*
 * Describes one stored macro for display: its name, a memory requirement, a support flag and the
 * names of profiles that use it. Each setter raises PropertyChanged with its property's name.
 * Nothing here computes IsSupported or checks RequiredMem against any limit, so the values are
 * only as consistent as whatever sets them.
 */
using System.Collections.ObjectModel;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.Model
{
    public class GabbieLiteStoredMacros : ObservableObject
    {
        private string macroName;
        private double requiredMem;
        private bool isSupported;
        /// <summary>
        /// Starts empty, so a macro used by no profile shows an empty list rather than null.
        /// </summary>
        private ObservableCollection<string> profileNames = new ObservableCollection<string>();

        public string MacroName
        {
            get { return macroName; }
            set
            {
                macroName = value;
                OnPropertyChanged("MacroName");
            }
        }

        public double RequiredMem
        {
            get { return requiredMem; }
            set
            {
                requiredMem = value;
                OnPropertyChanged("RequiredMem");
            }
        }

        public bool IsSupported
        {
            get { return isSupported; }
            set
            {
                isSupported = value;
                OnPropertyChanged("IsSupported");
            }
        }

        public ObservableCollection<string> ProfileNames
        {
            get { return profileNames; }
            set
            {
                profileNames = value;
                OnPropertyChanged("ProfileNames");
            }
        }
    }
}
