/*
 * Declares the per-frame update and GUI pair, the same two methods AMono declares as abstract.
 */
namespace MonoServices.Interfaces
{
    internal interface IMono
    {
        void DoUpdate();
        void DoOnGUI();
    }
}
