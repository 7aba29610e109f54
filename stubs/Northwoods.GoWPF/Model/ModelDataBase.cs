// Stands in for the change notification GoXam's node and link data classes share.
using System.ComponentModel;

namespace Northwoods.GoXam.Model
{
    /// <summary>
    /// Each change event carries the data object and, when given, old and new values.
    /// </summary>
    public abstract class ModelDataBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(ModelChangedEventArgs e)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new ModelChangedEventArgs(propertyName, this, null, null));
        }

        protected void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            this.OnPropertyChanged(new ModelChangedEventArgs(propertyName, this, oldValue, newValue));
        }
    }
}
