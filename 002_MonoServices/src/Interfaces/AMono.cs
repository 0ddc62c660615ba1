/*
 * Base for MonoService's key-triggered overlays. Init must set Key before any per-frame call.
 */
namespace MonoServices.Interfaces
{
    internal abstract class AMono
    {
        protected string Key;

        public abstract void DoUpdate();

        public abstract void DoOnGUI();

        public abstract void Init();
    }
}
