// Stands in for GoXam's CommandHandler: the diagram's delete, copy, cut, paste, undo and edit
// commands, on the selection. Derived handlers put the model's own rules in place.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Northwoods.GoXam
{
    /// <summary>
    /// Acts only on the selection and the model's source lists, unlike GoXam. Paste adds no copies
    /// and only reselects the copied nodes still shown. Undo is never enabled and only clears the
    /// selection. Edit only focuses the selected node.
    /// </summary>
    public class CommandHandler
    {
        private List<object> _copied = new List<object>();

        public Diagram Diagram { get; internal set; }

        public virtual bool CanDelete()
        {
            return this.Diagram != null && this.Diagram.SelectedParts.Count > 0;
        }

        public virtual void Delete()
        {
            var nodes = this.Diagram.Model.NodesSource as IList;
            var links = this.Diagram.Model.LinksSource as IList;
            foreach (var part in this.Diagram.SelectedParts.ToList())
            {
                var list = part is Node ? nodes : links;
                if (list != null)
                {
                    list.Remove(part.Data);
                }
            }
        }

        public virtual bool CanCopy()
        {
            return this.Diagram != null && this.Diagram.SelectedParts.OfType<Node>().Any();
        }

        public virtual void Copy()
        {
            this._copied = this.Diagram.SelectedParts.OfType<Node>().Select(n => n.Data).ToList();
        }

        public virtual bool CanCut()
        {
            return this.CanCopy() && this.CanDelete();
        }

        public virtual void Cut()
        {
            this.Copy();
            this.Delete();
        }

        public virtual bool CanPaste()
        {
            return this._copied.Count > 0;
        }

        public virtual void Paste()
        {
            this.Diagram.SelectedParts.Clear();
            foreach (var node in this.Diagram.Nodes.Where(n => this._copied.Contains(n.Data)))
            {
                this.Diagram.SelectedParts.Add(node);
            }
        }

        public virtual bool CanUndo()
        {
            return false;
        }

        public virtual void Undo()
        {
            this.Diagram.SelectedParts.Clear();
        }

        public virtual bool CanEdit()
        {
            return this.Diagram != null && this.Diagram.SelectedNode != null;
        }

        public virtual void Edit()
        {
            this.Diagram.SelectedNode.Focus();
        }
    }
}
