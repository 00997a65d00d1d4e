// Stand-in for the XUtils library (XUtilsGlobalDeskTop): window position kept in the settings XML.
using System.Windows;

namespace XUtils.Setup
{
    /// <summary>
    /// Width 0 means no position stored yet; the window then keeps its own.
    /// </summary>
    public class DialogPositionWPF
    {
        public double left;
        public double top;
        public double width;
        public double height;
        public bool maximized;

        /// <summary>Shrinks and moves the stored rectangle so it lies on the screen.</summary>
        public void TestToScreen(int screenWidth, int screenHeight)
        {
            if (width <= 0)
                return;
            width = System.Math.Min(width, screenWidth);
            height = System.Math.Min(height, screenHeight);
            left = System.Math.Max(0, System.Math.Min(left, screenWidth - width));
            top = System.Math.Max(0, System.Math.Min(top, screenHeight - height));
        }

        public void SetValues(Window window)
        {
            if (width <= 0)
                return;
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = left;
            window.Top = top;
            window.Width = width;
            window.Height = height;
            if (maximized)
                window.WindowState = WindowState.Maximized;
        }

        public void GetValues(Window window)
        {
            Rect bounds = window.RestoreBounds;
            if (bounds.IsEmpty)
                return;
            left = bounds.Left;
            top = bounds.Top;
            width = bounds.Width;
            height = bounds.Height;
            maximized = window.WindowState == WindowState.Maximized;
        }
    }
}
