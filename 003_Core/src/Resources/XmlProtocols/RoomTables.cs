/*
 * XML mapping for one Table item, holding its Coords child element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Core.Resources.XmlProtocols
{
    [Serializable]
    public class RoomTables
    {
        [XmlElement("Coords")]
        public Coords Coords { get; set; }
    }
}
