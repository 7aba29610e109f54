/*
 * Converts the PLC view model's 5 V and 24 V consumption and capacity figures into heights on a
 * bar graph, both for the controller and for expanders, and places three guide lines on it. All
 * values are computed on each read from the shared view model. Percentages use integer arithmetic,
 * so fractions are truncated. The presenter provides no apply or cancel commands and reports no
 * selected address.
 */
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class ConsumptionPresenter : ConsumptionController, IPresenterConfiguration
    {
              /// <summary>
              /// Source of every consumption and capacity figure, read again on each property get.
              /// </summary>
              private readonly PlcViewModel _plcViewModel;
        /// <summary>
        /// Graph height in units, set once by the constructor; the scale factor used below is
        /// _graphSize / 100.
        /// </summary>
        private readonly int _graphSize;

        public int GraphSize { get { return _graphSize; } } 
        /// <summary>
        /// With _graphSize 200 this gives 50, so Line2Margin places the line at Top 34 after its
        /// 16-unit offset.
        /// </summary>
        public int Line2 { get { return _graphSize / 4; } }
        public Thickness Line2Margin { get { return new Thickness { Left = 0, Top = Line2-16, Right = 0, Bottom = 0 }; } }
        /// <summary>
        /// With _graphSize 200 this gives 200 - 50 = 150.
        /// </summary>
        public int Line3 { get { return _graphSize - _graphSize / 4; } }
        public Thickness Line3Margin { get { return new Thickness { Left = 0, Top = Line3-16, Right = 0, Bottom = 0 }; } }
        /// <summary>
        /// With _graphSize 200 this gives 200 - 100 = 100, the midpoint.
        /// </summary>
        public int Line4 { get { return _graphSize - _graphSize / 2; } }
        public Thickness Line4Margin { get { return new Thickness { Left = 0, Top = Line4-16, Right = 0, Bottom = 0 }; } }
        /// <summary>
        /// Height of the unused share: for example, consumption 30 and capacity 120 give 30*100/120
        /// = 25 percent, so (100 - 25) * 2 = 150.
        /// </summary>
        public int Consumption24VCapaciteForGraph
        {
            get
            {
                // A capacity of zero or less yields 0 rather than a division by zero.
                if (_plcViewModel.Power24VCapacities <= 0)
                {
                    return 0;
                }

                return (100 - _plcViewModel.Power24VTotalConsumption * 100 / _plcViewModel.Power24VCapacities) * (_graphSize / 100);
            }
        }

        public int Consumption5VCapaciteForGraph
        {
            get
            {
                if (_plcViewModel.Power5VCapacities <= 0)
                {
                    return 0;
                }
                return (100 - _plcViewModel.Power5VTotalConsumption * 100 / _plcViewModel.Power5VCapacities) * (_graphSize / 100);
            }
        }

        /// <summary>
        /// Height of the used share, matching the remaining height above: 25 percent * 2 = 50, and
        /// 50 + 150 fills the 200-unit graph.
        /// </summary>
        public int Consumption24VUsedForGraph
        {
            get
            {
                // Unlike the other used heights, this one also returns 0 when consumption is not
                // positive.
                if (_plcViewModel.Power24VTotalConsumption <= 0 || _plcViewModel.Power24VCapacities <= 0)
                {
                    return 0;
                }
                return _plcViewModel.Power24VTotalConsumption * 100 / _plcViewModel.Power24VCapacities * (_graphSize / 100);
            }
        }

        public int Consumption5VusedForGraph
        {
            get
            {
                if (_plcViewModel.Power5VCapacities <= 0)
                {
                    return 0;
                }
                return _plcViewModel.Power5VTotalConsumption * 100 / _plcViewModel.Power5VCapacities * (_graphSize / 100);
            }
        }


        /// <summary>
        /// The expander properties apply the same percentage and scaling to the ExpanderPower
        /// figures.
        /// </summary>
        public int ConsumptionExpander5VusedForGraph
        {
            get
            {
                if (_plcViewModel.ExpanderPower5VCapacities <= 0)
                {
                    return 0;
                }
                return _plcViewModel.ExpanderPower5VTotalConsumption*100/_plcViewModel.ExpanderPower5VCapacities*(_graphSize/100);
            }
        }

        public int ConsumptionExpander24VCapaciteForGraph
        {
            get
            {
                if (_plcViewModel.ExpanderPower24VCapacities <= 0)
                {
                    return 0;
                }
                return (100 - _plcViewModel.ExpanderPower24VTotalConsumption*100/_plcViewModel.ExpanderPower24VCapacities)*(_graphSize/100);
            }
        }
        public int ConsumptionExpander5VCapaciteForGraph
        {
            get
            {
                if (_plcViewModel.ExpanderPower5VCapacities <= 0)
                {
                    return 0;
                }
                return (100 - _plcViewModel.ExpanderPower5VTotalConsumption*100/_plcViewModel.ExpanderPower5VCapacities)*(_graphSize/100);
            }
        }

        public int ConsumptionExpander24VUsedForGraph
        {
            get
            {
                if (_plcViewModel.ExpanderPower24VCapacities <= 0)
                {
                    return 0;
                }
                return _plcViewModel.ExpanderPower24VTotalConsumption * 100 / _plcViewModel.ExpanderPower24VCapacities * (_graphSize / 100);
            }
        }

        /// <summary>
        /// The graph size is fixed at 200, which makes the scale factor 2 units per percent.
        /// </summary>
        public ConsumptionPresenter(PlcViewModel plcViewModel) : base(plcViewModel)
        {
            _plcViewModel = plcViewModel;
            _graphSize = 200;
        }

        /// <summary>
        /// These null members satisfy IPresenterConfiguration for a view with no apply, cancel or
        /// selection.
        /// </summary>
        public ICommand ApplyAllCommand { get { return null; } }

        public ICommand CancelAllCommand { get { return null; } }

        public string GetSelectedAddress { get { return null; } }
    }
}
