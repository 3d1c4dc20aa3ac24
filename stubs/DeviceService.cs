// Stand-in for the device service that the Contract.* clients talk to: the real one commands the
// mouse. It keeps one in-memory state of the connected device, shared by every client instance.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.OnBoardMemLib;

namespace Contract.Common
{
    public class DeviceService
    {
        public static readonly DeviceService State = new DeviceService();

        public Device Device { get; set; } = new Device { Handle = 1 };
        public OnBoardMem OnBoardMemory { get; set; }
        public List<Macro> Macros { get; set; } = new List<Macro>();
        public List<OnBoardMacro> OnBoardMacros { get; set; } = new List<OnBoardMacro>();
        public DeviceMappings Mappings { get; set; }

        [XmlIgnore]
        public List<Profile> Profiles { get; } = new List<Profile>();
        [XmlIgnore]
        public Guid ActiveProfileId { get; set; }
    }
}
