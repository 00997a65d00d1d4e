/*
 * Writes and reads a node's comments as an XML file named after the node with ".cmt" added. ToXml
 * puts one Comment element per item under a Comments root, with key, value, level and timestamp as
 * attributes. FromXml reads the elements back in document order and adds each one to the given
 * CommentsMain. Both methods use the same timestamp pattern, so a file written with any other
 * pattern fails to load.
 */
using System;
using System.IO;
using System.Xml;
using UniversalDataV4.Comments;

namespace UniversalXmlV4.Comment
{
  internal class Comments
  {
    private const string comments = "Comments";
    private const string comment = "Comment";
    private const string key = "Key";
    private const string value = "Value";
    private const string level = "Level";
    private const string dateTime = "DateTime";

    public static void ToXml(string directory, string fileName, CommentsMain commentsMain)
    {
      // File.Create replaces any existing file of this name, so a save rewrites the whole comment
      // set.
      string nameFile = Path.Combine(directory, fileName + ".cmt");

      using(XmlTextWriter xtw = new XmlTextWriter(File.Create(nameFile), null))
      {
        xtw.Formatting = Formatting.Indented;
        xtw.WriteStartDocument();

        xtw.WriteStartElement(comments);
        foreach(var comment in commentsMain.Comments)
        {
          xtw.WriteStartElement(Comments.comment);
          xtw.WriteAttributeString(key, comment.Key);
          xtw.WriteAttributeString(value, comment.Value);
          xtw.WriteAttributeString(level, comment.Level.ToString());
          // The quoted letters between the fields and the fff milliseconds must stay identical to
          // the ParseExact pattern in FromXml.
          xtw.WriteAttributeString(dateTime, comment.DateTime.ToString("yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff"));
          xtw.WriteEndElement();
        }
        xtw.WriteEndElement();

        xtw.WriteEndDocument();

        xtw.Close();
      }
    }

    public static void FromXml(string directory, string fileName, CommentsMain commentsMain)
    {
      using(XmlTextReader xtr = new XmlTextReader(Path.Combine(directory, fileName + ".cmt")))
      {
        xtr.WhitespaceHandling = WhitespaceHandling.None;

        // These reads pass the declaration and the Comments element and land on the first Comment;
        // ReadToFollowing then moves to the next one. A file without comments has none to read.
        xtr.Read();    // StartDocument
        xtr.Read();    // StartTag
        xtr.Read();    // Comments
        if(xtr.Name != Comments.comment)
          return;
        do
        {
          CommentItem comment = new CommentItem();
          comment.Key = xtr.GetAttribute(key);
          comment.Value = xtr.GetAttribute(value);
          // The attribute must parse as a byte; a missing attribute or a value outside 0 to 255
          // throws.
          comment.Level = byte.Parse(xtr.GetAttribute(level));
          comment.DateTime = DateTime.ParseExact(xtr.GetAttribute(dateTime), "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff", null);
          // Each item is added as soon as it is read, so a parse failure partway leaves the
          // earlier items in commentsMain.
          commentsMain.Add(comment);
        } while(xtr.ReadToFollowing(Comments.comment));
      }
    }
  }
}
