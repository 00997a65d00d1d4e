// Stand-in for the XUtils library (XUtilsGlobalDeskTop): dialog helpers.
using System.Windows;

namespace XUtils.DialogsSimple
{
    public static class Utils01
    {
        public enum EnumToWhat
        {
            BigDialog,
            MedMeasure,
        }

        /// <summary>
        /// Sizes the dialog to the given percent of the owner, or of the screen's work area when
        /// there is no owner, and centres it there.
        /// </summary>
        public static void SetDialogSizeToOwner(Window owner, Window dialog, int widthPercent, int heightPercent, EnumToWhat what)
        {
            double width = owner != null ? owner.ActualWidth : SystemParameters.WorkArea.Width;
            double height = owner != null ? owner.ActualHeight : SystemParameters.WorkArea.Height;
            dialog.Width = width * widthPercent / 100;
            dialog.Height = height * heightPercent / 100;
            dialog.WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
        }
    }
}
