/*
 * Builds outgoing packet text in a StringBuilder. Begin or Reset clears the text and advances the
 * ident, then the Add calls append " name=" fields with comma-separated values, and Paket returns
 * the result. numberBefore tracks whether a value has already been written since the last name.
 * Because of it, values added by separate calls after one name join into a single list.
 */
using Commun.Protocols.Base;
using System.Linq;
using System.Text;

namespace Commun.Protocols.TextTypeA
{
    public class PaketToSendData
    {
        protected StringBuilder sb = new StringBuilder();
        protected byte ident = 0;
        protected bool numberBefore = false;

        public int IdentMax { get; set; }

        public byte Ident { get { return ident; } }

        public void Reset()
        {
            sb.Clear();
            numberBefore = false;
            // When IdentMax is zero or less the ident never changes. Otherwise, starting from 0,
            // it steps 1, 2, ... IdentMax and then wraps to 0, so IdentMax 2 gives 1, 2, 0, 1.
            if (IdentMax > 0)
            {
                if (++ident > IdentMax)
                {
                    ident = 0;
                }
            }
        }

        /// <summary>
        /// Both methods can be overridden. Here Begin only resets and End appends nothing.
        /// </summary>
        public virtual void Begin()
        {
            Reset();
        }

        public virtual void End()
        {
        }

        /// <summary>
        /// names without '='
        /// </summary>
        /// <param name="dataName"></param>
        public void AddDataName(string dataName)
        {
            // The single empty string is skipped by the string overload, so only " name=" is
            // written and numberBefore is cleared.
            string[] s = { string.Empty };
            AddDataNameAndValues(dataName, s);
        }

        public void AddDataValues(params int[] dataValues)
        {
            // With a null name nothing is prefixed, so these values continue the current list,
            // behind a comma if a value was already written.
            AddDataNameAndValues(null, dataValues);
        }

        /// <summary>
        /// values without ','
        /// </summary>
        /// <param name="dataName"></param>
        /// <param name="dataValues"></param>
        public void AddDataNameAndValues(string dataName, params int[] dataValues)
        {
            if (!string.IsNullOrWhiteSpace(dataName))
            {
                // The leading space separates fields, and the receiver locates a field by its name
                // character followed by '='.
                sb.Append(" ").Append(dataName).Append("=");
                numberBefore = false;
            }
            if (dataValues != null && dataValues.Length > 0)
            {
                foreach (int value in dataValues)
                {
                    if (numberBefore) sb.Append(",");
                    sb.Append(value.ToString());
                    numberBefore = true;
                }
            }
        }

        /// <summary>
        /// values without ','
        /// </summary>
        /// <param name="dataName"></param>
        /// <param name="dataValues"></param>
        public void AddDataNameAndValues(string dataName, params string[] dataValues)
        {
            if (!string.IsNullOrWhiteSpace(dataName))
            {
                sb.Append(" ").Append(dataName).Append("=");
                numberBefore = false;
            }
            if (dataValues != null && dataValues.Length > 0)
            {
                foreach (string value in dataValues)
                {
                    // Blank entries are skipped entirely, so no empty items or doubled commas
                    // appear.
                    if (string.IsNullOrWhiteSpace(value)) continue;
                    if (numberBefore) sb.Append(",");
                    sb.Append(value);
                    numberBefore = true;
                }
            }
        }

        public void AddCmdAndData(int cmd, params int[] dataValues)
        {
            // V carries the command number and D the data, so cmd 17 with 50 gives " V=17 D=50".
            // With no data values, " D=" is still written.
            AddDataNameAndValues("V", cmd);
            AddDataNameAndValues("D", dataValues);
        }
        public void AddCmdAndData(int cmd, params string[] dataValues)
        {
            AddDataNameAndValues("V", cmd);
            AddDataNameAndValues("D", dataValues);
        }

        public string Paket { get { return sb.ToString(); } }
    }
}
