/*
 * Provides one shared selector that builds the WPF property view for a given display view type.
 * Each request builds a fresh view and stores it in a dictionary keyed by type, replacing any
 * earlier view of that type.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.UserLabels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// Returns the correct View based on a DisplayViewType parameter
    /// </summary>
    public class DisplayViewSelector
    {
        /// <summary>
        /// Holds the latest view built for each view type.
        /// </summary>
        private readonly Dictionary<DisplayViewType, System.Windows.FrameworkElement> _displayViews;
        private static DisplayViewSelector _instance;
        /// <summary>
        /// Instance of <see cref="DisplayViewSelector"/>
        /// </summary>
        public static DisplayViewSelector Instance
        {
            // Created on first access and reused afterwards.
            get { return _instance ?? (_instance = new DisplayViewSelector()); }
        }
        private DisplayViewSelector()
        {
            _displayViews = new Dictionary<DisplayViewType, System.Windows.FrameworkElement>();
        }

        /// <summary>
        /// Create view based on specified view type
        /// </summary>
        /// <param name="viewId">The ID of the view to return. Type of view in context. Page/Screen/Expantion/Display</param>
        /// <returns>UI of DisplayEditor</returns>
        public System.Windows.FrameworkElement GetView(DisplayViewType viewId)
        {
            // Both branches call CreateView, so each call returns a new instance. The dictionary
            // keeps only the most recent view per type.
            if (!_displayViews.ContainsKey(viewId))
            {
                 _displayViews.Add(viewId, CreateView(viewId));
            }
            else
            {
                _displayViews[viewId] = CreateView(viewId);
               
            }
            return _displayViews[viewId];
        }
        
        /// <summary>
        /// Any view type without a case leaves the result null, and GetView then stores and returns
        /// null.
        /// </summary>
        private static System.Windows.FrameworkElement CreateView(DisplayViewType viewId)
        {
            System.Windows.FrameworkElement view = null;
            switch (viewId)
            {
                case DisplayViewType.MultiPageProperties:
                    view = new GeneralDisplayPropertiesGrid();
                    break;
                case DisplayViewType.ItemProperties:
                    view = new ItemsDisplayPropertiesGrid();
                    break;

                case DisplayViewType.OnlyOneEventProperties:
                    view = new OnlyOneEventDisplayPropertiesGrid();
                    break;
                case DisplayViewType.PageProperties:
                    view = new PageDisplayPropertiesGrid();
                    break;
                case DisplayViewType.ErrorProperties:
                    view = new DisplayErrorView();
                    break;
                case DisplayViewType.MainUserLabels:
                    view = new MainUserLabelsConfigurationView();
                    break;
                case DisplayViewType.SpecificUserLabels:
                    view = new SpecificLanguageUserLabelsConfigurationView();
                    break;

            }
            return view;
        }

    }
}
