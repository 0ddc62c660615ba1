/*
 * XML mapping for an element with count and recoveryTime attributes; a missing attribute leaves
 * its property at 0.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Core.Resources.XmlProtocols
{
    [Serializable]
    public class AdiotionalNode
    {
        [XmlAttribute("count")]
        public int Count { get; set; }

        [XmlAttribute("recoveryTime")]
        public int RecoveryTime { get; set; }
    }
}
