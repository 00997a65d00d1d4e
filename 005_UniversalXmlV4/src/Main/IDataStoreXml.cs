using UniversalDataV4.DataStore;

namespace UniversalXmlV4.Main
{
  /// <summary>
  /// The XML data store, as DataStoreXml hands it out.
  /// </summary>
  public interface IDataStoreXml : IDataStoreBase
  {
  }
}
