/*
 * Round-trip tests for the XML writers and readers. Each test writes a value with ToXml, and where
 * the type has one, DataTo. It then reads the value back with the matching FromXml and DataFrom
 * and compares it with the original. xUnit creates a new class instance for each test, so every
 * test gets its own temporary directory, made in the constructor and removed in Dispose.
 * WriteValue and ReadValue keep the same order: the common DataValueBaseXml header first, then the
 * type-specific part supplied by the callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UniversalDataV4.Comments;
using UniversalDataV4.Constants;
using UniversalDataV4.Relations;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesGraphics;
using UniversalXmlV4.Values;
using Xunit;
using StoreMode = UniversalXmlV4.Constants.EnumStoreValuesType;
using Types = UniversalDataV4.Constants.ConstantTypes.EnumDataValueType;

namespace Tests
{
  public class UniversalXmlV4Tests : IDisposable
  {
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each instance gets a distinct folder
    /// name.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "UniversalXmlV4Tests_" + Guid.NewGuid().ToString("N"));

    public UniversalXmlV4Tests()
    {
      Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
      // The recursive delete also removes the .dat files that DataTo writes next to the XML.
      Directory.Delete(dir, true);
    }

    // writes a value's element as MainXml does and reads it back through the given reader calls
    private void WriteValue(string fileName, DataValueExtBase value, Action<XmlTextWriter> write)
    {
      using (XmlTextWriter xtw = new XmlTextWriter(Path.Combine(dir, fileName + ".xml"), null))
      {
        // ReadValue strips the "DV" prefix from this element name to recover the value type.
        xtw.WriteStartElement("DV" + value.DataValueType);
        DataValueBaseXml.ToXml(xtw, value);
        // The type-specific writes run inside the same element, after the common header.
        write(xtw);
        xtw.WriteEndElement();
      }
    }

    private T ReadValue<T>(string fileName, Action<XmlTextReader, T> read) where T : DataValueExtBase
    {
      using (XmlTextReader xtr = new XmlTextReader(Path.Combine(dir, fileName + ".xml")))
      {
        // Whitespace is skipped so that Read and the FromXml calls land on elements, not on
        // whitespace nodes.
        xtr.WhitespaceHandling = WhitespaceHandling.None;
        xtr.Read();
        // For example, "DVMatrix" would become "Matrix", parsed into the enum; GetInstance creates
        // an empty instance, and the cast throws if T does not match the stored type.
        T value = (T)UniversalDataV4.Others.TableOfClasses.GetInstance(
          (Types)Enum.Parse(typeof(Types), xtr.Name.Substring("DV".Length)), string.Empty);
        DataValueBaseXml.FromXml(xtr, value);
        read(xtr, value);
        return value;
      }
    }

    [Fact]
    public void FieldValuesAndHeaderReadBackEqual()
    {
      // Negative values and int.MaxValue test that the full Int32 range round-trips.
      var field = new DataValueFieldInt32("Counts", new[] { 1, -2, int.MaxValue }) { DescIdent = "d1", Valid = true };
      // The time has milliseconds, so the round trip must keep millisecond precision.
      field.DateTime = new DateTime(2020, 1, 2, 3, 4, 5, 6);
      WriteValue("V0000004", field, xtw =>
      {
        DataValueFieldXml.ToXml(xtw, field);
        // In ExtBin mode the data go to a separate .dat file, which the last assertion checks.
        DataValueFieldXml.DataTo(dir, "V0000004", xtw, field, StoreMode.ExtBin);
      });

      var back = ReadValue<DataValueFieldInt32>("V0000004", (xtr, v) =>
      {
        DataValueFieldXml.FromXml(xtr, v);
        DataValueFieldXml.DataFrom(dir, "V0000004", xtr, v);
      });
      Assert.Equal(field.Values, back.Values);
      // Name, time, DescIdent and Valid are compared as one array so a single failure shows all
      // four.
      Assert.Equal(new object[] { "Counts", field.DateTime, "d1", true }, new object[] { back.Name, back.DateTime, back.DescIdent, back.Valid });
      Assert.True(File.Exists(Path.Combine(dir, "V0000004.dat")));
    }

    [Theory]
    [InlineData(StoreMode.ExtBin)]
    [InlineData(StoreMode.ExtTxt)]
    public void MatrixValuesReadBackEqual(StoreMode mode)
    {
      var matrix = new DataValueMatrix2DBase() { Name = "M", SizeX = 2, SizeY = 3 };
      // 1e-300, π, 0.1 and double.MaxValue must come back exactly, so text mode must write doubles
      // at full precision.
      double[] values = { -1.5, Math.PI, 1e-300, 0.1, double.MaxValue, 42 };
      for (int i = 0; i < values.Length; i++)
        matrix.Values[i / 3, i % 3] = values[i];
      WriteValue("V0000001", matrix, xtw =>
      {
        DataValueMatrixXml.ToXml(xtw, matrix);
        DataValueMatrixXml.DataTo(dir, "V0000001", xtw, matrix, mode);
      });

      var back = ReadValue<DataValueMatrix2DBase>("V0000001", (xtr, v) =>
      {
        DataValueMatrixXml.FromXml(xtr, v);
        DataValueMatrixXml.DataFrom(dir, "V0000001", xtr, v);
      });
      Assert.Equal(2, back.SizeX);
      Assert.Equal(3, back.SizeY);
      Assert.Equal(matrix.Values, back.Values);
    }

    [Fact]
    public void CommentsReadBackEqual()
    {
      var comments = new CommentsMain();
      // Levels 255 and 0 test both ends of the range.
      comments.Add(new CommentItem() { Key = "Save", Value = "first run", Level = 255, DateTime = new DateTime(2021, 5, 6, 7, 8, 9, 10) });
      // This value holds XML special characters, which must be escaped on write and restored on
      // read.
      comments.Add(new CommentItem() { Key = "Note", Value = "<&\">", Level = 0, DateTime = new DateTime(2021, 5, 7) });
      UniversalXmlV4.Comment.Comments.ToXml(dir, "V0000002", comments);

      var back = new CommentsMain();
      UniversalXmlV4.Comment.Comments.FromXml(dir, "V0000002", back);
      // Comments are compared through their ToString output, so any field it includes must
      // round-trip.
      Assert.Equal(comments.Comments.Select(c => c.ToString()), back.Comments.Select(c => c.ToString()));

      UniversalXmlV4.Comment.Comments.ToXml(dir, "V0000003", new CommentsMain());
      var none = new CommentsMain();
      UniversalXmlV4.Comment.Comments.FromXml(dir, "V0000003", none);
      // Saving an empty list and reading it back leaves IsComments false.
      Assert.False(none.IsComments);
    }

    [Fact]
    public void RelationsReadBackEqualAndInOrder()
    {
      var relations = new Relations();
      var relations1 = Enumerable.Range(0, 11).Select(i =>
      {
        var relation = new Relation() { Name = "R" + i, DateTimeFrom = new DateTime(2022, 1, 1).AddDays(i), DateTimeTo = new DateTime(2023, 2, 3, 4, 5, 6, 7) };
        // the last relation keeps both path lists empty
        if (i == 10)
          return relation;
        relation.AddPathItemsFrom(new PathItem() { type = Types.InfPat, name = "Patient" }, false);
        relation.AddPathItemsFrom(new PathItem() { type = Types.ItmsNumPnt3DI32, name = "acc" }, false);
        relation.AddPathItemsTo(new PathItem() { type = Types.InfDev, name = "IMU" + i }, false);
        return relation;
      }).ToArray();
      relations.All = relations1;

      // Before anything has been saved to the directory, FromXml returns null.
      Assert.Null(UniversalXmlV4.Relation.Relations.FromXml(dir));
      UniversalXmlV4.Relation.Relations.ToXml(dir, relations);
      var back = UniversalXmlV4.Relation.Relations.FromXml(dir);

      // The key holds the name, both times in round-trip "o" format, then the From items followed
      // by the To items as type:name.
      Func<Relation, string> text = r => string.Join("|", new[] { r.Name, r.DateTimeFrom.ToString("o"), r.DateTimeTo.ToString("o") }
        .Concat(r.PathItemsFrom.Concat(r.PathItemsTo).Select(p => p.type + ":" + p.name)));
      // The sequences are compared in order, so the relations must come back in the order they
      // were saved.
      Assert.Equal(relations1.Select(text), back.Select(text));

      // saved again with fewer relations, only those come back
      relations.All = relations1.Take(2).ToArray();
      UniversalXmlV4.Relation.Relations.ToXml(dir, relations);
      Assert.Equal(relations1.Take(2).Select(text), UniversalXmlV4.Relation.Relations.FromXml(dir).Select(text));
    }

    [Fact]
    public void GraphicsLinesReadOnlyTheirOwnPoints()
    {
      // Reads the array as x,y pairs, so its length must be even.
      Func<float[], DataValueGraphicsLines> lines = xy =>
      {
        var graphic = new DataValueGraphicsLines();
        for (int i = 0; i < xy.Length; i += 2)
          graphic.Add(new DataValueGraphicsHelpPoint() { x = xy[i], y = xy[i + 1] });
        return graphic;
      };
      var graphics = new[] { lines(new[] { 1.5f, -2f }), lines(new[] { 3f, 4.25f, 5f, 6f }) };
      // Both graphics go into one file under a Graphics root, the first with one point and the
      // second with two.
      using (XmlTextWriter xtw = new XmlTextWriter(Path.Combine(dir, "Graphics.xml"), null))
      {
        xtw.WriteStartElement("Graphics");
        foreach (var graphic in graphics)
        {
          xtw.WriteStartElement("DV" + graphic.DataValueType);
          DataValueGraphicsXml.ToXml(xtw, graphic);
          xtw.WriteEndElement();
        }
        xtw.WriteEndElement();
      }

      var back = graphics.Select(g => new DataValueGraphicsLines()).ToArray();
      using (XmlTextReader xtr = new XmlTextReader(Path.Combine(dir, "Graphics.xml")))
      {
        foreach (var graphic in back)
        {
          // Moves to the next graphic's element; FromXml must stop at the end of its own element,
          // or the second graphic would read the first one's points.
          Assert.True(xtr.ReadToFollowing("DV" + graphic.DataValueType));
          DataValueGraphicsXml.FromXml(xtr, graphic);
        }
      }
      Func<DataValueGraphicsLines, string> text = g => string.Join(";", g.All.Select(p => p.x + "," + p.y));
      Assert.Equal(graphics.Select(text), back.Select(text));
    }
  }
}
