// Stand-in for the device service's on-board memory client, reading the shared DeviceService state.
using System;
using System.Collections.Generic;
using Contract.Common;
using Contract.MacroLib;

namespace Contract.OnBoardMemLib
{
    public class OnBoardMem
    {
        public int MaxProfiles { get; set; }
        public double AvailableMemory { get; set; }
    }

    public class OnBoardProfile
    {
        public string Name { get; set; }
    }

    public class OnBoardMacro
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public List<OnBoardProfile> OnBoardProfiles { get; set; } = new List<OnBoardProfile>();
    }

    public class OnBoardMemClient : IDisposable
    {
        public OnBoardMem GetByDeviceHandle(int handle)
        {
            return handle == DeviceService.State.Device.Handle ? DeviceService.State.OnBoardMemory : null;
        }

        public List<OnBoardMacro> GetOnBoardMacroProfileList(Device device)
        {
            return device.Handle == DeviceService.State.Device.Handle ? DeviceService.State.OnBoardMacros : null;
        }

        public double GetMacroSize(int handle, Macro macro)
        {
            return macro.Size;
        }

        public void Dispose()
        {
        }
    }
}
