using System.Collections.ObjectModel;

namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// A group of import/export parameters with one check box for all of them
    /// </summary>
    public class ParameterGroup : Base
    {
        private readonly ObservableCollection<ImportExportParameter> _ImportExportParameters = new ObservableCollection<ImportExportParameter>();
        private bool? _CheckAll = false;

        public ObservableCollection<ImportExportParameter> ImportExportParameters
        {
            get { return _ImportExportParameters; }
        }

        /// <summary>
        /// True when every parameter is selected, false when none is, null otherwise
        /// </summary>
        public bool? CheckAll
        {
            get { return _CheckAll; }
            set
            {
                _CheckAll = value;
                OnPropertyChanged("CheckAll");
            }
        }
    }
}
