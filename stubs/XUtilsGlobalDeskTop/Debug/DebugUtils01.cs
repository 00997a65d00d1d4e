// Stand-in for the XUtils library (XUtilsGlobalDeskTop): error reports shown to the user.
namespace XUtils.Debug
{
    public static class DebugUtils01
    {
        public enum EnumType
        {
            Error,
        }

        /// <summary>Shows text in a message box whose caption names the source and the method.</summary>
        public static void MessageBox(string source, string method, string text, EnumType type = EnumType.Error)
        {
            System.Windows.MessageBox.Show(text, source + " - " + method, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
    }
}
