using System.Collections.Generic;

namespace UniversalDataV4.Relations
{
  /// <summary>
  /// The relations of one high value.
  /// </summary>
  public class Relations
  {
    protected List<Relation> relations = new List<Relation>();

    public Relation[] All
    {
      get { return relations.ToArray(); }
      set { relations = new List<Relation>(value); }
    }
  }
}
