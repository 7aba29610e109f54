/*
 * Maps display element view models to the canvas views that draw them. GetView picks a view class
 * from the model's exact runtime type, with any cluster type matched through inheritance, and
 * GetViews flattens a cluster into its own view followed by one view per direct child element.
 */
using Microsoft.Practices.ServiceLocation;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    /// <summary>
    /// Creates the Display Element View Component
    /// </summary>
    public class DisplayElementViewFactory
    {

        /// <summary>
        /// Returns null for invisible models and for types not listed. Line, rectangle, box and
        /// scroll panel models must match exactly; a type derived from one of these falls through
        /// to null unless it is a cluster.
        /// </summary>
        public static DisplayBaseView GetView(DisplayGraphicsBaseViewModel viewModel, DisplayEditorPresenter presenter)
        {
            if(!viewModel.IsVisible) { return null; }

            if(typeof(LineViewModel) == viewModel.GetType())
            {
                return new DisplayLineView(viewModel as LineViewModel, presenter);
            }
            else if(typeof(RectangleViewModel) == viewModel.GetType())
            {
                return new DisplayRectangleView(viewModel as RectangleViewModel, presenter);
            }

            else if (typeof(TextBoxViewModel)     == viewModel.GetType() ||
                     typeof(IOBoxViewModel)       == viewModel.GetType() ||
                     typeof(MemoryBoxViewModel)   == viewModel.GetType() || 
                     typeof(ContentBoxViewModel)  == viewModel.GetType())
            {
                // The four box model types all share the content box view.
                return new DisplayContentBoxView(viewModel as ContentBoxViewModel,presenter);
            }
            else if(typeof(ScrollPanelViewModel) == viewModel.GetType())
            {
                return new DisplayScrollPanelView(viewModel as ScrollPanelViewModel, presenter);
            }
            else if (typeof(DisplayGraphicsClusterViewModel).IsAssignableFrom(viewModel.GetType()) )
            {
                return new DisplayClusterBaseView(viewModel as DisplayGraphicsClusterViewModel, presenter);
            }
            return null;
        }

        /// <summary>
        /// Children are built with GetView, so a child cluster gets its own view but its elements
        /// are not expanded. A hidden cluster yields nothing, children included. Returns null
        /// instead of an empty list.
        /// </summary>
        public static List<DisplayBaseView> GetViews(DisplayGraphicsBaseViewModel viewModel, DisplayEditorPresenter presenter)
        {
            if(!viewModel.IsVisible) { return null; }
            var type = viewModel.GetType();
            var returnObject = new List<DisplayBaseView>();
            if (typeof (DisplayGraphicsClusterViewModel).IsAssignableFrom(type))
            {
                DisplayBaseView view = GetView(viewModel, presenter);
                if (view != null)
                {
                    returnObject.Add(view);
                }

                foreach (var element in ((DisplayGraphicsClusterViewModel)viewModel).Elements)
                {
                    view = GetView(element, presenter);
                    if (view != null)
                    {
                        returnObject.Add(view);
                    }
                }
            }
            else
            {
                var currentView = GetView(viewModel, presenter);

                if (currentView != null)
                {
                    returnObject.Add(currentView);
                }
            }

            if(returnObject.Count > 0) { return returnObject; }
            return null;
        }
    }
}
