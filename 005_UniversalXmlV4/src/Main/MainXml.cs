/*
 * Stores DataValueExtBase values as a tree of XML files and folders and loads them back from the
 * same layout. A value whose type has the High flag becomes a folder holding Value.xml, an
 * InfoGroups folder, relations and an Items folder. Each child in Items is named V plus seven
 * digits. Any other value is one XML file, with an optional .cmt comment file beside it. The
 * public Save, Update and Load methods reset the shared item counter and stop flag, and Save and
 * Update also set storeType, which ValueToXml reads to decide what to rewrite. Progress goes to
 * OnEventProgress every StepItems values, and StopRequest ends the value loops between two values.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Windows;

using UniversalDataV4.Constants;
using UniversalDataV4.DataStore;
using UniversalDataV4.Items;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesItemsUni;

using UniversalDataV4.InfGroups;
using UniversalXmlV4.Values;

using UniversalXmlV4.Comment;
using UniversalXmlV4.Relation;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.Others;
using UniversalDataV4.Relations;
using ValuesGraphics = UniversalDataV4.ValuesGraphics;

namespace UniversalXmlV4.Main
{
  /// <summary>
  /// DataStoreXml.GetInstance hands out a single shared instance, so the counter, stop flag, store
  /// type and progress handlers below are shared by every caller of it.
  /// </summary>
  class MainXml : IDataStoreXml
  {
    /// <summary>
    /// Store writes every value in full and lets ValuesToXml delete leftover numbered entries.
    /// Update rewrites a value's XML only when ChangeData is set and its comments only when
    /// ChangeComments is set.
    /// </summary>
    enum EnumStoreType { Store, Update }

    #region Xml->
    /// <summary>
    /// Matches V plus seven characters with any extension. Sorting puts the zero-padded names in
    /// number order, so V0000002 comes before V0000010 and the list keeps the saved order.
    /// </summary>
    internal List<DataValueExtBase> ValuesFromXml(string directory, bool all)
    {
      // load all values, who begin with "V*.*"
      string[] ss = Directory.GetFileSystemEntries(directory, "V???????.*");
      Array.Sort(ss);

      List<DataValueExtBase> dataValueExtBases = new List<DataValueExtBase>();

      DataValueExtBase dataValueExtBase = null;
      foreach (string url in ss)
      {
        // Checked before each entry; on a stop the values read so far are returned.
        if (StopRequest) return dataValueExtBases;

        dataValueExtBase = null;
        // V0000003.xml is read as file V0000003 in this folder. A name with another extension,
        // such as V0000003.cmt, is skipped here; the matching value reads its own comments.
        if (Path.HasExtension(url))
        {
          if (Path.GetExtension(url) == ".xml")
          {
            dataValueExtBase = this.ValueFromXml(Path.GetDirectoryName(url), Path.GetFileNameWithoutExtension(url), all);
          }
        }
        else
        { 
          // An entry with no extension is a high value's folder, and its content is read from the
          // Value.xml inside it.
          dataValueExtBase = this.ValueFromXml(url, string.Empty, all);
        }

        // A null result, from a missing file or a failed read, is left out. The values after it
        // move down, so list positions are not the numbers in the names.
        if (dataValueExtBase != null) dataValueExtBases.Add(dataValueExtBase);
      }

      return dataValueExtBases;
    }

    /// <summary>
    /// Builds one value from directory/fileName.xml, where a null or empty fileName means Value.
    /// Returns null when the file is missing, or when any step throws, after a message box shows
    /// the exception.
    /// </summary>
    internal DataValueExtBase ValueFromXml(string directory, string fileName, bool all)
    {
      try
      {
        DataValueExtBase dataValueExtBase = null;
        if (fileName == null || fileName == string.Empty)
        {
          fileName = "Value";
        }

        if (!File.Exists(Path.Combine(directory, fileName + ".xml"))) return null;

        using (XmlTextReader xmlTextReader = new XmlTextReader(Path.Combine(directory, fileName + ".xml")))
        {
          xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
          // With no resolver, no external entities or DTDs referenced by the file are fetched.
          xmlTextReader.XmlResolver = null;

          // ValueToXml writes no XML declaration and whitespace is skipped, so this first Read
          // lands on the root element.
          xmlTextReader.Read();

          string type = xmlTextReader.Name;
          // The root name is DV plus the type name, for example DVMatrix2d gives Matrix2d. An
          // unknown name makes Enum.Parse throw, and the catch below handles it.
          type = type.Remove(0, "DV".Length);
          ConstantTypes.EnumDataValueType dataValueType = (ConstantTypes.EnumDataValueType)Enum.Parse(typeof(ConstantTypes.EnumDataValueType), type);

          xmlTextReader.MoveToFirstAttribute();
          string userIdent = xmlTextReader.GetAttribute("UsrId", "");

          // ValueToXml writes UsrId only when it is not blank, so a missing attribute means an
          // empty ident.
          if (userIdent == null)
          {
            userIdent = string.Empty;
          }

          // If no instance exists for the type with this ident, the type with an empty ident is
          // tried next.
          if (dataValueType != ConstantTypes.EnumDataValueType.ItemsNumberUni)
          {
            dataValueExtBase = TableOfClasses.GetInstance(dataValueType, userIdent);
            if (dataValueExtBase == null)
            {
              dataValueExtBase = TableOfClasses.GetInstance(dataValueType, string.Empty);
            }
          }
          else
          {
            // A class name containing Default also needs ItemValueCount, parsed as a short. A
            // missing or non-numeric count throws, which the catch below handles.
            string itemsClassName = xmlTextReader.GetAttribute("ItemsClassName", "");
            if (itemsClassName.Contains("Default"))
            {
              string itemValueNumberString = xmlTextReader.GetAttribute("ItemValueCount", "");
              short itemValueCount = short.Parse(itemValueNumberString);
              dataValueExtBase = DataValueUni.GetInstanceItemsUni(itemsClassName, string.Empty, itemValueCount);
            }
            else
            {
              dataValueExtBase = DataValueUni.GetInstanceItemsUni(itemsClassName, string.Empty, 0);
            }
          }

          // The type and ident read from the file replace whatever the factory set.
          dataValueExtBase.DataValueType = dataValueType;
          dataValueExtBase.UserIdent = userIdent;

          // The reader moves forward only, so the reads follow the order of writes in ValueToXml:
          // base attributes, then default data, then type-specific content.
          DataValueBaseXml.FromXml(xmlTextReader, dataValueExtBase);

          // A high value's own XML holds only the base attributes; its contents come from the
          // folders next to it.
          if ((dataValueExtBase.DataValueType & ConstantTypes.EnumDataValueType.High) != 0)
          {
            DataValueInfoHighBase dataValueInfoHighBase = (DataValueInfoHighBase)dataValueExtBase;
            // Infogruppen vor den Items holen
            InfoGroup[] ig = this.FromXmlInfoGroups(directory, true);
            if (ig != null && ig.Length != 0)
            {
              dataValueInfoHighBase.InfoGroups.AddRange(ig);
            }

            if (all)
            {
              // Each child that is itself high loads its own Items folder the same way, so the
              // whole tree under this folder is read, and every value adds to itemProcessed.
              List<DataValueExtBase> dataValueExtBases = this.ValuesFromXml(Path.Combine(directory, "Items"), all);
              dataValueInfoHighBase.ItemsAllBase = dataValueExtBases.ToArray();
            }

            if (all)
            {
              UniversalDataV4.Relations.Relation[] relations = Relation.Relations.FromXml(directory);
              if (relations != null && relations.Length != 0)
              {
                dataValueInfoHighBase.Relations.All = relations;
              }
            }

          }
          else
          {
            // Same condition as the writer, so default data is read exactly when it was written.
            if (dataValueExtBase.ValueNames != null)
            {
              UniversalXmlV4.Values.DataValueDefaultXml.FromXml(xmlTextReader, dataValueExtBase);
            }

            // Keeping only the Main and Mainh bits leaves the kind of value. A kind that is not
            // listed reads nothing after the default data.
            switch (dataValueExtBase.DataValueType & (ConstantTypes.EnumDataValueType.Main | ConstantTypes.EnumDataValueType.Mainh))
            {
              case ConstantTypes.EnumDataValueType.Field:
                DataValueFieldBase dataValueFieldBase = (DataValueFieldBase)dataValueExtBase;
                DataValueFieldXml.FromXml(xmlTextReader, dataValueFieldBase);
                // DataFrom gets the same directory and file name that DataTo got when saving.
                DataValueFieldXml.DataFrom(directory, fileName, xmlTextReader, dataValueFieldBase);

                break;

              case ConstantTypes.EnumDataValueType.List:
                DataValueListBase dataValueListBase = (DataValueListBase)dataValueExtBase;
                DataValueListXml.FromXml(xmlTextReader, dataValueListBase);
                DataValueListXml.DataFrom(directory, fileName, xmlTextReader, dataValueListBase);

                break;

              // TimeValues from FieldClasses
              case ConstantTypes.EnumDataValueType.TimeProcesses:
              case ConstantTypes.EnumDataValueType.TimeHistoricalProcesses:
              case ConstantTypes.EnumDataValueType.TimeProcessesEx:
              case ConstantTypes.EnumDataValueType.TimeHistoricalProcessesEx:
              case ConstantTypes.EnumDataValueType.TimeScheduler:
              case ConstantTypes.EnumDataValueType.TimeSchedulerEx:
                // All six time kinds share one reader and have no DataFrom step, matching the
                // writer.
                DataValueListITimeValuesXml.FromXml(xmlTextReader, (DataValueItemsAnyValueBase)dataValueExtBase);
                break;

              case ConstantTypes.EnumDataValueType.Matrix2d:
                DataValueMatrix2DBase dataValueMatrix2DBase = (DataValueMatrix2DBase)dataValueExtBase;
                DataValueMatrixXml.FromXml(xmlTextReader, dataValueMatrix2DBase);
                DataValueMatrixXml.DataFrom(directory, fileName, xmlTextReader, dataValueMatrix2DBase);
                break;

              case ConstantTypes.EnumDataValueType.ImageBytes:
                ValuesGraphics.DataValueImageBytes dataValueImageBytes = (ValuesGraphics.DataValueImageBytes)dataValueExtBase;
                DataValueImageBytesXml.FromXml(xmlTextReader, dataValueImageBytes);
                DataValueImageBytesXml.DataFrom(directory, fileName, xmlTextReader, dataValueImageBytes);
                break;
              case ConstantTypes.EnumDataValueType.BitmapImage:
                ValuesGraphics.DataValueBitmapImage dataValueBitmapImage = (ValuesGraphics.DataValueBitmapImage)dataValueExtBase;
                DataValueBitmapImageXml.FromXml(xmlTextReader, dataValueBitmapImage);
                DataValueBitmapImageXml.DataFrom(directory, fileName, xmlTextReader, dataValueBitmapImage);
                break;

              case ConstantTypes.EnumDataValueType.Graphics:
                ValuesGraphics.DataValueGraphicsBase dataValueGraphicsBase = (ValuesGraphics.DataValueGraphicsBase)dataValueExtBase;
                DataValueGraphicsXml.FromXml(xmlTextReader, dataValueGraphicsBase);
                break;

              case ConstantTypes.EnumDataValueType.ItemsNumberUni:
                DataValuesNumberUniXml.FromXml(xmlTextReader, (DataValueItemsUniBase)dataValueExtBase);
                break;
            }
          }
        }

        // The comment file sits beside the XML with the same base name, for example V0000003.cmt
        // or Value.cmt.
        if (File.Exists(Path.Combine(directory, fileName + ".cmt")))
        {
          Comments.FromXml(directory, fileName, dataValueExtBase.Comments);
        }

        // Counted for every value read, nested ones too. With stepItems 10, handlers get 10, 20,
        // 30 and so on.
        this.itemProcessed++;

        // отображение событий
        if (this.stepItems > 0)
        {
          if (itemProcessed % stepItems == 0)
          {
            if (this.delegateEventProgress != null)
            {
              this.delegateEventProgress(this.itemProcessed);
            }
          }
        }

        // Cleared after loading, the same as after writing in ValueToXml.
        dataValueExtBase.ChangeGlobal = false;

        return dataValueExtBase;
      }
      catch (Exception e)
      {
        // Any exception is shown to the user and turned into null, so a batch load goes on with
        // the next entry.
        MessageBox.Show(e.ToString(), "!!! FromXml - ValueFromXml !!!");
        return null;
      }
    }
    #endregion Xml->

    #region DataStore->
    /// <summary>
    /// Try to save a value as Xml
    /// </summary>
    /// <param name="directory">direcotry where to save the value</param>
    /// <param name="dataValueBase">the value to save</param>
    public void Save(string directory, DataValueExtBase dataValueBase)
    {
      // The number 65535 means unnumbered, so the value is written as Value in the given folder.
      this.storeType = MainXml.EnumStoreType.Store;
      this.itemProcessed = 0;
      this.stopRequest = false;

      this.ValueToXml(directory, 65535, dataValueBase, false);

      if (this.delegateEventProgress != null)
      {
        // Sent once after the whole save, after any step counts, so a handler can tell the end
        // from a count.
        this.delegateEventProgress(int.MaxValue);
      }
    }
    /// <summary>
    /// Save a value with name where the number is the number
    /// Use this function for values collections, without changing the value!
    /// </summary>
    /// <param name="directory">The directory to save</param>
    /// <param name="dataValueBase">the value to save</param>
    /// <param name="number">the collection number</param>
    public void Save(string directory, DataValueExtBase dataValueBase, ushort number)
    {
      // For a high value the number names a folder, for example V0000007; for any other value it
      // names the file V0000007.xml. Passing 65535 acts like the overload without a number.
      this.storeType = MainXml.EnumStoreType.Store;
      this.itemProcessed = 0;
      this.stopRequest = false;

      this.ValueToXml(directory, number, dataValueBase, false);

      if (this.delegateEventProgress != null)
      {
        this.delegateEventProgress(int.MaxValue);
      }
    }
    /// <summary>
    /// Try to save values
    /// </summary>
    /// <param name="directory">the directory to save to</param>
    /// <param name="dataValueBases">the values to save</param>
    public void Save(string directory, DataValueExtBase[] dataValueBases)
    {
      this.storeType = MainXml.EnumStoreType.Store;
      this.itemProcessed = 0;
      this.stopRequest = false;

      // With an empty subDir the values are numbered from 0 straight into directory, and nothing
      // is deleted there.
      this.ValuesToXml(directory, string.Empty, dataValueBases);

      if (this.delegateEventProgress != null)
      {
        this.delegateEventProgress(int.MaxValue);
      }
    }
    /// <summary>
    /// Try to update the value, only changed data is written
    /// </summary>
    /// <param name="directory">the directory to save to</param>
    /// <param name="dataValueBase">the values to save</param>
    public void Update(string directory, string fileName, DataValueExtBase dataValueBase)
    {
      // Writes directory/fileName.xml; an empty or null name falls back to Value.
      this.storeType = MainXml.EnumStoreType.Update;
      this.itemProcessed = 0;
      this.stopRequest = false;

      this.ValueToXml(directory, fileName, dataValueBase, false);
      // Back to Store, so that children added later through ValueToXml are written whole.
      this.storeType = MainXml.EnumStoreType.Store;

      if (this.delegateEventProgress != null)
      {
        this.delegateEventProgress(int.MaxValue);
      }
    }

    public void Update(string directory, DataValueExtBase dataValueBase)
    {
      this.storeType = MainXml.EnumStoreType.Update;
      this.itemProcessed = 0;
      this.stopRequest = false;

      this.ValueToXml(directory, 65535, dataValueBase, false);
      // Reset for the same reason as in the overload above.
      this.storeType = MainXml.EnumStoreType.Store;

      if (this.delegateEventProgress != null)
      {
        this.delegateEventProgress(int.MaxValue);
      }
    }

    public void Update(string directory, DataValueExtBase[] dataValueBases)
    {
      this.storeType = MainXml.EnumStoreType.Update;
      this.itemProcessed = 0;
      this.stopRequest = false;

      // In Update mode ValuesToXml never deletes entries, even if the array got shorter.
      this.ValuesToXml(directory, string.Empty, dataValueBases);
      this.storeType = MainXml.EnumStoreType.Store;

      if (this.delegateEventProgress != null)
      {
        this.delegateEventProgress(int.MaxValue);
      }
    }

    /// <summary>
    /// Tries to load the value 
    /// </summary>
    /// <param name="directory">the directory where the values are saved</param>
    /// <param name="all">if set, the values are recursively load (for high values)</param>
    /// <returns></returns>
    public DataValueExtBase Load(string directory, bool all)
    {
      // Loading does not read storeType, so only the counter and the stop flag are reset.
      this.itemProcessed = 0;
      this.stopRequest = false;

      return this.ValueFromXml(directory, null, all);
    }
    /// <summary>
    /// Tries to load the value with specified file name
    /// </summary>
    /// <param name="directory">the directory</param>
    /// <param name="all">if set, the values are recursively load (for high values)</param>
    /// <returns></returns>
    public DataValueExtBase Load(string directory, string fileName, bool all)
    {
      this.itemProcessed = 0;
      this.stopRequest = false;

      return this.ValueFromXml(directory, fileName, all);
    }
    /// <summary>
    /// Tries to load the value with the specified number within the directory
    /// </summary>
    /// <param name="directory">the directory where the values are saved</param>
    /// <param name="all">if set, the values are recursively load (for high values)</param>
    /// <returns></returns>
    public DataValueExtBase Load(string directory, ushort number, bool all)
    {
      this.itemProcessed = 0;
      this.stopRequest = false;

      // Same name scheme as ValueToXml, for example number 42 gives folder "V0000042", or file
      // "V0000042.xml" for a value that is not high.
      if (File.Exists(Path.Combine(directory, string.Format("V{0:D7}", number) + ".xml")))
      {
        return this.ValueFromXml(directory, string.Format("V{0:D7}", number), all);
      }
      directory = Path.Combine(directory, string.Format("V{0:D7}", number));

      return this.ValueFromXml(directory, null, all);
    }
    /// <summary>
    /// Trys ro load many values
    /// </summary>
    /// <param name="directory">the directory to load from</param>
    /// <param name="all">if set, the child values are also load</param>
    /// <returns></returns>
    public List<DataValueExtBase> LoadMany(string directory, bool all)
    {
      this.itemProcessed = 0;
      this.stopRequest = false;

      return this.ValuesFromXml(directory, all);
    }
    #endregion DataStore->

    /// <summary>
    /// Counts every .xml file in path and in all its subfolders, recursively; .cmt and other files
    /// are not counted.
    /// </summary>
    public int Items(string path)
    {
      int items = Directory.GetFiles(path, "*.xml").Length;

      string[] ss = Directory.GetDirectories(path);
      foreach (string s in ss)
      {
        items += Items(s);
      }

      return items;
    }

    #region IDataStore
    /// <summary>
    /// Handlers are joined and removed with Delegate.Combine and Delegate.Remove; a null field
    /// means none are attached.
    /// </summary>
    internal DelegateEventProgress delegateEventProgress = null;
    public event DelegateEventProgress OnEventProgress
    {
      add { this.delegateEventProgress = (DelegateEventProgress)Delegate.Combine(this.delegateEventProgress, value); }
      remove { this.delegateEventProgress = (DelegateEventProgress)Delegate.Remove(this.delegateEventProgress, value); }
    }
    /// <summary>
    /// Values read or written since the last reset by a public Save, Update or Load.
    /// </summary>
    private int itemProcessed = 0;
    /// <summary>
    /// Progress is reported each time the counter is a multiple of this; zero or below turns off
    /// the step reports.
    /// </summary>
    private int stepItems = 10;
    /// <summary>
    /// Each public entry point sets this back to false, so a stop from an earlier run does not
    /// carry over.
    /// </summary>
    private bool stopRequest = false;
    private Object stopRequestLock = new object();
    private EnumStoreType storeType = EnumStoreType.Store;
    /// <summary>
    /// Passed to every DataTo call, so it controls how field, list, matrix and image data are
    /// stored.
    /// </summary>
    private Constants.EnumStoreValuesType storeValuesType = Constants.EnumStoreValuesType.ExtBin;

    public int StepItems
    {
      get { return this.stepItems; }
      set { this.stepItems = value; }
    }
    public int Item
    {
      get { return this.itemProcessed; }
      set { this.itemProcessed = value; }
    }
    /// <summary>
    /// The lock makes reads and writes of the flag safe between the thread that asks for the stop
    /// and the thread doing the work.
    /// </summary>
    public bool StopRequest
    {
      get { lock (this.stopRequestLock) { return this.stopRequest; } }
      set { lock (this.stopRequestLock) { this.stopRequest = value; } }
    }
    /// <summary>
    /// Gives the folder ValueToXml uses for a high child at that position. For example dir data and
    /// number 5 give data\Items\V0000005.
    /// </summary>
    public string GetChildDirectory(string dir, uint number)
    {
      string newDir = Path.Combine(dir, "Items");
      newDir = Path.Combine(newDir, string.Format("V{0:D7}", number));

      return newDir;
    }
    public Constants.EnumStoreValuesType StoreValuesType
    {
      get { return this.storeValuesType; }
      set { this.storeValuesType = value; }
    }
    #endregion IDataStore

    #region To Xml
    /// <summary>
    /// Speichert die zu speichernden Daten im Xml aus
    /// </summary>
    public void ValuesToXml(string directory, string subDir, DataValueExtBase[] dataValueExtBases)
    {
      // A non-empty subDir is Items or an info group name, and its folder is created when missing.
      if (subDir != string.Empty)
      {
        directory = Path.Combine(directory, subDir);

        if (!Directory.Exists(directory))
        {
          Directory.CreateDirectory(directory);
        }
      }

      // The array index becomes the number in the name, so the third value is written as V0000002.
      for (ushort i = 0; i < dataValueExtBases.Length; i++)
      {
        // A stop ends the loop between values; values already written stay on disk.
        if (this.stopRequest)
        {
          return;
        }

        ValueToXml(directory, i, dataValueExtBases[i], false);
      }

      // A stored collection of a high value (its Items or an info group) drops the entries numbered
      // past it, left from an earlier save with more values.
      if (subDir != string.Empty && this.storeType == EnumStoreType.Store)
      {
        foreach (string url in Directory.GetFileSystemEntries(directory, "V???????.*"))
        {
          ushort number;
          // Substring(1) drops the V. For example, an earlier save wrote V0000000 to V0000004 and
          // this one writes three values, so V0000003 and V0000004 are deleted with their .cmt
          // files or folders. Names whose digits don't parse are kept.
          if (ushort.TryParse(Path.GetFileNameWithoutExtension(url).Substring(1), out number) && number >= dataValueExtBases.Length)
          {
            if (Directory.Exists(url)) Directory.Delete(url, true); else File.Delete(url);
          }
        }
      }
    }

    /// <summary>
    /// Item 65535 means unnumbered and keeps the name Value. Otherwise a high value gets its own V
    /// folder with Value.xml inside, and any other value becomes a file, for example item 12 gives
    /// V0000012.xml.
    /// </summary>
    public string ValueToXml(string directory, ushort item, DataValueExtBase dataValueBase, bool onlyThis)
    {
      string fileName = "Value";

      if (item != 65535)
      {
        if ((dataValueBase.DataValueType & ConstantTypes.EnumDataValueType.High) != 0)
        {
          directory = Path.Combine(directory, string.Format("V{0:D7}", item));
          // CreateDirectory does nothing when the folder already exists.
          Directory.CreateDirectory(directory);
        }
        else
        {
          fileName = string.Format("V{0:D7}", item);
        }
      }

      return ValueToXml(directory, fileName, dataValueBase, onlyThis);
    }

    /// <summary>
    /// Writes one value and, for a high value, everything under it. Returns the XML path even when
    /// Update mode skipped writing the file.
    /// </summary>
    public string ValueToXml(string directory, string valueName, DataValueExtBase dataValueBase, bool onlyThis)
    {
      if (string.IsNullOrEmpty(valueName))
      {
        valueName = "Value";
      }

      string xmlPath = Path.Combine(directory, valueName + ".xml");
      XmlTextWriter xmlTextWriter = null;

      // In Update mode an unchanged value keeps its old file. Its children and comments are still
      // processed below, so a changed child of an unchanged parent is still written.
      if (this.storeType == EnumStoreType.Store ||
        (this.storeType == EnumStoreType.Update && dataValueBase.ChangeData))
      {
        // A null encoding makes XmlTextWriter write UTF-8; any existing file is overwritten.
        xmlTextWriter = new XmlTextWriter(xmlPath, null);
      }

      if (xmlTextWriter != null)
      {
        xmlTextWriter.Formatting = Formatting.Indented;

        // ValueFromXml strips this DV prefix to get the type back, for example DVList gives List.
        xmlTextWriter.WriteStartElement("DV" + dataValueBase.DataValueType.ToString());

        if (!string.IsNullOrWhiteSpace(dataValueBase.UserIdent))
        {
          xmlTextWriter.WriteAttributeString("UsrId", dataValueBase.UserIdent);
        }

        UniversalXmlV4.Values.DataValueBaseXml.ToXml(xmlTextWriter, dataValueBase);
      }

      // A high value's XML holds only the base attributes. Info groups and relations are written
      // next, then the children go to Items through ValuesToXml, which recurses into high children
      // and deletes extras in Store mode.
      if ((dataValueBase.DataValueType & ConstantTypes.EnumDataValueType.High) != 0)
      {
        // Values bestehen aus einzelnen unter Values

        DataValueInfoHighBase dataValueInfoHighBase = (DataValueInfoHighBase)dataValueBase;

        if (dataValueInfoHighBase.IsInfoGroups)
        {
          this.ToXmlInfoGroups(directory, dataValueInfoHighBase.InfoGroups);
        }

        if (dataValueInfoHighBase.IsRelations)
        {
          Relation.Relations.ToXml(directory, dataValueInfoHighBase.Relations);
        }

        this.ValuesToXml(directory, "Items", dataValueInfoHighBase.ItemsAllBase.ToArray());
      }
      else
      {
        // When the writer was skipped in Update mode, none of this content is written.
        if (xmlTextWriter != null)
        {
          if (dataValueBase.ValueNames != null)
          {
            UniversalXmlV4.Values.DataValueDefaultXml.ToXml(xmlTextWriter, dataValueBase);
          }

          // Same mask and cases as in ValueFromXml. Each ToXml and DataTo pair matches a FromXml
          // and DataFrom pair there, and storeValuesType picks the storage form.
          switch (dataValueBase.DataValueType & (ConstantTypes.EnumDataValueType.Main | ConstantTypes.EnumDataValueType.Mainh))
          {
            case ConstantTypes.EnumDataValueType.Field:
              UniversalXmlV4.Values.DataValueFieldXml.ToXml(xmlTextWriter, (DataValueFieldBase)dataValueBase);
              UniversalXmlV4.Values.DataValueFieldXml.DataTo(directory, valueName, xmlTextWriter, (DataValueFieldBase)dataValueBase, this.storeValuesType);

              break;

            case ConstantTypes.EnumDataValueType.List:
              UniversalXmlV4.Values.DataValueListXml.ToXml(xmlTextWriter, (DataValueListBase)dataValueBase);
              UniversalXmlV4.Values.DataValueListXml.DataTo(directory, valueName, xmlTextWriter, (DataValueListBase)dataValueBase, this.storeValuesType);

              break;

            // TimeValues from FieldClasses
            case ConstantTypes.EnumDataValueType.TimeProcesses:
            case ConstantTypes.EnumDataValueType.TimeHistoricalProcesses:
            case ConstantTypes.EnumDataValueType.TimeProcessesEx:
            case ConstantTypes.EnumDataValueType.TimeHistoricalProcessesEx:
            case ConstantTypes.EnumDataValueType.TimeScheduler:
            case ConstantTypes.EnumDataValueType.TimeSchedulerEx:
              UniversalXmlV4.Values.DataValueListITimeValuesXml.ToXml(xmlTextWriter, (DataValueItemsAnyValueBase)dataValueBase);
              break;

            case ConstantTypes.EnumDataValueType.Matrix2d:
              DataValueMatrixXml.ToXml(xmlTextWriter, (DataValueMatrix2DBase)dataValueBase);
              DataValueMatrixXml.DataTo(directory, valueName, xmlTextWriter, (DataValueMatrix2DBase)dataValueBase, this.storeValuesType);

              break;

            case ConstantTypes.EnumDataValueType.ImageBytes:
              DataValueImageBytesXml.ToXml(xmlTextWriter, (ValuesGraphics.DataValueImageBytes)dataValueBase);
              DataValueImageBytesXml.DataTo(directory, valueName, xmlTextWriter, (ValuesGraphics.DataValueImageBytes)dataValueBase, this.storeValuesType);
              break;

            case ConstantTypes.EnumDataValueType.BitmapImage:
              DataValueBitmapImageXml.ToXml(xmlTextWriter, (ValuesGraphics.DataValueBitmapImage)dataValueBase);
              DataValueBitmapImageXml.DataTo(directory, valueName, xmlTextWriter, (ValuesGraphics.DataValueBitmapImage)dataValueBase, this.storeValuesType);
              break;

            case ConstantTypes.EnumDataValueType.Graphics:
              DataValueGraphicsXml.ToXml(xmlTextWriter, (ValuesGraphics.DataValueGraphicsBase)dataValueBase);
              break;

            case ConstantTypes.EnumDataValueType.ItemsNumberUni:
              UniversalDataV4.ValuesItemsUni.DataValuesNumberUniXml.ToXml(xmlTextWriter, (DataValueItemsUniBase)dataValueBase);
              break;
          }
        }
      }

      if (xmlTextWriter != null)
      {
        // The root element is closed and the file released before comments go to their own .cmt
        // file.
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.Close();
      }

      // In Store mode comments are written whenever the value has them. In Update mode they are
      // written only when ChangeComments is set, and then a value with no comments loses its old
      // .cmt file.
      if (this.storeType == EnumStoreType.Store ||
        (this.storeType == EnumStoreType.Update && dataValueBase.ChangeComments))
      {
        if (dataValueBase.IsComments)
        {
          Comments.ToXml(directory, valueName, dataValueBase.Comments);
        }
        else
        {
          if (this.storeType == EnumStoreType.Update)
          {
            string cmtFile = Path.Combine(directory, valueName + ".cmt");
            if (File.Exists(cmtFile))
            {
              File.Delete(cmtFile);
            }
          }
        }
      }

      // Cleared for every value visited, including those whose XML was skipped in Update mode.
      dataValueBase.ChangeGlobal = false;

      // Counted the same way as in ValueFromXml, so a save and a load of the same tree reach the
      // same total.
      this.itemProcessed++;

      // отображение событий
      if (this.stepItems > 0)
      {
        if (itemProcessed % stepItems == 0)
        {
          if (this.delegateEventProgress != null)
          {
            this.delegateEventProgress(this.itemProcessed);
          }
        }
      }

      return xmlPath;
    }

    /// <summary>
    /// Does nothing when no group has entries. Each group's items go to InfoGroups/&lt;group
    /// name&gt;, numbered from 0, with extras deleted in Store mode; the group name is used as the
    /// folder name as it is.
    /// </summary>
    public void ToXmlInfoGroups(string directory, UniversalDataV4.InfGroups.InfoGroups infoGroups)
    {
      if (infoGroups.CountTotal == 0) return;

      string groupDir = Path.Combine(directory, "InfoGroups");

      if (!Directory.Exists(groupDir))
      {
        Directory.CreateDirectory(groupDir);
      }

      foreach (InfoGroup infoGroup in infoGroups.GetAll())
      {
        this.ValuesToXml(groupDir, infoGroup.Name, infoGroup.ItemsAllBase);
      }
    }
    #endregion To Xml

    #region FromXml
    /// <summary>
    /// Each subfolder of InfoGroups becomes a group named after the folder. Returns null when there
    /// is no InfoGroups folder and an empty array when it has no subfolders.
    /// </summary>
    public InfoGroup[] FromXmlInfoGroups(string directory, bool all)
    {
      if (!Directory.Exists(Path.Combine(directory, "InfoGroups")))
      {
        return null;
      }

      List<InfoGroup> infoGroups = new List<InfoGroup>();
      string[] sSubDirs = Directory.GetDirectories(Path.Combine(directory, "InfoGroups"));

      foreach (string sSubDir in sSubDirs)
      {
        InfoGroup infoGroup = new InfoGroup(Path.GetFileName(sSubDir));

        // ValuesFromXml sorts by name inside each group, so items keep their saved order; the
        // groups themselves come in the order Directory.GetDirectories returns them.
        infoGroup.Items.AddRange(this.ValuesFromXml(sSubDir, all).ToArray());
        infoGroups.Add(infoGroup);
      }

      return infoGroups.ToArray();
    }
    #endregion FromXml
  }
}
