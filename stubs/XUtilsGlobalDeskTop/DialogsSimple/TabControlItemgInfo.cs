// Stand-in for the XUtils library (XUtilsGlobalDeskTop): one page of DlgSimpleTabsUtils.
namespace XUtils.DialogsSimple
{
    public class TabControlItemgInfo
    {
        public string tabName;
        /// <summary>Pack URI of the page's XAML UserControl.</summary>
        public string tabContent;
        public string mainControlName;
        /// <summary>Handed to the page as ClassesToDlg(new object[] { dataToFromPage }).</summary>
        public object dataToFromPage;
    }
}
