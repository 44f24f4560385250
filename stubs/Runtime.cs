// Stand-in for the host program's runtime and database services: only the members that the plug-in
// calls. The registry hands on to the framework's own (Mono keeps one per user).
namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();

        void Terminate();
    }

    public static class Registry
    {
        public static RegistryKey CurrentUser { get; } = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
    }

    public class RegistryKey : System.IDisposable
    {
        private readonly Microsoft.Win32.RegistryKey key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            this.key = key;
        }

        public RegistryKey OpenSubKey(string name, bool writable)
        {
            Microsoft.Win32.RegistryKey subKey = this.key.OpenSubKey(name, writable);
            return subKey == null ? null : new RegistryKey(subKey);
        }

        public object GetValue(string name, object defaultValue)
        {
            return this.key.GetValue(name, defaultValue);
        }

        public void Dispose()
        {
            this.key.Dispose();
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>
        /// The host's own key under the current user's registry.
        /// </summary>
        public string UserRegistryProductRootKey { get; } = "Software\\HostStandIn";
    }
}
