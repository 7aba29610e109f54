/*
 * Shows a properties editor for whichever function block is assigned to BaseObject by adding a
 * view, built by a registered factory, to the control's root Grid. Every change of BaseObject
 * first removes the views added earlier, whose child indexes are tracked in
 * _genericFunctionBlockIndexes. If the new object implements IFunctionBlock, it then asks each
 * factory from FunctionBlockViewManager.Instance for a match score and uses the highest-scoring
 * one. A null object, or one that is not a function block, leaves the grid with no added view.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System.Linq;
using System.Collections;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	/// <summary>
	/// Interaction logic for FunctionBlockProperties.xaml
	/// </summary>
	public partial class FunctionBlockProperties : UserControl
	{
		readonly List<int> _genericFunctionBlockIndexes;

		public BasePlcObject BaseObject
		{
		    get { return (BasePlcObject) GetValue(BaseObjectProperty); }
		    set { SetValue(BaseObjectProperty, value); }
		}
		
		// Using a DependencyProperty as the backing store for BaseObject.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty BaseObjectProperty =
            DependencyProperty.Register("BaseObject", typeof(BasePlcObject), typeof(FunctionBlockProperties), new UIPropertyMetadata(null));
		
		public FunctionBlockProperties()
		{
			this.InitializeComponent();
            _genericFunctionBlockIndexes = new List<int>();
		}

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // The property is identified by its registered name string, so renaming the
            // registration would silently stop this handler from running.
            if (e.Property.Name == "BaseObject")
            {
                // Destroy existing function block views
                if (BaseObject == null)
                {
                    RemoveExistingFunctionBlockViews();
                    return;
                }

                // Create the editor for the selected function block
                RemoveExistingFunctionBlockViews();
                if (BaseObject is IFunctionBlock)
                {
					AddFunctionBlockView(BaseObject as IFunctionBlock);
                }
            }
        }

        private void RemoveExistingFunctionBlockViews()
        {
            foreach (var index in _genericFunctionBlockIndexes)
            {
                ((Grid)Content).Children.RemoveAt(index);
            }
            _genericFunctionBlockIndexes.Clear();
        }

        private void AddFunctionBlockView(IFunctionBlock functionBlock)
        {
            var matchCount = -1;
            var bestFactories = new SortedList();

            foreach (var factory in FunctionBlockViewManager.Instance.Factories)
            {
                matchCount = factory.GetMatch(functionBlock as BasePlcObject);
                // Negative scores mean no match and are skipped. Factories with equal scores
                // overwrite each other in the list, so the later one in enumeration order wins.
                if (matchCount >= 0)
                {
                    bestFactories[matchCount] = factory;
                }
            }
            if (bestFactories.Count > 0)
            {
                // SortedList orders its keys ascending, so reversing and taking the first value
                // picks the largest score. For example, scores 0 and 3 select the factory that
                // returned 3.
                var factoryToUse = (IFunctionBlockViewFactory) bestFactories.Values.OfType<IFunctionBlockViewFactory>().Reverse().First();
                var functionBlockView = factoryToUse.CreatePropertiesView(functionBlock);

                if (functionBlockView != null)
                {
                    var gridToAddView = this.Content as Grid;
                    gridToAddView.Children.Add(functionBlockView.View);
                    // The new view is the last child, so its index is the child count minus one.
                    _genericFunctionBlockIndexes.Add(gridToAddView.Children.Count - 1);
                }
            }

        }
    }
}
