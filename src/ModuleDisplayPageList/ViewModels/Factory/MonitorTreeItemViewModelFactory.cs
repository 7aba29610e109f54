/*
 * Creates, validates and repairs the child nodes of a monitor display page in the page tree. The
 * children are Elements, Registers and Animations, plus a Trend node when the functional level
 * allows it. CreateInternal builds a new root with that layout. CheckNodeInternal reports whether
 * an existing root still matches the layout for the functional level read now, and
 * RepairNodeInternal inserts missing children and drops a Trend child the level no longer allows.
 * Because the level is a static value read on every call, a root made earlier can fall out of step
 * and must be checked again. Matching is done on each child's Type.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class MonitorTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// Intended slots for the children; index 1 holds Trend only when the functional level
        /// reaches TREND_FUNCTIONAL_LEVEL.
        /// </summary>
        private const int ELEMENTS_NODE_INDEX = 0;
        private const int TREND_NODE_INDEX = 1;
        private const int REGISTERS_NODE_INDEX = 2;
        private const int ANIMATIONS_NODE_INDEX = 3;
        /// <summary>
        /// The child count CheckNodeInternal demands, with Trend and without it.
        /// </summary>
        private const int NODES_COUNT_WITH_TREND = 4;
        private const int NODES_COUNT_WITHOUT_TREND = 3;
        /// <summary>
        /// Threshold for CurrentFunctionalLevel cast to int; a level of 16 or more enables Trend.
        /// </summary>
        private const int TREND_FUNCTIONAL_LEVEL = 16;

        protected override void SetPageType()
        {
            this.PageType = TemplateType.Monitor;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            DisplayTreeItemViewModel result = new DisplayTreeItemViewModel(page);
            // The root uses AddElementString as its Type, while the children below it use the
            // Types that CheckNodeInternal and RepairNodeInternal search for.
            result.Type = ApplicationOwnerType.AddElementString;

            DisplayTreeItemViewModel elementsNode = new DisplayTreeItemViewModel(
                LocalizationResources.DisplayTreeElements, ApplicationOwnerType.LabelString, result.Page);
            result.InsertOrAddChildNode(ELEMENTS_NODE_INDEX, elementsNode);

            // At level 16 all four children are created; at level 15 Trend is left out and three
            // remain, the count the check expects below the threshold.
            if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= TREND_FUNCTIONAL_LEVEL)
            {
                DisplayTreeItemViewModel trendNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                    ApplicationOwnerType.TrendString, result.Page);
                result.InsertOrAddChildNode(TREND_NODE_INDEX, trendNode);
            }

            DisplayTreeItemViewModel registersNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                ApplicationOwnerType.RegistersString, result.Page);
            result.InsertOrAddChildNode(REGISTERS_NODE_INDEX, registersNode);

            DisplayTreeItemViewModel animationsNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                ApplicationOwnerType.DisplaysString, result.Page);
            result.InsertOrAddChildNode(ANIMATIONS_NODE_INDEX, animationsNode);

            return result;
        }

        /// <summary>
        /// Checks the node on basis of the business.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>True if the node has the correct structure</returns>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            // Check structure. A valid structure requires 4 nodes (Elements, Trend, Registers and Animations)
            if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= TREND_FUNCTIONAL_LEVEL)
            {
                // Check number of nodes
                if (node.Children.Count != NODES_COUNT_WITH_TREND)
                {
                    return false;
                }

                // Check nodes exist
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.LabelString) == null)
                {
                    return false;
                }

                // Because the count must be 4, finding all four Types means each appears exactly
                // once. Order is not tested, so the Trend child can sit at any index.
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.TrendString) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.RegistersString) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplaysString) == null)
                {
                    return false;
                }
            }
            else
            {
                // A Trend child left over from a higher level raises the count to 4 here, so the
                // check fails and repair takes that child out.
                if (node.Children.Count != NODES_COUNT_WITHOUT_TREND)
                {
                    return false;
                }

                // SingleOrDefault throws InvalidOperationException when more than one child has
                // this Type, so duplicates end in an exception rather than a false result.
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.LabelString) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.RegistersString) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplaysString) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Repairs the node just to keep the 4 elements
        /// </summary>
        /// <param name="node">The invalid node</param>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            // Check elements node
            DisplayTreeItemViewModel elementsNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.LabelString);
            // Each lookup adds the child only when no child of that Type exists. Surplus children
            // of other Types stay where they are.
            if (elementsNode == null)
            {
                elementsNode = new DisplayTreeItemViewModel(
                LocalizationResources.DisplayTreeElements, ApplicationOwnerType.LabelString, node.Page);
                node.InsertOrAddChildNode(ELEMENTS_NODE_INDEX, elementsNode);
            }

            // Check trend node
            DisplayTreeItemViewModel trendNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.TrendString);
            if (trendNode == null)
            {
                // Trend is inserted when missing at level 16 or above and removed when present
                // below 16, so its presence follows the level in force during repair.
                if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= TREND_FUNCTIONAL_LEVEL)
                {
                    trendNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                        ApplicationOwnerType.TrendString, node.Page);
                    node.InsertOrAddChildNode(TREND_NODE_INDEX, trendNode);
                }
            }
            else
            {
                if ((int)DisplayPageListPresenter.CurrentFunctionalLevel < TREND_FUNCTIONAL_LEVEL)
                {
                    node.Children.Remove(trendNode);
                }
            }

            // Check registers node
            DisplayTreeItemViewModel registersNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.RegistersString);
            // These lookups come after the Trend step and see the child list as it is after any
            // Trend change.
            if (registersNode == null)
            {
                registersNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                        ApplicationOwnerType.RegistersString, node.Page);
                node.InsertOrAddChildNode(REGISTERS_NODE_INDEX, registersNode);
            }

            // Check animations node
            DisplayTreeItemViewModel animationsNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplaysString);
            if (animationsNode == null)
            {
                animationsNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                        ApplicationOwnerType.DisplaysString, node.Page);
                node.InsertOrAddChildNode(ANIMATIONS_NODE_INDEX, animationsNode);
            }
        }
    }
}
