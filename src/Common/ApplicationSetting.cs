namespace Ixtelin.Synapse3.Common
{
    public class ApplicationSetting
    {
        private static readonly ApplicationSetting instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return instance;
        }

        // The device the tab shows; the start sets it before any view model is created.
        public object CurrentDevice { get; set; }
    }
}
