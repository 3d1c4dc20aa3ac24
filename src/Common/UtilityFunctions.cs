/*
 * Casts the stored device object to Device; other types throw InvalidCastException.
 */
using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    public static class UtilityFunctions
    {
        public static Device ConvertDevice(object currentDevice)
        {
            return (Device)currentDevice;
        }
    }
}
