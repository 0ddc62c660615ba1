/*
 * Loads an asset bundle from a file and exposes one asset from it as Data, reporting success or
 * failed to its listeners. StartWork hands the load to UnityThread instead of calling it directly.
 * Die schedules the bundle's unload on a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using Common.Observer;
using Common.Unity.Threading;

namespace  Core.Resources.Tasks.TaskWorkers
{
    public class BundleWorker : AWorker
    {
        private readonly string _url = string.Empty; 
        private AssetBundle _assetBundle = null;

        public BundleWorker(string url)
        {
            _url = url;
        }

        internal override void StartWork()
        {
            UnityThread.GetInstance.Sync = new System.Collections.Generic.List<Action> { () => LoadBundle() };
        }

        internal override void Die()
        {
            // A failed load leaves no bundle, so there is nothing to unload.
            if (_assetBundle != null)
            {
                UnityThread.GetInstance.MainMono.StartCoroutine(UnloadByDelay());
            }
        }

        private IEnumerator UnloadByDelay()
        {
            yield return new WaitForSeconds(15);
            // Unload(true) also destroys assets loaded from the bundle, so the Data object stops
            // being usable after the 15 second wait.
            _assetBundle.Unload(true);
            Debug.Log("bundle unloaded");
        }

        private void LoadBundle()
        {
            try
            {

                // Any exception while opening the bundle or loading the chair_upgrade1 asset is
                // reported as failed.
                _assetBundle = AssetBundle.CreateFromFile(_url);
                Data = _assetBundle.Load("chair_upgrade1");
                DispatchEvent(new ERespond("success"));

            }
            catch (Exception)
            {
                DispatchEvent(new ERespond("failed"));
            }
        }

        private IEnumerator LoadBundle(int version)
        {
            WWW load = null;
            try
            {
                load = WWW.LoadFromCacheOrDownload(_url, version);
                yield return load;

                if (!string.IsNullOrEmpty(load.error))
                {
                    Debug.Log(load.error);
                    DispatchEvent(new ERespond("failed"));
                }
                else
                {
                    Data = GetFromBundle<GameObject>(load.assetBundle, "Cub");
                    DispatchEvent(new ERespond("success"));
                }
            }
            finally
            {
                if (load != null) load.Dispose();
            }
        }

        private static T GetFromBundle<T>(AssetBundle bundle, string id) where T : UnityEngine.Object
        {
            return (T)bundle.Load(id, typeof(T));
        }
    }
}
