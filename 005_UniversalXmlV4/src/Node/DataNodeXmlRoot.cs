/*
 * Root node over a folder: a detail node with a new DataValueInfoRoot value, created without
 * writing to disk.
 */
using UniversalDataV4.Constants;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalXmlV4.Values;

namespace UniversalXmlV4.Node
{
  public class DataNodeXmlRoot : DataNodeXml
  {
    public DataNodeXmlRoot(string dirNameIn) : base(dirNameIn, new DataValueInfoRoot(), false)
    {
    }
  }
}
