/*
 * Bluetooth settings saved as XML; address is the target device address text that Start parses.
 */
using System.Xml.Serialization;
using Commun.Connects.Base;

namespace Commun.Connects.BlueTooth
{
    public class SetupParamsBlueTooth : SetupConnectParamsBase
    {
        [XmlElement("Name")]
        public string name = "---";                
        
        [XmlElement("Address")]
        public string address = "---";
    }    
}
