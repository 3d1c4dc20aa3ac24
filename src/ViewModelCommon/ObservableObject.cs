/*
 * Gives bindable models OnPropertyChanged, which raises PropertyChanged for the named property and
 * does nothing when no handler is subscribed.
 */
using System.ComponentModel;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
