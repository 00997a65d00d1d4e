using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItemsUni;

using UniversalStorage.MatlabV1;
using UniversalStorageV4.Main;

namespace UniversalStorageV4.Graphs {
    /// <summary>
    /// Shows the series of one stored device as lines, each column scaled to its own range.
    /// </summary>
    public class GraphSimple {
        public const int Width = 800;
        public const int Height = 450;

        private static readonly Color[] colors = { Colors.Red, Colors.Green, Colors.Blue, Colors.DarkOrange, Colors.DarkCyan, Colors.Magenta, Colors.Brown, Colors.Olive, Colors.Black };

        /// <summary>
        /// The user picks and loads one device; its series are drawn in a window.
        /// </summary>
        public void Simple(StorageMain storage, string headerText) {
            if (String.IsNullOrEmpty(headerText)) headerText = "Graf - vyber dat";
            DataValueInfoDevice[] devices = null;
            if (!storage.LoadWithProgressDevices(ref devices, true, headerText))
                return;
            List<DataValueExtBase> series = new List<DataValueExtBase>();
            foreach (DataValueInfoSet set in devices[0].Items.All)
                series.AddRange(Series(set));
            Window window = new Window {
                Title = "Graf - " + devices[0].Name,
                Width = Width,
                Height = Height,
                Owner = storage.Owner,
                Content = new Image { Source = new DrawingImage(Draw(series)), Stretch = Stretch.Fill }
            };
            window.ShowDialog();
        }

        /// <summary>
        /// The values of the set's lists that hold series of items.
        /// </summary>
        internal static List<DataValueExtBase> Series(DataValueInfoSet set) {
            List<DataValueExtBase> series = new List<DataValueExtBase>();
            foreach (DataValueInfoList list in set.Items.All)
                series.AddRange(list.ItemsAllBase.Where(value => value is DataValueItemsAnyValueBase));
            return series;
        }

        /// <summary>
        /// True when the first column of the series' matrix is the item key (number or time) and
        /// not a value.
        /// </summary>
        internal static bool IsKeyed(DataValueExtBase series) {
            return !(series is DataValueItemsUniBase);
        }

        /// <summary>
        /// Column names of the series: the field names of its first item, else numbers.
        /// </summary>
        internal static string[] ColumnNames(DataValueExtBase series, int columns) {
            ItemAnyValueBase first = null;
            DataValueItemsAnyValueBase itemsAny = (DataValueItemsAnyValueBase)series;
            if (IsKeyed(series) && itemsAny.ValueCount > 0 && itemsAny.ValueToBase(0, out first))
                return first.ValueNames;
            return Enumerable.Range(1, columns).Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// One line per value column of each series over the sample index, with a legend, on a
        /// Width x Height area.
        /// </summary>
        internal static Drawing Draw(List<DataValueExtBase> series) {
            DrawingGroup drawing = new DrawingGroup();
            using (DrawingContext dc = drawing.Open()) {
                dc.DrawRectangle(Brushes.White, new Pen(Brushes.LightGray, 1), new Rect(0, 0, Width, Height));
                int line = 0;
                foreach (DataValueExtBase value in series) {
                    double[,] matrix = (double[,])MatlabMain.ConverToMatlab(value);
                    int rows = matrix.GetLength(0);
                    string[] names = ColumnNames(value, matrix.GetLength(1));
                    for (int j = IsKeyed(value) ? 1 : 0; j < matrix.GetLength(1); j++, line++) {
                        Pen pen = new Pen(new SolidColorBrush(colors[line % colors.Length]), 1);
                        double[] column = Enumerable.Range(0, rows).Select(i => matrix[i, j]).Where(d => !double.IsNaN(d)).ToArray();
                        double min = column.Length > 0 ? column.Min() : 0;
                        double range = column.Length > 0 && column.Max() > min ? column.Max() - min : 1;
                        StreamGeometry geometry = new StreamGeometry();
                        using (StreamGeometryContext gc = geometry.Open()) {
                            for (int i = 0; i < rows; i++) {
                                Point point = new Point(Width * i / Math.Max(rows - 1, 1), Height - 20 - (Height - 40) * (matrix[i, j] - min) / range);
                                if (i == 0)
                                    gc.BeginFigure(point, false, false);
                                else
                                    gc.LineTo(point, true, false);
                            }
                        }
                        dc.DrawGeometry(null, pen, geometry);
                        dc.DrawText(new FormattedText(value.Name + " " + names[j], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12, pen.Brush), new Point(4 + 120 * (line % 6), 2 + 14 * (line / 6)));
                    }
                }
            }
            return drawing;
        }
    }
}
