/*
 * Draws a write toolbar and a force toolbar side by side over a ladder contact or coil. Both
 * toolbars take the adorned element's DataContext and sit in one horizontal panel, which is the
 * adorner's only visual child. Their margins are recomputed whenever either toolbar's visibility
 * changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public class LadderContactOrCoilAdorner : Adorner
    {
        #region Private Fields
        private readonly VisualCollection _visualChildren;
        private readonly StackPanel _stackPanel;
        private readonly WriteToolbar _writeToolbar;
        private readonly ForceToolbar _forceToolbar;
        #endregion

        /// <summary>
        /// The adorned element must be a FrameworkElement, because its DataContext is read through
        /// a cast that throws otherwise.
        /// </summary>
        public LadderContactOrCoilAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            _writeToolbar = new WriteToolbar
                                {
                                    Width = 40,
                                    Height = 20,
                                    DataContext = ((FrameworkElement) adornedElement).DataContext
                                };
            _writeToolbar.IsVisibleChanged += OnIsVisibleChanged;

            _forceToolbar = new ForceToolbar
                                {
                                    Width = 40,
                                    Height = 20,
                                    DataContext = ((FrameworkElement) adornedElement).DataContext
                                };
            _forceToolbar.IsVisibleChanged += OnIsVisibleChanged;

            // A width of 80 pixels holds both 40-pixel toolbars exactly.
            _stackPanel = new StackPanel
                              {
                                  Width = 80,
                                  Height = 20,
                                  Orientation = Orientation.Horizontal
                              };

            _stackPanel.Children.Add(_writeToolbar);
            _stackPanel.Children.Add(_forceToolbar);

            _visualChildren.Add(_stackPanel);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A toolbar whose partner is hidden gets a 20-pixel left margin, which centres it in
            // the 80-pixel panel: 20 + 40 + 20.
            _writeToolbar.Margin = _forceToolbar.IsVisible ? new Thickness(0, 0, 0, 0) : new Thickness(20, 0, 0, 0);
            _forceToolbar.Margin = _writeToolbar.IsVisible ? new Thickness(0, 0, 0, 0) : new Thickness(20, 0, 0, 0);
        }

        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = AdornedElement.DesiredSize.Width, y = AdornedElement.DesiredSize.Height;
            // Places the panel below the element's vertical middle, offset by half the panel
            // height. For an element 60 high, the panel's top is at 30 + 10 = 40.
            _stackPanel.Arrange(new Rect(0d, y / 2d + _stackPanel.Height / 2d, x, y));
            return finalSize;
        }
    }
}
