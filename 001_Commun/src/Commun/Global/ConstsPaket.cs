namespace Commun.Global
{
    public class ConstsPaket
    {
        /// <summary>
        /// The numeric value of each entry is what goes on the wire after "V=".
        /// </summary>
        public enum EnumCmd : byte {
            Info,
            Stop,
            Start,
            SetSpeed,
            SetGain,
            SetData,

            Check,
        };

    }
}
