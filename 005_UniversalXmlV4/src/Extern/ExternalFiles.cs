using UniversalDataV4.Node;

namespace UniversalXmlV4.Extern
{
  /// <summary>
  /// Import/Export die Daten im/vom externen Programm;
  /// EXCEL/WORD/...
  /// </summary>
  public class ExternalFiles
  {
    /// <summary>
    /// Import via EXCEL/WORD/...
    /// </summary>
    /// <param name="text">Titeltext</param>
    /// <param name="directory">Verzeichnis im/vom:</param>
    /// <param name="dataNodeBase">Import-Daten</param>
    /// <returns>true: OK, false: Abbruch</returns>
    public bool ImportWithProgress(string text, ref string directory, ref DataNodeBase dataNodeBase)
    {
      // Does nothing and always reports success.
      return true;
    }
    /// <summary>
    /// Export via EXCEL/WORD/...
    /// </summary>
    /// <param name="headerText">Titeltext</param>
    /// <param name="directory">Verzeichnis im/vom:</param>
    /// <param name="dataNodeBase">Export-Daten</param>
    /// <returns>true: OK, false: Abbruch</returns>
    public bool ExportWithProgress(string headerText, DataNodeBase dataNodeBase, ref string directory, string name)
    {
      // Does nothing and always reports success; directory and dataNodeBase are returned
      // unchanged.
      return true;
    }
  }
}
