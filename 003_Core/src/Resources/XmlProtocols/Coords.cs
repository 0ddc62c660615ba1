/*
 * XML mapping for a position given as x and y attributes; missing ones stay 0.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Core.Resources.XmlProtocols
{
    [Serializable]
    public class Coords
    {
        [XmlAttribute("x")]
        public int X { get; set; }

        [XmlAttribute("y")]
        public int Y { get; set; }
    }
}
