// Stands in for GoXam's Northwoods.GoXam.Model.ModelChangedEventArgs: a property change with its old and new values.
using System.ComponentModel;

namespace Northwoods.GoXam.Model
{
    public class ModelChangedEventArgs : PropertyChangedEventArgs
    {
        public ModelChangedEventArgs(string propertyName, object data, object oldValue, object newValue)
            : base(propertyName)
        {
            this.Data = data;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public object Data { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
