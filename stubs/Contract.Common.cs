// Stand-in for the device service's Contract.Common types and its profile controller client,
// working on the shared DeviceService state.
using System;
using System.Linq;

namespace Contract.Common
{
    public class Device
    {
        public int Handle { get; set; }
    }

    public class Profile
    {
        public string Name { get; set; }
        public Guid ProfileId { get; set; }
    }

    [Flags]
    public enum ApplyProfileResults
    {
        MacroStoreOnBoardFailed = 1
    }

    public class ProfileControllerClient : IDisposable
    {
        private static readonly DeviceService state = DeviceService.State;

        public Profile Add(Device device)
        {
            return AddActiveProfile("Profile");
        }

        public Profile Duplicate(Profile profile)
        {
            return AddActiveProfile(profile.Name + " Copy");
        }

        public bool Rename(Profile profile)
        {
            lock (state)
            {
                var stored = state.Profiles.FirstOrDefault(p => p.ProfileId == profile.ProfileId);
                if (stored == null)
                {
                    return false;
                }
                stored.Name = profile.Name;
                return true;
            }
        }

        public bool Delete(Profile profile)
        {
            lock (state)
            {
                var stored = state.Profiles.FirstOrDefault(p => p.ProfileId == profile.ProfileId);
                if (stored == null)
                {
                    return false;
                }
                state.Profiles.Remove(stored);
                if (state.ActiveProfileId == stored.ProfileId)
                {
                    state.ActiveProfileId = state.Profiles.Count > 0 ? state.Profiles[0].ProfileId : Guid.Empty;
                }
                return true;
            }
        }

        public Profile GetActiveProfileByDeviceHandle(int handle)
        {
            lock (state)
            {
                var active = state.Profiles.FirstOrDefault(p => p.ProfileId == state.ActiveProfileId);
                if (active == null || handle != state.Device.Handle)
                {
                    return new Profile { Name = "" };
                }
                return Copy(active);
            }
        }

        public void Dispose()
        {
        }

        // The new profile is named after the first unused "<baseName> N" and becomes the active one.
        private static Profile AddActiveProfile(string baseName)
        {
            lock (state)
            {
                var number = 1;
                while (state.Profiles.Any(p => p.Name == baseName + " " + number))
                {
                    number++;
                }
                var profile = new Profile { Name = baseName + " " + number, ProfileId = Guid.NewGuid() };
                state.Profiles.Add(profile);
                state.ActiveProfileId = profile.ProfileId;
                return Copy(profile);
            }
        }

        // Callers get copies, as from a service in another process.
        private static Profile Copy(Profile profile)
        {
            return new Profile { Name = profile.Name, ProfileId = profile.ProfileId };
        }
    }
}
