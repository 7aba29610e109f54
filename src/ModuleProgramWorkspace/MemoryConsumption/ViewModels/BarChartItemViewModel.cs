/*
 * Holds the size and colors of one bar-chart item, raising change notifications so a bound chart
 * can update.
 */
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.BarChart;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.MemoryConsumption.ViewModels
{
    public class BarChartItemViewModel : ViewModelBase, IBarChartItem
    {
        #region Properties
        private double _percentage;
        public double Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                // Values strictly between 0 and 1 are stored as 1: 0.3 becomes 1, while 0, 1.5 and
                // negative values are kept as given.
                if (value > 0 && value < 1)
                {
                    _percentage = 1;
                }
                else
                {
                    _percentage = value;
                }
                OnPropertyChanged("Percentage");
            }
        }
        private Brush _backgroundColor;
        public Brush BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }
        private Brush _textColor;
        public Brush TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                OnPropertyChanged("TextColor");
            }
        }
        #endregion

        #region Constructors
        public BarChartItemViewModel()
        {
            // Defaults are a white background and black text.
            _backgroundColor = Brushes.White;
            _textColor = Brushes.Black;
        }
        public BarChartItemViewModel(double percentage, Brush backgroundColor)
        {
            // Goes through the setter, so the below-1 rounding applies and a change notification
            // is raised; TextColor stays null with this constructor.
            Percentage = percentage;
            _backgroundColor = backgroundColor;
        }
        #endregion
    }
}
