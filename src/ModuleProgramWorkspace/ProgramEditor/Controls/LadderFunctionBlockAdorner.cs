/*
 * Shows a FunctionBlockConfigurationControl in the adorner layer over the adorned element, bound
 * to the same DataContext so both read the same data. The control is the adorner's only visual
 * child, which WPF finds through VisualChildrenCount and GetVisualChild, and ArrangeOverride
 * places it beside the element using the element's desired size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public class LadderFunctionBlockAdorner : Adorner
    {
        private readonly VisualCollection _visualChildren;
        private readonly FunctionBlockConfigurationControl _functionBlockConfigurationControl;

        public LadderFunctionBlockAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            _functionBlockConfigurationControl = new FunctionBlockConfigurationControl
            {
                DataContext = ((FrameworkElement)adornedElement).DataContext
            };

            _visualChildren.Add(_functionBlockConfigurationControl);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return _visualChildren.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double elementWidth = this.AdornedElement.DesiredSize.Width, elementHeight = this.AdornedElement.DesiredSize.Height;

            // Offsets the control horizontally but sizes it to the element, not the control; for
            // example, an element 100 wide and a control Width of 40 give x = 1 + 50 + 20 = 71.
            _functionBlockConfigurationControl.Arrange(new Rect(1 + elementWidth / 2 + _functionBlockConfigurationControl.Width / 2, 0, elementWidth, elementHeight));

            return finalSize;
        }
    }
}
