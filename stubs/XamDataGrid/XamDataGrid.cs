// Stand-in for the Infragistics WPF data presenter: the XamDataGrid that the Print UIP's view
// names under the xmlns "http://infragistics.com/DataPresenter". A plain WPF grid.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A data grid shown where the Print UIP places its XamDataGrid.
    /// </summary>
    public class XamDataGrid : DataGrid
    {
    }
}
