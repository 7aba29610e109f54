using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Base of the project model's objects: change notification and copy of their plain values. A data contract
    /// with no member, so that its data contracts (the display application, a page's export) can be written.
    /// </summary>
    [DataContract]
    public abstract class EntityBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies every readable and writable property of another object of the same type.
        /// </summary>
        /// <param name="source">The object to copy from.</param>
        public void CopyValuesFrom(EntityBase source)
        {
            foreach (var property in ValueProperties())
            {
                property.SetValue(this, property.GetValue(source));
            }
        }

        /// <summary>
        /// Tells whether every readable and writable property equals the other object's.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        public bool HasSameValues(EntityBase other)
        {
            return ValueProperties().All(p => Equals(p.GetValue(this), p.GetValue(other)));
        }

        /// <summary>
        /// Sets a field and raises PropertyChanged when its value changes.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                this.RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private PropertyInfo[] ValueProperties()
        {
            return this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0).ToArray();
        }
    }
}
