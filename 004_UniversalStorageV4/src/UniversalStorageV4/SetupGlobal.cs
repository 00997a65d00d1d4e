/*
 * Application-wide settings stored through XmlSerializer. Each field is written under the element
 * name in its attribute and keeps its initializer value when that element is missing.
 */
using System;
using System.Collections.Generic;

using UniversalDataV4.Node;
using System.Xml.Serialization;

namespace UniversalStorageV4
{
  public class SetupGlobal
  {
    [XmlElement("VisitAndMeasureHide")]
    public bool VisitAndMeasureHide = false;

    [XmlElement("DatabaseBackUpDir")]
    public string databaseBackUpDir = String.Empty;

    /// <summary>
    /// Starts at Version4, and XmlSerializer writes the enum member's name.
    /// </summary>
    [XmlElement("StorageVersion")]
    public Constants.EnumStorageVersion version = Constants.EnumStorageVersion.Version4;

    /// <summary>
    /// Stored as a color name string. LightGreen matches the selection color that ViewerDetails
    /// starts with.
    /// </summary>
    [XmlElement("ColorForSelect")]
    public string colorForSelectName = "LightGreen";

    [XmlElement("FontSize")]
    public double fontSize = 20;

    /// <summary>
    /// Serialized as one TaskNames element holding a TaskName child for each entry.
    /// </summary>
    [XmlArray("TaskNames")]
    [XmlArrayItem("TaskName", typeof(String))]
    public List<string> taskNames = new List<string>();

    [XmlElement("XmlDatabaseDir")]
    public string xmlDatabaseDir = String.Empty;

    [XmlElement("XmlDefaultSubDir")]
    public bool xmlDefaultSubDir = true;

    [XmlElement("XmlDatabaseRootNode")]
    public DataNodeBase.EnumType xmlDatabaseRootNode = DataNodeBase.EnumType.Patient;

  }
}
