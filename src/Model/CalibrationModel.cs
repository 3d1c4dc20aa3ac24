/*
 * Declares an empty calibration model class with no state or behaviour.
 */
namespace Ixtelin.Synapse3.Model
{
    public class CalibrationModel
    {
    }
}
