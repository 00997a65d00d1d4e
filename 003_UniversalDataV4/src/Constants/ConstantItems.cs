/*
 * Gives each info type (patient, visit, measure and device) its group names, and under each group
 * the item names looked up inside it. Lookups match by plain string, so equal strings in different
 * types, such as every "Basic" or the two "Note" items, cannot be told apart by name alone.
 */
namespace UniversalDataV4.Constants
{
  /// <summary>
  /// Names of the info groups and of their items. The XML store makes a folder of each group
  /// name, so these must stay valid folder names.
  /// </summary>
  public static class ConstantItems
  {
    public static class Patient
    {
      public static class InfoGroups
      {
        public const string Basic = "Basic";
        public const string Doctor = "Doctor";

        /// <summary>
        /// UserInfo reads Ident through GetGroupAndItem and reads both names through Opravy.
        /// </summary>
        public static class BasicItems
        {
          public const string NameFirst = "NameFirst";
          public const string NameLast = "NameLast";
          public const string Ident = "Ident";
          public const string Note = "Note";
        }

        public static class DoctorItems
        {
          public const string Names = "Names";
        }
      }
    }

    public static class Visit
    {
      public static class InfoGroups
      {
        public const string Basic = "Basic";

        public static class BasicItems
        {
          public const string Name = "Name";
        }
      }
    }

    public static class Measure
    {
      public static class InfoGroups
      {
        public const string Basic = "Basic";

        public static class BasicItems
        {
          public const string Name = "Name";
        }
      }
    }

    public static class Device
    {
      public static class InfoGroups
      {
        public const string Basic = "Basic";

        public static class BasicItems
        {
          public const string Name = "Name";
          public const string Note = "Note";
        }
      }
    }
  }
}
