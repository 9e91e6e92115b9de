// Stand-in for the FDI DTM framework's uFdiDtm.Common, uFdiDtm.Status and uFdiDtm.DeviceUI
// assemblies, which the DTM framework loads with the DTM UI. Only the members that the DTM UI, the
// host stand-in and the other stand-ins use; the edit context keeps its pending values in memory.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace uFdiDtm.Status
{
    /// <summary>
    /// The licence of a package instance; an instance is a trial unless it is licensed.
    /// </summary>
    public enum LicenseType
    {
        Trial,
        Licensed
    }
}

namespace uFdiDtm.Common
{
    using uFdiDtm.Status;

    /// <summary>
    /// The package and its instance, as the DTM framework describes them in XML.
    /// </summary>
    [DataContract]
    public class PackageInfo
    {
        [DataMember]
        public CatalogItem CatalogItem { get; set; }

        [DataMember]
        public InstanceInfo InstanceInfo { get; set; }
    }

    [DataContract]
    public class CatalogItem
    {
        [DataMember]
        public string PackageId { get; set; }
    }

    [DataContract]
    public class InstanceInfo
    {
        [DataMember]
        public LicenseType LicenseType { get; set; }
    }
}

namespace uFdiDtm.Common.Utility
{
    using System.IO;

    /// <summary>
    /// Reads data contract XML with the framework's DataContractSerializer.
    /// </summary>
    public static class DataContractSerializer<T> where T : class
    {
        /// <summary>
        /// Returns the object that the XML describes, or null when the XML cannot be read as a T.
        /// </summary>
        public static T Deserialize(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    return new System.Runtime.Serialization.DataContractSerializer(typeof(T)).ReadObject(reader) as T;
                }
            }
            catch (SerializationException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}

namespace uFdiDtm.DeviceUI
{
    public delegate void CloseEventDelegate();

    /// <summary>
    /// A view that the DTM framework shows in the frame.
    /// </summary>
    public interface IDeviceUIView
    {
        /// <summary>
        /// Raised when the view asks the frame to close it.
        /// </summary>
        event CloseEventDelegate Close;

        bool Initialize();

        void OnOnlineStateChanged(bool state);

        void Refresh();

        bool PrepareToRelease();
    }

    /// <summary>
    /// The handler of a view's data management; it holds nothing in this stand-in.
    /// </summary>
    public class UiDmsHandler : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace uFdiDtm.DeviceUI.ViewModel
{
    using uFdiDtm.DeviceUI.Model;
    using uFdiDtm.Status;

    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The identification header of a device UI.
    /// </summary>
    public class DeviceIdentificationHeaderViewModel : ViewModelBase
    {
        public string DeviceName { get; set; }

        public string Description { get; set; }

        public string DeviceIcon { get; set; }

        public string ManufactureIcon { get; set; }

        public LicenseType LicenseType { get; set; }
    }

    /// <summary>
    /// The host of the device UIs: it manages their edit contexts and shows the progress view.
    /// </summary>
    public class DeviceUiHostViewModel : EditContextManager
    {
        private bool _IsShowProgressView;

        public bool IsShowProgressView
        {
            get { return this._IsShowProgressView; }
            set
            {
                this._IsShowProgressView = value;
                this.OnPropertyChanged("IsShowProgressView");
            }
        }
    }
}

namespace uFdiDtm.DeviceUI.Model
{
    using uFdiDtm.DeviceUI.ViewModel;
    using uFdiUIP.Core.Util;

    public delegate void ActiveEditContextChangedHandler(EditContext oldContext, EditContext newContext);

    public delegate void EditContextChangedHandler();

    /// <summary>
    /// Knows which edit context is active and tells when another one becomes active.
    /// </summary>
    public class EditContextManager : ViewModelBase
    {
        private EditContext _ActiveEditContext;

        public event ActiveEditContextChangedHandler ActiveEditContextChanged;

        public EditContext ActiveEditContext
        {
            get { return this._ActiveEditContext; }
            set
            {
                EditContext oldContext = this._ActiveEditContext;
                if (oldContext == value)
                {
                    return;
                }

                this._ActiveEditContext = value;
                this.OnPropertyChanged("ActiveEditContext");
                this.ActiveEditContextChanged?.Invoke(oldContext, value);
            }
        }
    }

    /// <summary>
    /// Holds the values that the user changed until they are written to the store or dropped.
    /// Commit and revert complete at once and then call the callback.
    /// </summary>
    public class EditContext
    {
        private readonly IDictionary<string, object> _Store;
        private readonly Dictionary<string, object> _Pending = new Dictionary<string, object>();

        /// <param name="host">The host whose progress view shows a commit or revert.</param>
        /// <param name="store">The values that a commit writes to.</param>
        public EditContext(DeviceUiHostViewModel host, IDictionary<string, object> store)
        {
            this.DeviceUiHostViewModel = host;
            this._Store = store;
        }

        /// <summary>
        /// Raised when a value is changed, committed or reverted.
        /// </summary>
        public event EditContextChangedHandler Changed;

        public DeviceUiHostViewModel DeviceUiHostViewModel { get; private set; }

        public bool HasChanges
        {
            get { return this._Pending.Count != 0; }
        }

        /// <summary>
        /// Records a pending value for the parameter at the path.
        /// </summary>
        public void SetValue(string path, object value)
        {
            this._Pending[path] = value;
            this.Changed?.Invoke();
        }

        public IAsyncResult BeginCommit(AsyncCallback callback, object asyncState)
        {
            foreach (KeyValuePair<string, object> change in this._Pending)
            {
                this._Store[change.Key] = change.Value;
            }

            return this.Complete(callback, asyncState);
        }

        public void EndCommit(IAsyncResult asyncResult)
        {
            asyncResult.AsyncWaitHandle.WaitOne();
        }

        public IAsyncResult BeginRevert(AsyncCallback callback, object asyncState)
        {
            return this.Complete(callback, asyncState);
        }

        public void EndRevert(IAsyncResult asyncResult)
        {
            asyncResult.AsyncWaitHandle.WaitOne();
        }

        private IAsyncResult Complete(AsyncCallback callback, object asyncState)
        {
            this._Pending.Clear();
            this.Changed?.Invoke();
            var operation = new DpiAsyncOperation(callback, asyncState);
            operation.Complete();
            return operation;
        }
    }
}
