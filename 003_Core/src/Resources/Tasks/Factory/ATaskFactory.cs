/*
 * Base worker factory with one method per worker kind, each throwing NotImplementedException; a
 * subclass overrides only the kind it supports, so a task must call the matching method.
 */
using System;
using Core.Resources.XmlProtocols;
using Core.Resources.Tasks.TaskWorkers;

namespace Core.Resources.Tasks.Factory
{
    public abstract class ATaskFactory
    {
        public virtual XmlWorker Xml(string url, IProtocol protocol)
        {
            throw new NotImplementedException();
        }

        public virtual BundleWorker Bundle(string url)
        {
            throw new NotImplementedException();
        }

        public virtual DemoWorker Demo(int a, int b)
        {
            throw new NotImplementedException();
        }
    }
}
