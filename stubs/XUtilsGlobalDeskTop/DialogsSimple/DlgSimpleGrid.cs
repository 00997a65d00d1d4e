// Stand-in for the XUtils library (XUtilsGlobalDeskTop): a window whose content is a grid the caller fills.
using System.Windows;
using System.Windows.Controls;

namespace XUtils.DialogsSimple
{
    public class DlgSimpleGrid : Window
    {
        public Grid GridMain { get; } = new Grid();

        public DlgSimpleGrid()
        {
            Width = 600;
            Height = 500;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = GridMain;
        }
    }
}
