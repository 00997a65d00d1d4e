// Stand-in for the XUtils library (XUtilsGlobalDeskTop): live graph of the traces' values.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace XUtils.Graph
{
    public static class UtilsSimpleGraph
    {
        /// <summary>The traces, in the order given to CreateGraphItems.</summary>
        public static UtilsSimpleGraphItem[] items = new UtilsSimpleGraphItem[0];

        /// <summary>True while the graph window is open.</summary>
        public static volatile bool dlgDataShowVisible = false;

        /// <summary>How many of the latest samples the graph shows.</summary>
        internal static int samplesShown = 500;

        /// <summary>Samples, oldest first; each holds one value per trace. Locked by itself.</summary>
        internal static readonly List<double[]> samples = new List<double[]>();
        internal static bool samplesChanged = false;

        private static UtilsSimpleGraphWindow window = null;

        private static readonly Color[] colors =
        {
            Colors.Red, Colors.Green, Colors.Blue,
            Colors.DarkOrange, Colors.DarkCyan, Colors.Magenta,
            Colors.Brown, Colors.Olive, Colors.BlueViolet,
            Colors.Black, Colors.DeepPink, Colors.SeaGreen,
            Colors.SteelBlue, Colors.Goldenrod, Colors.Gray,
            Colors.Chocolate,
        };

        public static Color GetColor(int index)
        {
            return colors[index % colors.Length];
        }

        /// <summary>Replaces the traces and clears the samples drawn so far.</summary>
        public static void CreateGraphItems(UtilsSimpleGraphItem[] graphItems)
        {
            lock (samples)
            {
                items = graphItems;
                samples.Clear();
                samplesChanged = true;
            }
            UtilsSimpleGraphWindow shown = window;
            if (shown != null)
                shown.Dispatcher.BeginInvoke(new System.Action(shown.ShowLegend));
        }

        /// <summary>Opens the graph window, or brings it to the front when it is open.</summary>
        public static void DataGraphInit(Window owner)
        {
            if (window != null)
            {
                window.Activate();
                return;
            }
            window = new UtilsSimpleGraphWindow();
            if (owner != null)
                window.Owner = owner;
            else
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.Closed += (s, e) =>
            {
                dlgDataShowVisible = false;
                window = null;
            };
            window.Show();
            dlgDataShowVisible = true;
        }

        /// <summary>Settings dialog: samples shown and which traces are drawn.</summary>
        public static void ShowSettings(Window owner)
        {
            UtilsSimpleGraphSettings dlg = new UtilsSimpleGraphSettings();
            if (owner != null)
                dlg.Owner = owner;
            else
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (dlg.ShowDialog() == true)
            {
                lock (samples)
                {
                    TrimSamples();
                    samplesChanged = true;
                }
                if (window != null)
                    window.ShowLegend();
            }
        }

        /// <summary>
        /// Takes the current value of every trace as one new sample. May be called from any
        /// thread; the window draws the new samples on its own timer.
        /// </summary>
        public static void DataGraphValues()
        {
            lock (samples)
            {
                double[] sample = new double[items.Length];
                for (int i = 0; i < sample.Length; i++)
                    sample[i] = items[i].value;
                samples.Add(sample);
                TrimSamples();
                samplesChanged = true;
            }
        }

        private static void TrimSamples()
        {
            if (samples.Count > samplesShown)
                samples.RemoveRange(0, samples.Count - samplesShown);
        }
    }
}
