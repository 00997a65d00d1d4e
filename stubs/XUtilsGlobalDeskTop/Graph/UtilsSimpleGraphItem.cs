// Stand-in for the XUtils library (XUtilsGlobalDeskTop): one trace of the live graph.
using System.Windows.Media;

namespace XUtils.Graph
{
    public class UtilsSimpleGraphItem
    {
        public string Name { get; set; }
        public Color PenColor { get; set; }
        /// <summary>Vertical range of the trace.</summary>
        public double ValueMin { get; set; }
        public double ValueMax { get; set; }
        /// <summary>Latest value; UtilsSimpleGraph.DataGraphValues takes it as the next sample.</summary>
        public double value;

        /// <summary>Set in the graph settings.</summary>
        internal bool shown = true;
    }
}
