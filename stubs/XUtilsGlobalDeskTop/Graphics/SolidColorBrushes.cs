// Stand-in for the XUtils library (XUtilsGlobalDeskTop): solid brushes made from colours.
using System.Windows.Media;

namespace XUtils.Graphics
{
    public static class SolidColorBrushes
    {
        public static SolidColorBrush GetByColor(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
