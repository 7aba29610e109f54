// Stands in for System.Windows.Interactivity (Blend SDK): Behavior<T>, a behaviour attached to an
// element, with the members the UI modules call.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A behaviour attached to an element of type T.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        /// <summary>
        /// Gets the element the behaviour is attached to.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behaviour to an element.
        /// </summary>
        public void Attach(T associatedObject)
        {
            this.AssociatedObject = associatedObject;
            this.OnAttached();
        }

        /// <summary>
        /// Detaches the behaviour from its element.
        /// </summary>
        public void Detach()
        {
            this.OnDetaching();
            this.AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
