// Stand-in for the UIP framework's uFdiUIP assemblies, which an FDI UIP is built on. Only the
// members that the UIPs and the other stand-ins use. A UIP ships its strings as the embedded
// string table <name>.Resources.Strings of its own assembly, which the resource provider reads
// ignoring the case of the keys, since such a table cannot hold two keys that differ in case.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace uFdiUIP.DataTypes.Enumerations
{
    public enum LogLevel
    {
        Warning,
        Error
    }
}

namespace uFdiUIP.DataTypes
{
    public class DpiList<T> : List<T>
    {
    }

    /// <summary>
    /// Names a parameter to read by its path.
    /// </summary>
    public class ReadSpecifier
    {
        public ReadSpecifier(string path)
        {
            this.Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace uFdiUIP.Core.Log
{
    using uFdiUIP.DataTypes.Enumerations;

    public interface ILogger
    {
        void Write(LogLevel level, string message);
    }

    /// <summary>
    /// Appends each line to the file name.log in the folder; it reads no log configuration.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly string _FilePath;

        public Logger(string name, string folder, string configFile)
        {
            this._FilePath = Path.Combine(folder, name + ".log");
        }

        public void Write(LogLevel level, string message)
        {
            File.AppendAllText(this._FilePath, string.Format("{0:o} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
        }
    }
}

namespace uFdiUIP.Core.Util
{
    /// <summary>
    /// An asynchronous operation that is finished by Complete.
    /// </summary>
    public class DpiAsyncOperation : IAsyncResult
    {
        private readonly AsyncCallback _Callback;
        private readonly ManualResetEvent _Completed = new ManualResetEvent(false);

        public DpiAsyncOperation(AsyncCallback callback, object asyncState)
        {
            this._Callback = callback;
            this.AsyncState = asyncState;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return this._Completed; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return this._Completed.WaitOne(0); }
        }

        /// <summary>
        /// Signals the wait handle, then calls the callback.
        /// </summary>
        public void Complete()
        {
            this._Completed.Set();
            this._Callback?.Invoke(this);
        }
    }
}

namespace uFdiUIP.Core
{
    using uFdiUIP.Core.Log;

    /// <summary>
    /// Names a UIP's assembly and the folder it lies in.
    /// </summary>
    public class AssemblyPackageInformation
    {
        public AssemblyPackageInformation(string name, string version, string publicKeyToken, string folder)
        {
            this.Name = name;
            this.Folder = folder;
        }

        public string Name { get; private set; }

        public string Folder { get; private set; }
    }

    public interface IDPIPackage
    {
    }

    public class DPIPackage : IDPIPackage
    {
        public DPIPackage(AssemblyPackageInformation packageInformation, ILogger log)
        {
        }
    }
}

namespace uFdiUIP.Core.Interfaces
{
    public interface IResourceProvider
    {
        string GetString(string key);
    }
}

namespace uFdiUIP.Core.Communication
{
    public interface IDeviceCommunication
    {
        void DisableCommunication();
    }
}

namespace uFdiUIP.Core.Device
{
    using Fdi.DeviceAccess;
    using Fdi.Frame;
    using uFdiUIP.Core.Communication;
    using uFdiUIP.Core.Interfaces;
    using uFdiUIP.Core.Log;
    using uFdiUIP.DataTypes;
    using uFdiUIP.DataTypes.Enumerations;

    public interface IDeviceModel : IDisposable
    {
        IResourceProvider ResourceProvider { get; }

        void Initialize();

        /// <summary>
        /// Ends this UIP's hold on the device.
        /// </summary>
        void DisableCommunication();
    }

    /// <summary>
    /// A UIP's communication with the device through the host's device access.
    /// </summary>
    public class FdiDeviceModel : IDeviceCommunication
    {
        private readonly IDeviceAccess _DeviceAccess;
        private readonly ILogger _Log;

        public FdiDeviceModel(IDeviceAccess deviceAccess, ILogger log, IFrame frame)
        {
            this._DeviceAccess = deviceAccess;
            this._Log = log;
        }

        /// <summary>
        /// Reads the first parameter of the list; returns its value, or null when the device
        /// gives none, for instance while another UIP holds it.
        /// </summary>
        public object CheckDeviceAccess(DpiList<ReadSpecifier> readList)
        {
            if (readList.Count == 0)
            {
                return null;
            }

            object value = this._DeviceAccess.Read(readList[0].Path);
            if (value == null)
            {
                this._Log?.Write(LogLevel.Warning, "No value read from the device for " + readList[0].Path);
            }

            return value;
        }

        public void DisableCommunication()
        {
            this._DeviceAccess.Release();
        }
    }
}

namespace uFdiUIP.Service
{
    using Fdi.Frame;
    using uFdiUIP.Core;
    using uFdiUIP.Core.Communication;
    using uFdiUIP.Core.Device;
    using uFdiUIP.Core.Interfaces;
    using uFdiUIP.Core.Log;
    using uFdiUIP.DataTypes.Enumerations;

    public class FdiFrameUiServices
    {
        public FdiFrameUiServices(IFrame frame, ILogger log)
        {
        }
    }

    public class TypeLoader
    {
        public TypeLoader(IDPIPackage package, ILogger log)
        {
        }
    }

    public static class DeviceFactory
    {
        /// <summary>
        /// Creates the device model of the UIP whose assembly the package information names; its
        /// resource provider reads the UIP's string table in the culture of the LCID.
        /// </summary>
        public static IDeviceModel CreateDeviceModel(uint lcid, string name, AssemblyPackageInformation packageInformation, object options, FdiFrameUiServices frameUiServices, IDeviceCommunication communication)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(packageInformation.Folder, packageInformation.Name + ".dll"));
            var resources = new ResourceManager(name + ".Resources.Strings", assembly) { IgnoreCase = true };
            return new DeviceModel(new ResourceProvider(resources, CultureInfo.GetCultureInfo((int)lcid)), communication);
        }

        private class ResourceProvider : IResourceProvider
        {
            private readonly ResourceManager _Resources;
            private readonly CultureInfo _Culture;

            public ResourceProvider(ResourceManager resources, CultureInfo culture)
            {
                this._Resources = resources;
                this._Culture = culture;
            }

            public string GetString(string key)
            {
                return this._Resources.GetString(key, this._Culture);
            }
        }

        private class DeviceModel : IDeviceModel
        {
            private IDeviceCommunication _Communication;

            public DeviceModel(IResourceProvider resourceProvider, IDeviceCommunication communication)
            {
                this.ResourceProvider = resourceProvider;
                this._Communication = communication;
            }

            public IResourceProvider ResourceProvider { get; private set; }

            /// <summary>
            /// The stand-in's device model has nothing to load.
            /// </summary>
            public void Initialize()
            {
            }

            public void DisableCommunication()
            {
                this._Communication.DisableCommunication();
            }

            public void Dispose()
            {
                this._Communication = null;
                this.ResourceProvider = null;
            }
        }
    }
}
