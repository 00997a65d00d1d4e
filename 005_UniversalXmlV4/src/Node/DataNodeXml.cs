/*
 * Keeps a tree node on disk as folders and numbered XML files. A folder node is a directory. A
 * file node is a "V" plus seven-digit file in its parent's folder. When the node's own value is
 * not a DirNode, that folder is the "Items" folder below it. Constructors either load the value
 * now (dir node) or write a given value at once (detail node). Value loads lazily when it is
 * unset. Counting, listing and adding children all pick the folder by this same DirNode test.
 * Storage goes through iDataStore, and the node passes through its stop, step and progress
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using UniversalDataV4.DataStore;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalXmlV4.Main;

namespace UniversalXmlV4.Node
{
  public class DataNodeXml : DataNodeXmlBase
  {
    //=========
    // Dir node
    //=========

    public DataNodeXml(string dirNameIn) : this(dirNameIn, string.Empty, true)
    { }

    public DataNodeXml(string dirNameIn, bool loadNow) : this(dirNameIn, string.Empty, loadNow)
    { }

    public DataNodeXml(string dirNameIn, string fileNameIn) : this(dirNameIn, fileNameIn, true)
    { }

    /// <summary>
    /// With a null dirNameIn nothing is set, and dirName and fileName stay null. With loadNow, an
    /// empty file name loads the folder's own value and a non-empty one loads that numbered file.
    /// </summary>
    public DataNodeXml(string dirNameIn, string fileNameIn, bool loadNow)
    {
      if(dirNameIn != null)
      {
        dirName = dirNameIn;
        // A name with an extension is taken as a file path and no folder is created for it.
        if(!Path.HasExtension(dirNameIn))
        {
          if(!Directory.Exists(dirName))
          {
            Directory.CreateDirectory(dirName);
          }
        }
        if(fileNameIn != null)
        {
          fileName = fileNameIn;
        }

        if(loadNow)
        {
          if(string.IsNullOrEmpty(fileName))
          {
            dataValue = iDataStore.Load(dirNameIn, false);
          }
          else
          {
            dataValue = iDataStore.Load(dirNameIn, fileName, false);
          }
        }
      }
    }

    //=============
    // Detail node
    //=============

    public DataNodeXml(string dirNameIn, DataValueExtBase dataValueIn)
      : this(dirNameIn, dataValueIn, true)
    { }

    /// <summary>
    /// The folder is created if it is missing, and a failure only shows a message box. Then, unless
    /// the value is a DirNode, the value is written at once through ValueToXml with the number
    /// 65535.
    /// </summary>
    public DataNodeXml(string dirNameIn, DataValueExtBase dataValueIn, bool saveNow)
    {
      if(dirNameIn != null)
      {
        dirName = dirNameIn;
        if(!Path.HasExtension(dirNameIn))
        {
          if(!Directory.Exists(dirName))
          {
            try
            {
              Directory.CreateDirectory(dirName);
            }
            catch
            {
              MessageBox.Show("Nelze vytvorit adresar: " + dirName, "!!! Chyba konfigurace 'UniversalStorage' !!!");
            }
          }
        }
      }

      dataValue = dataValueIn;
      if(saveNow)
      {
        if(dataValue.DataType != DataValueInfoItem.EnumDataValueInfoItemType.DirNode)
        {
          iDataStore.ValueToXml(dirNameIn, 65535, dataValue, false);
        }
      }
    }

    /// <summary>
    /// The getter loads from dirName and fileName on first use, so a node built with loadNow false
    /// reads its file only when Value is first asked for.
    /// </summary>
    public override DataValueExtBase Value
    {
      get
      {
        if(dataValue == null)
        {
          dataValue = iDataStore.Load(dirName, fileName, false);
        }
        return dataValue;
      }
      set
      {
        dataValue = value;
      }
    }

    /// <summary>
    /// Counts the folders and ".xml" files named "V" plus seven digits, and records the largest
    /// number in chidrenNumberMax. Other extensions such as ".dat" and ".cmt" are skipped, so a
    /// file node counts once. Example: V0000000.xml, V0000001.xml, V0000001.dat and folder V0000005
    /// give a count of 3 and a max of 5.
    /// </summary>
    public override UInt32 ChildrenCount()
    {
      string directory = dirName;
      if((dataValue != null) && (dataValue.DataType != DataValueInfoItem.EnumDataValueInfoItemType.DirNode))
      {
        // Je to provedeno obalu z prostredku
        directory = Path.Combine(dirName, "Items");
      }

      chidrenCount = 0;
      chidrenNumberMax = 0;
      // GetFileSystemEntries throws DirectoryNotFoundException when the folder, or its Items
      // folder, does not exist.
      string[] files = Directory.GetFileSystemEntries(directory, "V???????.*");

      if((files != null) && (files.Length != 0))
      {
        Array.Sort(files);

        foreach(string file in files)
        {
          if(Path.HasExtension(file) && (Path.GetExtension(file) != ".xml"))
          {
            continue;
          }

          string path = Path.GetFileNameWithoutExtension(file);
          if(!path.StartsWith("V"))
          {
            continue;
          }

          // Characters 1 to 7 must be digits, for example "V0000005" gives 5; any other entry that
          // matches the pattern makes Parse throw.
          UInt32 i = UInt32.Parse(path.Substring(1, 7));
          if(i > chidrenNumberMax)
          {
            chidrenNumberMax = i;
          }

          ++chidrenCount;
        }
      }

      return chidrenCount;
    }

    public override DataNodeBase[] GetChildren()
    {
      if((dataValue != null) && (dataValue.DataType != DataValueInfoItem.EnumDataValueInfoItemType.DirNode))
      {
        // Je to provedeno obalu z prostredku
        return GetChildren(Path.Combine(dirName, "Items"));
      }
      else
      {
        return GetChildren(dirName);
      }
    }

    /// <summary>
    /// The number is the child's position, as GetChildren lists them.
    /// </summary>
    public override DataNodeBase GetChild(UInt16 number)
    {
      // Each call re-reads and rebuilds the whole child list from disk; a number past the end
      // throws IndexOutOfRangeException.
      return GetChildren()[number];
    }

    public override DataNodeBase AddChild(DataValueExtBase dataValueChild, UInt16 index = 0)
    {
      if((dataValue != null) && (dataValue.DataType != DataValueInfoItem.EnumDataValueInfoItemType.DirNode))
      {
        // Je to provedeno obalu z prostredku
        return IntAddChild(Path.Combine(dirName, "Items"), dataValueChild, index);
      }
      else
      {
        return IntAddChild(dirName, dataValueChild, index);
      }
    }

    public override DataNodeBase AddChild(DataValueExtBase dataValueChild, DataNodeBase.EnumAddChildType typeIn, UInt16 index = 0)
    {
      if((dataValue != null) && (dataValue.DataType != DataValueInfoItem.EnumDataValueInfoItemType.DirNode))
      {
        // Je to provedeno obalu z prostredku
        return IntAddChild(Path.Combine(dirName, "Items"), dataValueChild, typeIn, index);
      }
      else
      {
        return IntAddChild(dirName, dataValueChild, typeIn, index);
      }
    }

    public override DataNodeBase CreateChild(DataNodeBase.EnumAddChildType typeIn)
    {
      // typeIn is not used; every type gets the same empty reserved folder.
      return CreateChildEmpty();
    }

    public override void RemoveChild(DataNodeBase dataValueChild)
    {
      // Only the disk entries are removed; a list returned earlier by GetChildren still holds the
      // child.
      dataValueChild.Delete();
    }

    public override void Save()
    {
      if(!Directory.Exists(dirName))
      {
        Directory.CreateDirectory(dirName);
      }
      // A file node is saved under its own number; a folder node as its folder's "Value.xml".
      if(IsFolderNode)
      {
        iDataStore.Save(dirName, dataValue);
      }
      else
      {
        // The number comes from the name after "V", for example "V0000012" gives 12.
        iDataStore.Save(dirName, dataValue, UInt16.Parse(fileName.Substring(1)));
      }
    }

    public override void Load()
    {
      if(!Directory.Exists(dirName))
        return;
      // A missing folder leaves the current value as it is.
      dataValue = iDataStore.Load(dirName, fileName, true);
    }

    public override void Update()
    {
      iDataStore.Update(dirName, fileName, dataValue);
    }

    #region Delete

    public override void Delete()
    {
      // A folder node goes with everything below it; a file node with its ".xml", ".dat" and
      // ".cmt" files.
      if(IsFolderNode)
      {
        // The recursive delete removes all descendants as well.
        Directory.Delete(dirName, true);
      }
      else
      {
        // The pattern is the node's name with any extension, for example "V0000012.*".
        foreach(string file in Directory.GetFiles(dirName, fileName + ".*"))
        {
          File.Delete(file);
        }
      }
    }

    #endregion

    #region Stop

    public override bool Stop
    {
      get
      {
        return this.iDataStore.StopRequest;
      }
      set
      {
        this.iDataStore.StopRequest = value;
      }
    }

    #endregion

    #region Step

    public override int Step
    {
      get
      {
        return this.iDataStore.StepItems;
      }
      set
      {
        this.iDataStore.StepItems = value;
      }
    }

    #endregion

    public override event DelegateEventProgress OnEventProgress
    {
      add
      {
        // The cast throws InvalidCastException if the data store is not a MainXml.
        MainXml mainXml = (MainXml)this.iDataStore;
        mainXml.delegateEventProgress = (DelegateEventProgress)Delegate.Combine(mainXml.delegateEventProgress, value);
      }
      remove
      {
        MainXml mainXml = (MainXml)this.iDataStore;
        mainXml.delegateEventProgress = (DelegateEventProgress)Delegate.Remove(mainXml.delegateEventProgress, value);
      }
    }

    #region Items

    public override int Items
    {
      get
      {
        // The count comes from the data store for dirName, not from the Items folder that the
        // child methods use.
        return iDataStore.Items(dirName);
      }
    }

    #endregion
  }
}
