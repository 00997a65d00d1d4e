/*
 * Holds the XML-serialized FTDI settings; Ident is the serial number that Start opens, and the
 * defaults stay until others are saved.
 */
using System.Xml.Serialization;
using Commun.Connects.Base;

namespace Commun.Connects.USBFTDI
{
	public class SetupParamsUSBFTDI : SetupConnectParamsBase
	{
		[XmlElement("Description")]
		public string description = "---";
		[XmlElement("Ident")]
		public string ident = "---";
		[XmlElement("BaudRate")]
		public ConnectsConstants.SerialBaudRate baudRate = ConnectsConstants.SerialBaudRate.None;
	}
}
