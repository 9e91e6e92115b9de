namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// A parameter that can be selected for import and export
    /// </summary>
    public class ImportExportParameter : Base
    {
        private bool _Selected;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
    }
}
