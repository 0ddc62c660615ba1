namespace Core.Resources.XmlProtocols
{
    /// <summary>
    /// The mark of the classes an Xml task fills from a file.
    /// </summary>
    public interface IProtocol
    {
    }
}
