using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    /// <summary>
    /// The factory of a plain page (a template converted to a page, or such a page imported): the page's node
    /// alone, under its application's node as the other pages; its items are edited on the canvas.
    /// </summary>
    internal class PageTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            this.PageType = TemplateType.EmptyPage;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            return new DisplayTreeItemViewModel(page) { Type = ApplicationOwnerType.Page };
        }

        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            return node.Children.Count == 0;
        }

        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            node.Children.Clear();
        }
    }

    /// <summary>
    /// The factory of a page of the empty template (a header and a footer only; a template the project names
    /// that no other factory takes is made one): the page's node alone, as a plain page's.
    /// </summary>
    internal class EmptyTemplateTreeItemViewModelFactory : PageTreeItemViewModelFactory
    {
        protected override void SetPageType()
        {
            this.PageType = TemplateType.EmptyTemplate;
        }
    }
}
