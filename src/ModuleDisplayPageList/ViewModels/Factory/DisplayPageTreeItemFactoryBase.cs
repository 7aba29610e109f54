namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    /// <summary>
    /// This is a template implementation of IDisplayPageTreeItemViewModelFactory.
    /// Inherits this class if you want to implement the factory for a specific page type.
    /// </summary>
    internal abstract class DisplayPageTreeItemFactoryBase : IDisplayPageTreeItemViewModelFactory
    {
        protected DisplayPageTreeItemFactoryBase()
        {
            this.SetPageType();
        }

        /// <summary>
        /// This method should set the page type of this factory
        /// </summary>
        protected abstract void SetPageType();

        /// <summary>
        /// Internal creation method.
        /// </summary>
        /// <param name="page">The DisplayPage instance to create DisplayTreeItemViewModel from</param>
        /// <returns>A DisplayTreeItemViewModel instance</returns>
        protected abstract DisplayTreeItemViewModel CreateInternal(DisplayPage page);

        /// <summary>
        /// Make a check of the node
        /// </summary>
        /// <param name="node">The DisplayTreeItemViewModel instance to check</param>
        /// <returns>true if the node has no problem, else false</returns>
        protected abstract bool CheckNodeInternal(DisplayTreeItemViewModel node);

        /// <summary>
        /// Repair the node to have the correct structure
        /// </summary>
        /// <param name="node">The DisplayTreeItemViewModel instance to repair</param>
        protected abstract void RepairNodeInternal(DisplayTreeItemViewModel node);

        /// <summary>
        /// Abstract interface method implementation
        /// </summary>
        public TemplateType PageType { get; protected set; }

        public virtual DisplayTreeItemViewModel Create(DisplayPage page)
        {
            if (page == null)
            {
                throw new System.ArgumentNullException("page");
            }

            if (page.TemplateId != this.PageType)
            {
                throw new System.InvalidOperationException();
            }

            return this.CreateInternal(page);
        }

        public bool CheckNode(DisplayTreeItemViewModel node)
        {
            if (node == null)
            {
                throw new System.ArgumentNullException("node");
            }

            if (node.Page == null)
            {
                throw new System.InvalidOperationException();
            }

            if (node.Page.TemplateId != this.PageType)
            {
                throw new System.InvalidOperationException();
            }

            return this.CheckNodeInternal(node);
        }

        public void RepairNode(DisplayTreeItemViewModel node)
        {
            if (node == null)
            {
                throw new System.ArgumentNullException("node");
            }

            if (node.Page == null)
            {
                throw new System.InvalidOperationException();
            }

            if (node.Page.TemplateId != this.PageType)
            {
                throw new System.InvalidOperationException();
            }

            this.RepairNodeInternal(node);
        }

        /// <summary>
        /// Abstract interface method implementation
        /// </summary>
        public void CheckNodeAndRepair(DisplayTreeItemViewModel node)
        {
            if (!this.CheckNode(node))
            {
                this.RepairNode(node);
            }
        }
    }
}
