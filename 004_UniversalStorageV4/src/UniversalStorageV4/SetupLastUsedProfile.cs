/*
 * Stores through XmlSerializer whether to ask for a profile name and the last name used; by
 * default it asks, with an empty name.
 */
using System;

using System.Xml.Serialization;

namespace UniversalStorageV4
{
  public class SetupLastUsedProfile
  {
    [XmlElement("AskForNameOfProfile")]
    public Boolean askForNameOfProfile = true;

    [XmlElement("LastUsedNameOfProfile")]
    public String lastUsedNameOfProfile = String.Empty;

  }
}
