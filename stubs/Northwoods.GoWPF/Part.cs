// Stands in for GoXam's Part: an element of the diagram made for one data item of the model; its
// content and data context are a PartBinding; its bounds in the model.
using System.Windows;
using System.Windows.Controls;
using Northwoods.GoXam.PartManager;

namespace Northwoods.GoXam
{
    public class Part : ContentControl
    {
        public Part(Diagram diagram, object data)
        {
            this.Diagram = diagram;
            this.Data = data;
            var binding = new PartBinding(this, data);
            this.DataContext = binding;
            this.Content = binding;
        }

        public Diagram Diagram { get; private set; }

        public object Data { get; internal set; }

        /// <summary>
        /// Gets the area the part covers in the model.
        /// </summary>
        public virtual Rect Bounds
        {
            get { return new Rect(); }
        }

        public bool IsSelected
        {
            get { return this.Diagram != null && this.Diagram.SelectedParts.Contains(this); }
        }
    }
}
