/*
 * Saves and loads relations as one XML file each in a "Relations" subfolder. ToXml empties the
 * folder and then writes each relation under its index, so the files are V0000000.xml,
 * V0000001.xml and onward. Each file holds a Name, then a From and a To block, each with a
 * timestamp and a PathItems list whose items carry a type and a name. FromXml reads every file in
 * name order with a reader that expects exactly the element order ToXml writes, so the two methods
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UniversalDataV4.Constants;
using UniversalDataV4.Relations;

namespace UniversalXmlV4.Relation
{
  public class Relations
  {
    private const string relationTag = "Relation";
    private const string dateTimeTag = "DateTime";
    private const string fromTag = "From";
    private const string toTag = "To";
    private const string pathItemsTag = "PathItems";
    private const string pathItemTag = "PathItem";
    private const string typeTag = "Type";
    private const string nameTag = "Name";

    #region ToXml

    public static void ToXml(string directory, UniversalDataV4.Relations.Relations relations)
    {
      string directoryRelations = Path.Combine(directory, "Relations");

      if(!Directory.Exists(directoryRelations))
      {
        Directory.CreateDirectory(directoryRelations);
      }

      // Every file in the folder is read back, so the files of an earlier save go first.
      foreach(var file in Directory.GetFiles(directoryRelations))
      {
        File.Delete(file);
      }

      foreach(var relation in relations.All)
      {
        for(int i = 0; i < relations.All.Length; i++)
        {
          ToXmlRelation(directoryRelations, i, relations.All[i]);
        }
      }
    }

    private static void ToXmlRelation(string directory, int item, UniversalDataV4.Relations.Relation relation)
    {
      // The index is zero-padded to seven digits, for example 12 gives "V0000012.xml", so the name
      // sort in FromXml matches the index order.
      string nameFile = Path.Combine(directory, string.Format("V{0:D7}", item) + ".xml");

      using(XmlTextWriter xtw = new XmlTextWriter(File.Create(nameFile), null))
      {
        xtw.Formatting = Formatting.Indented;
        xtw.WriteStartDocument();

        xtw.WriteStartElement(relationTag);
        xtw.WriteElementString(nameTag, relation.Name);

        xtw.WriteStartElement(fromTag);
        // This pattern must match the ParseExact calls in FromXmlRelation.
        xtw.WriteElementString(dateTimeTag, relation.DateTimeFrom.ToString("yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff"));
        xtw.WriteStartElement(pathItemsTag);
        foreach(var pathItem in relation.PathItemsFrom)
        {
          {
            xtw.WriteStartElement(pathItemTag);
            // The type is written as its enum member name, and Enum.Parse reads it back, so
            // renaming a member makes older files fail to load.
            xtw.WriteAttributeString(typeTag, pathItem.type.ToString());
            xtw.WriteAttributeString(nameTag, pathItem.name);
            xtw.WriteEndElement();
          }
        }
        xtw.WriteEndElement();
        xtw.WriteEndElement();

        xtw.WriteStartElement(toTag);
        xtw.WriteElementString(dateTimeTag, relation.DateTimeTo.ToString("yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff"));
        xtw.WriteStartElement(pathItemsTag);
        foreach(var pathItem in relation.PathItemsTo)
        {
          {
            xtw.WriteStartElement(pathItemTag);
            xtw.WriteAttributeString(typeTag, pathItem.type.ToString());
            xtw.WriteAttributeString(nameTag, pathItem.name);
            xtw.WriteEndElement();
          }
        }
        xtw.WriteEndElement();
        xtw.WriteEndElement();
        xtw.WriteEndElement();

        xtw.WriteEndDocument();

        xtw.Close();
      }
    }

    #endregion

    #region FromXml

    public static UniversalDataV4.Relations.Relation[] FromXml(string directory)
    {
      // A missing folder returns null, not an empty array.
      if(!Directory.Exists(Path.Combine(directory, "Relations")))
        return null;

      List<UniversalDataV4.Relations.Relation> relations = new List<UniversalDataV4.Relations.Relation>();

      // Every file in the folder is read as a relation, whatever its name or extension; sorted,
      // the numbered names come back in their saved order.
      string[] files = Directory.GetFiles(Path.Combine(directory, "Relations"));
      Array.Sort(files);

      foreach(var file in files)
      {
        relations.Add(FromXmlRelation(file));
      }

      return relations.ToArray();
    }

    private static UniversalDataV4.Relations.Relation FromXmlRelation(string fileName)
    {
      UniversalDataV4.Relations.Relation relation = new UniversalDataV4.Relations.Relation();

      using(XmlTextReader xtr = new XmlTextReader(fileName))
      {
        xtr.WhitespaceHandling = WhitespaceHandling.None;

        xtr.Read();    // StartDocument
        xtr.Read();    // StartTag
        xtr.Read();    // Relation

        // The three reads leave the reader on the Name element; this reads its text and moves to
        // the From start tag.
        relation.Name = xtr.ReadElementContentAsString(); // Name
        // Steps into From, which puts the reader on its DateTime element.
        xtr.ReadStartElement();

        // Reads the timestamp and moves on to the PathItems element.
        relation.DateTimeFrom = DateTime.ParseExact(xtr.ReadElementContentAsString(), "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff", null);
        // An empty path list is written as an empty PathItems element, with no PathItem and no end
        // tag to read.
        bool pathItemsFrom = !xtr.IsEmptyElement;
        // For a non-empty list this moves onto the first PathItem; an empty element is consumed
        // whole.
        xtr.ReadStartElement();
        if(pathItemsFrom)
        {
          do
          {
            PathItem pathItem = new PathItem();
            pathItem.type = (ConstantTypes.EnumDataValueType)Enum.Parse(typeof(ConstantTypes.EnumDataValueType), xtr.GetAttribute(typeTag));
            pathItem.name = xtr.GetAttribute(nameTag);
            relation.AddPathItemsFrom(pathItem, false);
          } while(xtr.ReadToNextSibling(pathItemTag));
          xtr.ReadEndElement();
        }
        // Closes From, so the reader is on the To start tag.
        xtr.ReadEndElement();

        xtr.ReadStartElement();

        relation.DateTimeTo = DateTime.ParseExact(xtr.ReadElementContentAsString(), "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff", null);
        bool pathItemsTo = !xtr.IsEmptyElement;
        xtr.ReadStartElement();
        if(pathItemsTo)
        {
          do
          {
            PathItem pathItem = new PathItem();
            pathItem.type = (ConstantTypes.EnumDataValueType)Enum.Parse(typeof(ConstantTypes.EnumDataValueType), xtr.GetAttribute(typeTag));
            pathItem.name = xtr.GetAttribute(nameTag);
            relation.AddPathItemsTo(pathItem, false);
          } while(xtr.ReadToNextSibling(pathItemTag));
          xtr.ReadEndElement();
        }
        xtr.ReadEndElement();

        // Closes the Relation root after To.
        xtr.ReadEndElement();
      }

      return relation;
    }
    #endregion
  }
}
