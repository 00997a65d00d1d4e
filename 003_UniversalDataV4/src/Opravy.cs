using UniversalDataV4.Constants;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Values;

namespace UniversalDataV4
{
    /// <summary>
    /// Reads the patient's names from the group fetched as ConstantItems.Patient.InfoGroups.Basic.
    /// A missing group or item gives an empty string, so callers can compare and join the results.
    /// </summary>
    public static class Opravy
    {
        public static string GetNameFirst(InfoGroup basicGroup)
        {
            return GetName(basicGroup, ConstantItems.Patient.InfoGroups.BasicItems.NameFirst);
        }

        public static string GetNameLast(InfoGroup basicGroup)
        {
            return GetName(basicGroup, ConstantItems.Patient.InfoGroups.BasicItems.NameLast);
        }

        private static string GetName(InfoGroup basicGroup, string itemName)
        {
            if (basicGroup == null) return string.Empty;

            DataValuePrimitiveString item = basicGroup.Items.Get<DataValuePrimitiveString>(itemName);
            if (item == null) return string.Empty;

            return item.Value;
        }
    }
}
