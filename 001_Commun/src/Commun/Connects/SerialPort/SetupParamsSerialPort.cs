/*
 * Serial settings saved as XML: name is the port name given to SerialPort, and a baudRate of None
 * makes Start use 9600.
 */
using System.Xml.Serialization;
using Commun.Connects.Base;

namespace Commun.Connects.SerialPort
{
    public class SetupParamsSerialPort : SetupConnectParamsBase
    {
        [XmlElement("Name")]
        public string name = "---";                
        
        [XmlElement("BaudRate")]
        public ConnectsConstants.SerialBaudRate baudRate = ConnectsConstants.SerialBaudRate.None;
    }    
}
