/*
 * Deserializes an XML document from a URL into the protocol object's type and reports success with
 * the result in Data, or failed on any exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Common.Unity.Threading;
using Common.Observer;
using Core.Resources.XmlProtocols;

namespace Core.Resources.Tasks.TaskWorkers
{
    public class XmlWorker : AWorker
    {
        private readonly string _url = string.Empty;
        private readonly IProtocol _protocol = null;

        public XmlWorker(string url, IProtocol protocol)
        {
            _url        = url;
            _protocol   = protocol;   
        }

        internal override void StartWork()
        {
            try
            {
                // The protocol instance only picks the type; Data is a new object, e.g. a
                // RoomProtocol read from a Room root element.
                Type type = _protocol.GetType();
                XmlSerializer serializer = new XmlSerializer(type);

                using (var reader = System.Xml.XmlReader.Create(_url))
                {
                    Data = serializer.Deserialize(reader);
                    DispatchEvent(new ERespond("success"));
                }
            }
            catch (Exception)
            {
                DispatchEvent(new ERespond("failed"));
            }
        }

        internal override void Die()
        {
            // Holds no resources, so dying only logs.
            Debug.Log("worker die");
        }
    }
}
