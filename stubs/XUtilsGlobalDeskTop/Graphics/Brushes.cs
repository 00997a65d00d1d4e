// Stand-in for the XUtils library (XUtilsGlobalDeskTop): solid brushes made from colours.
using System.Windows.Media;

namespace XUtils.Graphics
{
    public static class Brushes
    {
        public static SolidColorBrush GetSolidColorBrush(Color color)
        {
            return SolidColorBrushes.GetByColor(color);
        }
    }
}
