/*
 * Shows a report properties view for the plc object held in BaseObject. Each change of BaseObject
 * first removes the views this control added earlier. If the new object is an IFunctionBlock,
 * every registered view factory is asked for a match score, and the factory with the top score
 * builds the view. That view is appended to the content Grid and recorded in _fbViews under its
 * child index, so the next change can remove it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    using Entities = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    /// <summary>
    /// Interaction logic for ReportFunctionBlockProperties.xaml
    /// </summary>
    public partial class ReportFunctionBlockProperties
    {
        #region fields

        #region dependency properties
                
        public static readonly DependencyProperty BaseObjectProperty = DependencyProperty.Register("BaseObject", typeof(Entities.BasePlcObject),
                                                                            typeof(ReportFunctionBlockProperties), new UIPropertyMetadata(null));
        public Entities.BasePlcObject BaseObject
        {
            get { return (Entities.BasePlcObject)GetValue(BaseObjectProperty); }
            set { SetValue(BaseObjectProperty, value); }
        }

        /// <summary>
        /// Keys are the child indices in the content Grid where function block views were inserted,
        /// and values are the IFunctionBlockView instances. AddFunctionBlockView fills this table
        /// and RemoveExistingFunctionBlockViews empties it.
        /// </summary>
        private readonly Hashtable _fbViews = new Hashtable();
        #endregion

        #endregion

        #region constructors
        public ReportFunctionBlockProperties()
        {
            InitializeComponent();
        }
        #endregion 


        #region protected methods
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            //indicate function block change  
            if (e.Property.Name == "BaseObject")
            {
                // Any value that is not a function block, null included, only clears the old views
                // and leaves the Grid with its XAML children.
                if(!(BaseObject is IFunctionBlock))
                {
                    RemoveExistingFunctionBlockViews();
                    return;
                }
                if (BaseObject is IFunctionBlock)
                {
                    // The old views go before the new one is added, so after each change at most
                    // one view from this control sits in the Grid.
                    RemoveExistingFunctionBlockViews();
                    AddFunctionBlockView(BaseObject as IFunctionBlock); 
                } 
            }

        }

        #endregion

        #region private methods

        private void RemoveExistingFunctionBlockViews()
        {
            // Each recorded index is removed from the Grid's children, and Content is cast to Grid
            // here without a check.
            foreach (int viewIndexInMainGrid in _fbViews.Keys)
            {
                ((Grid)Content).Children.RemoveAt(viewIndexInMainGrid);
            }
            _fbViews.Clear(); 
        }

        private void AddFunctionBlockView(IFunctionBlock functionBlock)
        {
            int matchFactor = -1;
            // The list is keyed by match score and kept in ascending order. Two factories with the
            // same score share one key, so the factory enumerated later replaces the earlier one.
            SortedList factories = new SortedList();
            foreach (IFunctionBlockViewFactory factory in FunctionBlockViewManager.Instance.Factories)
            {
                matchFactor = factory.GetMatch(functionBlock as Entities.BasePlcObject);
                // A negative score means the factory does not handle this block.
                if (matchFactor >= 0)
                {
                    factories[matchFactor] = factory;
                }
            }   
                
            // Example: scores of 2, 5 and -1 leave keys 2 and 5, and reversing the sorted values
            // picks the factory that scored 5.
            if (factories.Count > 0)
            {
                //Get the factory that has the highest match factor. 
                IFunctionBlockViewFactory factory =
                     factories.Values.OfType<IFunctionBlockViewFactory>().Reverse().First();

                //Create view associated to FunctionBlock
                IFunctionBlockView functionBlockView = factory.CreateReportPropertiesView(functionBlock);

                // A factory may return no view, and a Content that is not a Grid also leaves the
                // view unadded; in both cases nothing is recorded.
                if (functionBlockView != null)
                {
                    if (Content is Grid)
                    {
                        ((Grid)Content).Children.Add(functionBlockView.View);
                        // The index recorded is the last position, which is where the view was
                        // just added.
                        _fbViews.Add(((Grid)Content).Children.Count - 1, functionBlockView);						 
                    }
                }
            }
        }
        #endregion

    }
}
