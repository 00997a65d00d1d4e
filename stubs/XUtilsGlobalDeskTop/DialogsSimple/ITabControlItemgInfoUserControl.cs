// Stand-in for the XUtils library (XUtilsGlobalDeskTop): what a page of DlgSimpleTabsUtils implements.
namespace XUtils.DialogsSimple
{
    public interface ITabControlItemgInfoUserControl
    {
        /// <summary>Gives the page its settings objects; called before SetValues.</summary>
        void ClassesToDlg(object[] objs);
        /// <summary>Settings to controls.</summary>
        void SetValues();
        /// <summary>Controls to settings.</summary>
        void GetValues();
    }
}
