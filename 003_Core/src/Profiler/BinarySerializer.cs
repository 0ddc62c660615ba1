/*
 * Writes an object graph to a file with BinaryFormatter and reads it back. A missing or
 * zero-length file is reported as a result type instead of throwing. Both directions attach a
 * VersionDeserializationBinder, so type lookups made while reading go through it.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
namespace Core.Profiler
{
    public static class BinarySerializer
    {

        public static void Serialize(object obj, string fileName)
        {
            // FileMode.Create overwrites an existing file, so each save replaces the whole
            // previous content.
            FileStream fs = new FileStream(fileName, FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter { Binder = new VersionDeserializationBinder() };
            try
            {
                formatter.Serialize(fs, obj);
            }
            finally
            {
                fs.Close();
            }
        }

        public static DeserializeResult Deserialize(string fileName)
        {
            if (File.Exists(fileName) == false)
            {
                return new DeserializeResult
                {
                    Data = null,
                    Type = DeserializeResultType.FileNotFound
                };
            }

            // A zero-length file is reported before BinaryFormatter sees it, since deserializing
            // an empty stream throws.
            if (new FileInfo(fileName).Length == 0)
            {
                return new DeserializeResult
                {
                    Data = null,
                    Type = DeserializeResultType.FileEmpty
                };
            }

            FileStream fs = new FileStream(fileName, FileMode.Open);
            object obj = null;
            // Exceptions from a corrupt file propagate after the stream is closed; no result type
            // covers them.
            try
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new VersionDeserializationBinder() };
                obj = formatter.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }

            return new DeserializeResult
            {
                Data = obj,
                Type = DeserializeResultType.Success
            };
        }

    }
}
