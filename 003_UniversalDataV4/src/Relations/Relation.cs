using System;
using System.Collections.Generic;

namespace UniversalDataV4.Relations
{
  /// <summary>
  /// A link between two values, each given by its path from the top of the tree and a time.
  /// </summary>
  public class Relation
  {
    protected List<PathItem> pathItemsFrom = new List<PathItem>();
    protected List<PathItem> pathItemsTo = new List<PathItem>();

    public string Name { get; set; }

    public DateTime DateTimeFrom { get; set; }

    public DateTime DateTimeTo { get; set; }

    public IEnumerable<PathItem> PathItemsFrom
    {
      get { return pathItemsFrom; }
    }

    public IEnumerable<PathItem> PathItemsTo
    {
      get { return pathItemsTo; }
    }

    /// <summary>
    /// atStart puts the step in front, for paths built from a value up through its parents.
    /// </summary>
    public void AddPathItemsFrom(PathItem pathItem, bool atStart)
    {
      pathItemsFrom.Insert(atStart ? 0 : pathItemsFrom.Count, pathItem);
    }

    public void AddPathItemsTo(PathItem pathItem, bool atStart)
    {
      pathItemsTo.Insert(atStart ? 0 : pathItemsTo.Count, pathItem);
    }
  }
}
