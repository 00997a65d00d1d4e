/*
 * Copies a patient's first name, last name and Ident from its Basic info group into plain string
 * fields.
 */
using UniversalDataV4.Constants;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;

namespace UniversalDataV4.PersonalInfo
{
  /// <summary>
  /// The measured person, taken from the Basic group of a patient value. Missing items stay empty.
  /// </summary>
  public class UserInfo
  {
    public string NameFirst = string.Empty;
    public string NameLast = string.Empty;
    public string Ident = string.Empty;

    public void Clear()
    {
      NameFirst = NameLast = Ident = string.Empty;
    }

    public void FromPatientInfo(DataValueInfoPatient patient)
    {
      // The names go through Opravy, which turns a missing group or item into an empty string, so
      // both names are overwritten on every call.
      InfoGroup basic = patient.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Basic);
      NameFirst = Opravy.GetNameFirst(basic);
      NameLast = Opravy.GetNameLast(basic);

      DataValuePrimitiveString ident = patient.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.Basic, ConstantItems.Patient.InfoGroups.BasicItems.Ident);
      // Ident is overwritten only when found, so a missing item keeps the earlier value unless
      // Clear ran first.
      if (ident != null)
      {
        Ident = ident.Value;
      }
    }
  }
}
