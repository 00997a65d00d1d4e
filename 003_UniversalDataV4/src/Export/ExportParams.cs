/*
 * Holds a separator string and a column-name base for export, both starting empty.
 */
namespace UniversalDataV4.Export
{
    public class ExportParams
    {
        public string separator = string.Empty;
        public string columnNameBase = string.Empty;
    }
}
