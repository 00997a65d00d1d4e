// Stand-in for the XUtils library (XUtilsGlobalDeskTop): the window that draws the graph.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace XUtils.Graph
{
    internal class UtilsSimpleGraphWindow : Window
    {
        private readonly WrapPanel legend = new WrapPanel { Margin = new Thickness(4) };
        private readonly GraphArea area = new GraphArea();
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };

        public UtilsSimpleGraphWindow()
        {
            Title = "Data - graf";
            Width = 800;
            Height = 450;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(legend, Dock.Top);
            panel.Children.Add(legend);
            panel.Children.Add(area);
            Content = panel;
            ShowLegend();

            // Samples come from the receive thread; they are drawn here, at most every 50 ms.
            timer.Tick += (s, e) =>
            {
                lock (UtilsSimpleGraph.samples)
                {
                    if (!UtilsSimpleGraph.samplesChanged)
                        return;
                    UtilsSimpleGraph.samplesChanged = false;
                }
                area.InvalidateVisual();
            };
            timer.Start();
            Closed += (s, e) => timer.Stop();
        }

        /// <summary>Names and ranges of the shown traces, in their colours.</summary>
        public void ShowLegend()
        {
            legend.Children.Clear();
            foreach (UtilsSimpleGraphItem item in UtilsSimpleGraph.items)
            {
                if (!item.shown)
                    continue;
                legend.Children.Add(new TextBlock
                {
                    Text = item.Name + " [" + item.ValueMin + " .. " + item.ValueMax + "]",
                    Foreground = new SolidColorBrush(item.PenColor),
                    Margin = new Thickness(0, 0, 12, 0),
                });
            }
            area.InvalidateVisual();
        }

        /// <summary>Each trace scaled from ValueMin (bottom) to ValueMax (top), the newest sample at the right.</summary>
        private class GraphArea : FrameworkElement
        {
            private readonly Pen penGrid = new Pen(new SolidColorBrush(Colors.LightGray), 1);

            protected override void OnRender(DrawingContext dc)
            {
                double width = ActualWidth, height = ActualHeight;
                dc.DrawRectangle(System.Windows.Media.Brushes.White, penGrid, new Rect(0, 0, width, height));
                dc.DrawLine(penGrid, new Point(0, height / 2), new Point(width, height / 2));

                UtilsSimpleGraphItem[] items;
                double[][] samples;
                int samplesShown;
                lock (UtilsSimpleGraph.samples)
                {
                    items = UtilsSimpleGraph.items;
                    samples = UtilsSimpleGraph.samples.ToArray();
                    samplesShown = UtilsSimpleGraph.samplesShown;
                }
                if (samples.Length < 2)
                    return;

                double step = width / System.Math.Max(samplesShown - 1, 1);
                double x0 = width - (samples.Length - 1) * step;
                for (int t = 0; t < items.Length; t++)
                {
                    UtilsSimpleGraphItem item = items[t];
                    if (!item.shown)
                        continue;
                    double range = item.ValueMax - item.ValueMin;
                    if (range == 0)
                        range = 1;

                    StreamGeometry geometry = new StreamGeometry();
                    using (StreamGeometryContext ctx = geometry.Open())
                    {
                        for (int i = 0; i < samples.Length; i++)
                        {
                            double v = t < samples[i].Length ? samples[i][t] : 0;
                            double y = height * (1 - (v - item.ValueMin) / range);
                            y = System.Math.Min(System.Math.Max(y, 0), height);
                            Point p = new Point(x0 + i * step, y);
                            if (i == 0)
                                ctx.BeginFigure(p, false, false);
                            else
                                ctx.LineTo(p, true, false);
                        }
                    }
                    geometry.Freeze();
                    dc.DrawGeometry(null, new Pen(new SolidColorBrush(item.PenColor), 1), geometry);
                }
            }
        }
    }
}
