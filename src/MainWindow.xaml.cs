/*
 * Creates the tab's view model around the busy animation element and makes it the data context. It
 * ties the view model's stage load and unload to the window's Loaded and Closed events.
 */
using System.Windows;
using System.Windows.Input;
using Ixtelin.Synapse3.Advanced.ViewModel;

namespace Ixtelin.Synapse3.Advanced
{
    public partial class MainWindow : Window
    {
        private readonly GabbieLiteVM viewModel;

        public MainWindow()
        {
            InitializeComponent();
            viewModel = new GabbieLiteVM(BusyAnimation);
            DataContext = viewModel;
            Loaded += (sender, e) => viewModel.LoadNewMouseSensitivityStage();
            Closed += (sender, e) => viewModel.Unload();
        }

        // Enter renames the selected profile to the entered name; Escape ends editing without it.
        private void ProfileName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Set before the command runs, since both keys execute the same command and only
                // this flag tells them apart.
                viewModel.IsEscapeKey = true;
            }
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                viewModel.EditProfileCommand.Execute(ProfileName.Text);
            }
        }
    }
}
