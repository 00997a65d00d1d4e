// Stand-in for the XUtils library (XUtilsGlobalDeskTop): running average over the last samples.
using System.Collections.Generic;

namespace XUtils.Math
{
    public class Everage
    {
        /// <summary>The member names are stored in settings files.</summary>
        public enum EnumEverageType
        {
            NoEverage,
            SimpleAvarageWin,
        }

        /// <summary>Takes effect from the next value.</summary>
        public EnumEverageType Type { get; set; }

        /// <summary>Window length in samples; takes effect from the next value.</summary>
        public int Items { get; set; }

        private readonly Queue<double> window = new Queue<double>();
        private double sum = 0;

        public Everage(EnumEverageType type, int items)
        {
            Type = type;
            Items = items;
        }

        /// <summary>
        /// Adds a sample and returns the mean of the last Items samples (the sample itself with
        /// NoEverage).
        /// </summary>
        public double NextValue(double value)
        {
            if (Type == EnumEverageType.NoEverage)
                return value;

            window.Enqueue(value);
            sum += value;
            while (window.Count > System.Math.Max(Items, 1))
                sum -= window.Dequeue();
            return sum / window.Count;
        }
    }
}
