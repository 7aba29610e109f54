// Stands in for GoXam's DiagramTool: a mouse tool of a diagram, started and stopped by the diagram.
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public abstract class DiagramTool
    {
        public Diagram Diagram { get; internal set; }

        /// <summary>
        /// Gets the data context of the diagram (its model's presenter).
        /// </summary>
        public object DataContext
        {
            get { return this.Diagram == null ? null : this.Diagram.DataContext; }
        }

        /// <summary>
        /// Gets or sets the model point where the tool started.
        /// </summary>
        public Point StartPoint { get; set; }

        public bool Active { get; private set; }

        public virtual bool CanStart()
        {
            return this.Diagram != null;
        }

        public virtual void DoStart()
        {
            this.Active = true;
        }

        public virtual void DoStop()
        {
            this.Active = false;
        }

        public virtual void DoActivate()
        {
            this.Active = true;
        }

        public virtual void DoDeactivate()
        {
            this.Active = false;
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
            this.DoStop();
        }
    }
}
