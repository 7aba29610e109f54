namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop
{
    /// <summary>
    /// The data of a drag and drop: the object dragged.
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    public class DraggedObject<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DraggedObject{T}"/> class.
        /// </summary>
        public DraggedObject(T value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Gets the object dragged.
        /// </summary>
        public T Value { get; private set; }
    }
}
