// Stand-in for the device service's mapping client, reading the shared DeviceService state.
using System;
using System.Collections.Generic;
using Contract.Common;

namespace Contract.MappingsLib
{
    public enum MappingGroup
    {
        Macro
    }

    public class MacroGroup
    {
        public Guid Id { get; set; }
    }

    public class Mapping
    {
        public MappingGroup MappingGroup { get; set; }
        public MacroGroup MacroGroup { get; set; }
    }

    public class DeviceMappings
    {
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }

    public class MappingClient : IDisposable
    {
        public DeviceMappings GetByDeviceHandle(int handle)
        {
            return handle == DeviceService.State.Device.Handle ? DeviceService.State.Mappings : null;
        }

        public void Dispose()
        {
        }
    }
}
