namespace Common.Observer
{
    /// <summary>
    /// An event's type name and the data it carries.
    /// </summary>
    public class ERespond
    {
        public ERespond(string type) : this(type, null)
        {
        }

        public ERespond(string type, object data)
        {
            Type = type;
            Data = data;
        }

        public string Type { get; private set; }
        public object Data { get; private set; }
    }
}
