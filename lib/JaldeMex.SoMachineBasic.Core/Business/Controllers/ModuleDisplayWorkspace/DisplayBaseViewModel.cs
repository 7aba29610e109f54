using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Base of the display's view models (pages, items, general parameters): a list of named property
    /// objects, the ones the property grids show; every change of the view model is told through
    /// <see cref="Changed"/>, which the editor listens to for saving and redrawing.
    /// </summary>
    public abstract class DisplayBaseViewModel : ObservableCollection<DisplayValidatorViewModel>, IDisposable
    {
        /// <summary>
        /// Handles a change of a view model.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Occurs when a property of the view model, or one of its property objects, changes.
        /// </summary>
        public event ChangedEventHandler Changed;

        /// <summary>
        /// Gets the property object of the given name, or null.
        /// </summary>
        public DisplayValidatorViewModel Property(string name)
        {
            return this.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// Tells a change of a property.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stops telling changes.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (var property in this)
            {
                property.PropertyChanged -= this.OnItemPropertyChanged;
            }

            this.Changed = null;
        }

        /// <summary>
        /// Tells a change of a property, also through <see cref="Changed"/>.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.PropertyName != "Count" && e.PropertyName != "Item[]")
            {
                this.RaiseChanged(e);
            }
        }

        /// <summary>
        /// Follows the changes of the property objects added.
        /// </summary>
        protected override void InsertItem(int index, DisplayValidatorViewModel item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += this.OnItemPropertyChanged;
        }

        /// <summary>
        /// Stops following a property object removed.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= this.OnItemPropertyChanged;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Sets a field and tells its change.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(propertyName);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseChanged(new PropertyChangedEventArgs(((DisplayValidatorViewModel)sender).Name));
        }

        private void RaiseChanged(PropertyChangedEventArgs e)
        {
            var handler = this.Changed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
