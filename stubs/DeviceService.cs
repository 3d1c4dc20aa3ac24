// Stand-in for the device service that the Contract.* clients talk to: the real one commands the
// mouse. It keeps one in-memory state of the connected device, shared by every client instance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.OnBoardMemLib;

namespace Contract.Common
{
    public class DeviceService
    {
        public static readonly DeviceService State = Load();

        public Device Device { get; set; } = new Device { Handle = 1 };
        public OnBoardMem OnBoardMemory { get; set; }
        public List<Macro> Macros { get; set; } = new List<Macro>();
        public List<OnBoardMacro> OnBoardMacros { get; set; } = new List<OnBoardMacro>();
        public DeviceMappings Mappings { get; set; }

        [XmlIgnore]
        public List<Profile> Profiles { get; } = new List<Profile>();
        [XmlIgnore]
        public Guid ActiveProfileId { get; set; }

        // The starting state comes from device.xml beside the program when there is one, else
        // the device starts empty; nothing is written back.
        private static DeviceService Load()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.xml");
            if (!File.Exists(path))
            {
                return new DeviceService();
            }
            using (var stream = File.OpenRead(path))
            {
                return (DeviceService)new XmlSerializer(typeof(DeviceService)).Deserialize(stream);
            }
        }
    }
}
