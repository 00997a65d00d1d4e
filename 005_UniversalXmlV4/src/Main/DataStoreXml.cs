using UniversalDataV4.DataStore;

namespace UniversalXmlV4.Main
{
  /// <summary>
  /// Zur Initialisierung - IDataStore.
  /// </summary>
  public class DataStoreXml
  {
    /// <summary>
    /// Instanz bekommen
    /// </summary>
    /// <returns>Instanz</returns>
    public static IDataStoreXml GetInstance()
    {
      // Lazy single instance without locking; all callers share one MainXml and its progress and
      // stop state.
      if (mainXml == null)
      {
        mainXml = new MainXml();
      }

      return mainXml;
    }

    private static MainXml mainXml = null;
  }
}
