// Stand-in for the sensitivity-stage view model of another screen, which this tab only creates,
// reloads and releases.
namespace Ixtelin.Synapse3.NewMouseSensitivityViewModel
{
    public class NewMouseSensitivityStageViewModel
    {
        public void OnLoad()
        {
        }

        public void UnLoad()
        {
        }
    }
}
