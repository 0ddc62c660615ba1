/*
 * XML shape of localization files: a data root holding repeated string elements, each with an
 * integer id attribute and its text as content. LocalizatorManager turns these nodes into its
 * id-to-text lookup.
 */
using System.Xml.Serialization;

namespace Core.Resources.XmlProtocols
{ 
    [XmlRoot("data")]
    public class LocalizatorProtocol : IProtocol
    {
        private LocalizatorNode[] _lines;
        [XmlElement("string")]
        public LocalizatorNode[] Line { get => _lines; set => _lines = value; }
    }

    [System.Serializable]
    public class LocalizatorNode
    {
        private int _id;
        private string _value;
        
        [XmlAttribute("id")]
        public int ID { get => _id; set => _id = value; }
        
        [XmlText]
        public string Value { get => _value; set => _value = value; }
    }
}
