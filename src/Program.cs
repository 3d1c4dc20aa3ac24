using System;
using System.Windows;
using Contract.Common;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Advanced
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // The view model reads the device from the application setting, so it is set first.
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = DeviceService.State.Device;
            new Application().Run(new MainWindow());
        }
    }
}
