/*
 * XML mapping for a Room root with Broom and BasketWithCandies elements and a Tables list whose
 * Table items each hold Coords.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Core.Resources.XmlProtocols
{
    [Serializable]
    [XmlRoot("Room")]
    public class RoomProtocol : IProtocol
    {
        [XmlElement("Broom")]
        public AdiotionalNode Broom { get; set; }

        [XmlElement("BasketWithCandies")]
        public AdiotionalNode BasketWithCandies { get; set; }

        [XmlArray("Tables"), XmlArrayItem(typeof(RoomTables), ElementName = "Table")]
        public RoomTables[] Table { get; set; }
    }
}
