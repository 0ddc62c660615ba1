namespace Common.Observer
{
    public delegate void ChangedEventHandler(object sender, ERespond e);

    /// <summary>
    /// Keeps its listeners and calls each of them with (this, e) when an event is dispatched.
    /// </summary>
    public abstract class EObject
    {
        private event ChangedEventHandler Changed;

        public void AddEventListener(ChangedEventHandler handler)
        {
            Changed += handler;
        }

        public void RemoveEventListener(ChangedEventHandler handler)
        {
            Changed -= handler;
        }

        protected void DispatchEvent(ERespond e)
        {
            ChangedEventHandler handler = Changed;
            if (handler != null)
                handler(this, e);
        }

        public virtual void OnEventHandler(object sender, ERespond e)
        {
        }
    }
}
