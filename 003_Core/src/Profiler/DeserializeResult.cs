/*
 * Pairs a deserialization outcome, such as a missing or empty file, with an untyped payload.
 */
using System.Xml.Serialization;

namespace Core.Profiler
{
    [System.Serializable]
    public struct DeserializeResult
    {
        public DeserializeResultType Type;
        public object Data;
    }

    public enum DeserializeResultType
    {
        FileNotFound,
        FileEmpty,
        Success
    }
}
