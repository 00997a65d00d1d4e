using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using UniversalDataV4.Export;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;

using UniversalStorage.MatlabV1;
using UniversalStorageV4.Graphs;
using UniversalStorageV4.Main;

namespace UniversalStorageV4.ExportImport {
    /// <summary>
    /// Writes the series of stored devices to files as SetupExport says: tables for Excel
    /// (text with a separator) or images of their graphs.
    /// </summary>
    public static class Export {
        /// <summary>
        /// The user picks and loads devices and chooses the directory, which is remembered. Each
        /// set of a device goes to one file, or each of its series to a file of its own.
        /// </summary>
        public static void ToTarget(StorageMain storage, string headerText, SetupExport setupExport) {
            if (String.IsNullOrEmpty(headerText)) headerText = "Export polozky / polozek";
            DataValueInfoDevice[] devices = null;
            // devices is filled through ref. A false return ends the export before any dialog
            // opens.
            if (!storage.LoadWithProgressDevices(ref devices, false, headerText))
                return;
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog { Description = headerText, SelectedPath = setupExport.lastExportDir };
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            // The directory is stored and saved before any file is written, so it is kept even if
            // the export fails later.
            setupExport.lastExportDir = dlg.SelectedPath;
            storage.SetupSave();

            foreach (DataValueInfoDevice device in devices) {
                string deviceName = device.Name + (device.DateTimeXMLSpecified ? device.DateTime.ToString("_yyyyMMdd_HHmmss") : "");
                foreach (DataValueInfoSet set in device.Items.All) {
                    List<DataValueExtBase> series = GraphSimple.Series(set);
                    // Device, set and series names go through FileName before Path.Combine, so the
                    // chosen directory keeps its separators.
                    string fileName = deviceName + "_" + set.Name;
                    if (setupExport.numberOfFiles == SetupExport.EnumNumberOfFiles.DataSetToOneFile)
                        ToFile(Path.Combine(dlg.SelectedPath, FileName(fileName)), series, setupExport);
                    else
                        foreach (DataValueExtBase value in series)
                            ToFile(Path.Combine(dlg.SelectedPath, FileName(fileName + "_" + value.Name)), new List<DataValueExtBase> { value }, setupExport);
                }
            }
        }

        private static string FileName(string name) {
            // Every invalid character becomes '_'; on Windows "a/b:c" becomes "a_b_c".
            return String.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        }

        private static void ToFile(string path, List<DataValueExtBase> series, SetupExport setupExport) {
            if (setupExport.mainTarget == SetupExport.EnumMainTarget.Images) {
                // A factor below 1 is treated as 1. With factor 2, a graph of Width W is drawn at
                // 2W pixels, matching the bitmap size below.
                int times = Math.Max(setupExport.imageSizeTimes, 1);
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen()) {
                    dc.PushTransform(new ScaleTransform(times, times));
                    dc.DrawDrawing(GraphSimple.Draw(series));
                }
                // At 96 dpi one drawing unit is one pixel.
                RenderTargetBitmap bitmap = new RenderTargetBitmap(GraphSimple.Width * times, GraphSimple.Height * times, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                BitmapEncoder encoder;
                switch (setupExport.imageType) {
                    case SetupExport.EnumImageTypes.Bmp: encoder = new BmpBitmapEncoder(); break;
                    case SetupExport.EnumImageTypes.Jpg: encoder = new JpegBitmapEncoder(); break;
                    case SetupExport.EnumImageTypes.Gif: encoder = new GifBitmapEncoder(); break;
                    default: encoder = new PngBitmapEncoder(); break;
                }
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                // The extension is the enum name in lower case, so Jpg gives ".jpg". Any other
                // value falls back to the PNG encoder.
                using (FileStream stream = File.Create(path + "." + setupExport.imageType.ToString().ToLower()))
                    encoder.Save(stream);
            }
            else {
                // Encoding.UTF8 writes a byte order mark at the start of the file.
                File.WriteAllText(path + ".csv", ToTable(series, setupExport), Encoding.UTF8);
            }
        }

        /// <summary>
        /// The series side by side, a header row and one row per item. An item that carries a time
        /// gives it in its own column in place of its key, or not at all with NoTime.
        /// </summary>
        private static string ToTable(List<DataValueExtBase> series, SetupExport setupExport) {
            ExportParams exportParams = new ExportParams { separator = ";" };
            List<List<string>> columns = new List<List<string>>();
            foreach (DataValueExtBase value in series) {
                exportParams.columnNameBase = value.Name + " ";
                // Both casts require every series to be an item list; anything else throws
                // InvalidCastException.
                double[,] matrix = (double[,])MatlabMain.ConverToMatlab(value);
                string[] names = GraphSimple.ColumnNames(value, matrix.GetLength(1));
                DataValueItemsAnyValueBase items = (DataValueItemsAnyValueBase)value;
                ItemAnyValueBase first = null;
                // Whether a series is timed is decided from its first item. For timed series,
                // matrix column 0 is treated as the time and skipped below.
                bool timed = items.ValueCount > 0 && items.ValueToBase(0, out first) && (first is ItemTimeSpanValueBase || first is ItemDateTimeValueBase);
                if (timed && setupExport.timeToOutput != SetupExport.EnumTimeToOutput.NoTime) {
                    List<string> column = new List<string> { exportParams.columnNameBase + "Time" };
                    for (int i = 0; i < matrix.GetLength(0); i++) {
                        ItemAnyValueBase item;
                        items.ValueToBase(i, out item);
                        column.Add(TimeToString(item, first, setupExport));
                    }
                    columns.Add(column);
                }
                for (int j = timed ? 1 : 0; j < matrix.GetLength(1); j++) {
                    List<string> column = new List<string> { exportParams.columnNameBase + names[j] };
                    for (int i = 0; i < matrix.GetLength(0); i++)
                        column.Add(matrix[i, j].ToString("R", CultureInfo.InvariantCulture));
                    columns.Add(column);
                }
            }
            StringBuilder sb = new StringBuilder();
            // Series of different length are padded. With 3 items and 5 items the table has 6
            // rows, and the shorter columns end in empty cells.
            int rows = columns.Count > 0 ? columns.Max(column => column.Count) : 0;
            for (int i = 0; i < rows; i++)
                sb.AppendLine(String.Join(exportParams.separator, columns.Select(column => i < column.Count ? column[i] : "")));
            return sb.ToString();
        }

        private static string TimeToString(ItemAnyValueBase item, ItemAnyValueBase first, SetupExport setupExport) {
            bool fromZero = setupExport.timeToOutput == SetupExport.EnumTimeToOutput.FromZero;
            ItemDateTimeValueBase dateTime = item as ItemDateTimeValueBase;
            // a date and time stays one unless counted from the first item
            if (dateTime != null && !fromZero && setupExport.timeFormat == SetupExport.EnumTimeFormat.String)
                return dateTime.time.ToString("yyyy'.'MM'.'dd HH':'mm':'ss'.'fff", CultureInfo.InvariantCulture);
            // Example: first item at 10:00:00 and this item at 10:00:02.5. FromZero gives 2500
            // with IntMillis and 2.5 with FloatSeconds. Without FromZero a date keeps only its
            // time of day. first must be the same item kind as item, or the cast throws.
            TimeSpan time = dateTime != null
                ? (fromZero ? dateTime.time - ((ItemDateTimeValueBase)first).time : dateTime.time.TimeOfDay)
                : ((ItemTimeSpanValueBase)item).time - (fromZero ? ((ItemTimeSpanValueBase)first).time : TimeSpan.Zero);
            switch (setupExport.timeFormat) {
                case SetupExport.EnumTimeFormat.IntMillis:
                    // The cast truncates toward zero, so 2.9 ms gives 2.
                    return ((long)time.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
                case SetupExport.EnumTimeFormat.FloatSeconds:
                    return time.TotalSeconds.ToString("R", CultureInfo.InvariantCulture);
                default:
                    return time.ToString("c", CultureInfo.InvariantCulture);
            }
        }
    }
}
