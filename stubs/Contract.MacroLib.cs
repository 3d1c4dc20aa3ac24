// Stand-in for the device service's macro client, reading the shared DeviceService state.
using System;
using System.Linq;
using Contract.Common;

namespace Contract.MacroLib
{
    public class Macro
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        // What the macro takes of the device's on-board memory.
        public double Size { get; set; }
    }

    public class MacroClient : IDisposable
    {
        public Macro Get(Guid id)
        {
            return DeviceService.State.Macros.FirstOrDefault(m => m.Id == id);
        }

        public void Dispose()
        {
        }
    }
}
