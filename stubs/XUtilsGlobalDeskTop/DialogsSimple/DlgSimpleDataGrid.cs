// Stand-in for the XUtils library (XUtilsGlobalDeskTop): a window showing one data grid the caller fills.
using System.Windows;
using System.Windows.Controls;

namespace XUtils.DialogsSimple
{
    public class DlgSimpleDataGrid : Window
    {
        public DataGrid DG { get; } = new DataGrid();

        public DlgSimpleDataGrid()
        {
            Content = DG;
        }
    }
}
