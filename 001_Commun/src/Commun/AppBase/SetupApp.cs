/*
 * Holds application setup for XML serialization: the dialog position, stored under a
 * DialogPosition element.
 */
using System.Xml.Serialization;
using XUtils.Setup;

namespace Commun.AppBase
{
    public class SetupApp
    {
        [XmlElement( "DialogPosition" )]
        public DialogPositionWPF dlgPosition = new DialogPositionWPF();
    }
}
