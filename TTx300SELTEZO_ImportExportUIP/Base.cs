/*
 * Gives derived classes property-change notification and the standard dispose pattern, where
 * Dispose calls the overridable Dispose(true) and then suppresses finalization.
 */
using System.ComponentModel;

namespace TTx300SELTEZO_ImportExportUIP
{
    public class Base : INotifyPropertyChanged, System.IDisposable
    {
        public Base() { }
        PropertyChangedEventHandler _Handler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _Handler += value; }
            remove { _Handler -= value; }
        }

        protected void OnPropertyChanged(string info)
        {
            // Raising with no subscribers does nothing; info is passed on unchanged as the
            // property name.
            _Handler?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposable)
        { }
    }
}
