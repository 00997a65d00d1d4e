/*
 * Holds the state and disk logic shared by XML-backed nodes: the folder and file name that locate
 * a node, the data store, and helpers that list, add and reserve children in a given folder.
 * ChildrenCount, defined in the derived class, must run before a number is chosen. It fills
 * chidrenCount and chidrenNumberMax, and the next free number is taken from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using UniversalDataV4.DataStore;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalXmlV4.Main;

namespace UniversalXmlV4.Node
{
  public class DataNodeXmlBase : DataNodeBase
  {
    public string DirName
    {
      get { return dirName; }
    }

    public string FileName
    {
      get { return fileName; }
    }

    /// <summary>
    /// A folder node's own value is its folder's "Value.xml"; a file node is "V0000012.xml" in its
    /// parent's Items folder.
    /// </summary>
    protected bool IsFolderNode
    {
      get { return string.IsNullOrEmpty(fileName) || fileName == "Value"; }
    }

    #region Info

    public override string Info
    {
      get
      {
        // Reading Value may load the node from disk.
        if(this.Value.IsInfoItem)
        {
          return " Dir=" + Path.GetFileName(DirName);
        }
        else
        {
          return " File=" + FileName;
        }
      }
    }

    #endregion

    #region GetChildren

    /// <summary>
    /// Rebuilds the cached children list from the given folder. Sorted names give number order.
    /// Each folder becomes a folder node, whose constructor loads it. Each ".xml" file becomes a
    /// file node, and any other extension is skipped. Every child gets this node as Parent.
    /// </summary>
    protected DataNodeBase[] GetChildren(string directory)
    {
      if(children == null)
      {
        children = new List<DataNodeBase>();
      }

      children.Clear();

      string[] files = Directory.GetFileSystemEntries(directory, "V???????.*");

      if((files != null) && (files.Length != 0))
      {
        Array.Sort(files);

        DataNodeXml dataNodeXml;
        foreach(string file in files)
        {
          dataNodeXml = null;
          if(Path.HasExtension(file))
          {
            if(Path.GetExtension(file) == ".xml")
            {
              dataNodeXml = new DataNodeXml(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file));
            }
          }
          else
          {
            dataNodeXml = new DataNodeXml(file);
          }

          if(dataNodeXml != null)
          {
            dataNodeXml.Parent = this;
            children.Add(dataNodeXml);
          }
        }

        if(chidrenCount != 0)
        {
          chidrenNumberMax++;
        }
      }

      return children.ToArray();
    }

    #endregion

    #region IntAddChild

    protected DataNodeBase IntAddChild(string directory, DataValueExtBase dataValueChild, UInt16 index = 0)
    {
      return IntAddChild(directory, dataValueChild, DataNodeBase.EnumAddChildType.Normal, index);
    }

    /// <summary>
    /// Example: children 0, 1 and 5 give a count of 3 and a max of 5, so an append writes number 6
    /// and the max becomes 6. In an empty folder the first child is written as 0.
    /// </summary>
    protected DataNodeBase IntAddChild(string directory, DataValueExtBase dataValueChild, DataNodeBase.EnumAddChildType typeIn, UInt16 index = 0)
    {
      ChildrenCount();
      bool createNewDirectory = true;
      // NotCreateDir is passed to ValueToXml as createNewDirectory set to false.
      if((typeIn & DataNodeBase.EnumAddChildType.NotCreateDir) != 0)
      {
        createNewDirectory = false;
      }
      // Index 0 means append as max+1, the first child being 0 as in a recursive save; any other
      // index writes that number and the counts are then read again from disk.
      string tempFile = iDataStore.ValueToXml(directory, index == 0 ? (UInt16)(chidrenCount == 0 ? 0 : chidrenNumberMax + 1) : index, dataValueChild, createNewDirectory);
      if(index == 0)
      {
        chidrenNumberMax++;
      }
      else
      {
        ChildrenCount();
      }

      // NotReuniteChild
      DataNodeXml dataNodeXml = null;
      // With NotReuniteChild set, nothing is built and null is returned; the value is still
      // written.
      if((typeIn & DataNodeBase.EnumAddChildType.NotReuniteChild) == 0)
      {
        // This constructor loads the file just written, and the next line replaces that loaded
        // value with the caller's object.
        dataNodeXml = new DataNodeXml(Path.GetDirectoryName(tempFile), Path.GetFileNameWithoutExtension(tempFile));
        dataNodeXml.Value = dataValueChild;
        dataNodeXml.parent = this;
      }

      return dataNodeXml;
    }

    #endregion

    protected DataNodeBase CreateChildEmpty()
    {
      ChildrenCount();
      // Reserves number max+1 (0 for the first) for a new folder without loading it; the number is
      // not taken until something is stored there.
      string directory = ((MainXml)iDataStore).GetChildDirectory(dirName, chidrenCount == 0 ? 0 : chidrenNumberMax + 1);
      // loadNow false reads nothing from disk. The constructor still creates the folder when the
      // path has no extension.
      return new DataNodeXml(directory, false);
    }

    /// <summary>
    /// These stay null until a constructor sets them; IsFolderNode treats a null fileName as a
    /// folder node.
    /// </summary>
    protected string dirName = null;
    protected string fileName = null;

    /// <summary>
    /// Each node fetches the store from DataStoreXml.GetInstance when it is constructed.
    /// </summary>
    protected IDataStoreBase iDataStore = DataStoreXml.GetInstance();
  }
}
