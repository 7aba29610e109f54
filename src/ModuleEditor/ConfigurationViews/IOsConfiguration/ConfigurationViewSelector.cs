/*
 * Creates the configuration view for a ConfigurationViewType on first request and returns that
 * same instance on every later request, so each view type has one shared view for the life of the
 * process. A single lazily created instance owns the cache; GetView checks it and calls CreateView
 * only on a miss.
 */
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public class ConfigurationViewSelector
    {
        /// <summary>
        /// This field is created on first access of Instance, and the private constructor keeps it
        /// the only selector.
        /// </summary>
        private static ConfigurationViewSelector _instance;
        /// <summary>
        /// Holds one entry per view type; a value is null for any type CreateView has no case for.
        /// </summary>
        private readonly Dictionary<ConfigurationViewType, FrameworkElement> _configurationViews;

        private ConfigurationViewSelector()
        {
            _configurationViews = new Dictionary<ConfigurationViewType, FrameworkElement>();
        }

        public static ConfigurationViewSelector Instance
        {
            get
            {
                // Creates the selector on the first read and stores it, so later reads return the
                // same object.
                return _instance ?? (_instance = new ConfigurationViewSelector());
            }
        }

        /// <summary>
        /// The ContainsKey check keeps Add from throwing on a repeated view type. Because the
        /// element is reused, the same control is hosted again each time its view type is shown,
        /// and it keeps its state and event subscriptions.
        /// </summary>
        public FrameworkElement GetView(ConfigurationViewType viewId)
        {
            if (!_configurationViews.ContainsKey(viewId))
            {
                _configurationViews.Add(viewId, CreateView(viewId));
            }

            return _configurationViews[viewId];
        }

        /// <summary>
        /// Several view types share one control class, and a view type with no case leaves the
        /// result null, which GetView then caches and returns.
        /// </summary>
        private static FrameworkElement CreateView(ConfigurationViewType viewId)
        {
            FrameworkElement view = null;

            switch (viewId)
            {
                case ConfigurationViewType.Cpu:
                case ConfigurationViewType.GenericDevice:
                case ConfigurationViewType.GenericSlave:
                case ConfigurationViewType.ReferenceIo:
                case ConfigurationViewType.Cartridge:
                    view = new DeviceInformations();
                    break;
                case ConfigurationViewType.Error:
                    view = new ErrorView();
                    break;

                case ConfigurationViewType.AnalogInputsStandard:
                case ConfigurationViewType.AnalogOutputs:
                case ConfigurationViewType.AnalogIoExtended:
                    // Each of the three analog types gets its own AnalogIOConfiguration built with
                    // its view type, so each instance picks its own columns on load.
                    view = new AnalogIOConfiguration(viewId);
                    break;

                case ConfigurationViewType.NtcInputs:
                case ConfigurationViewType.NtcInputsCpu:
                    // Both NTC types get separate NtcAnalogIoConfigurationDataGrid instances,
                    // because the cache is keyed by view type rather than by control class.
                    view = new NtcAnalogIoConfigurationDataGrid();
                    break;

                case ConfigurationViewType.DiscretInputsStandard:
                    view = new DiscretInputsConfiguration();
                    break;
                case ConfigurationViewType.DiscretInputsExtended:
                    view = new DiscretInputsCpuConfiguration();
                    break;
                case ConfigurationViewType.DiscretOutputsExtended:
                    view = new DiscretOutputsCpuConfiguration();
                    break;
                case ConfigurationViewType.DiscretOutputsStandard:
                    view = new DiscretOutputsConfiguration();
                    break;
                case ConfigurationViewType.SerialLineUnit:
                case ConfigurationViewType.SerialLinePorts:
                    view = new SerialLineConfiguration();
                    break;
                case ConfigurationViewType.SerialLineModbus:
                    view = new SerialLineModbusConfiguration();
                    break;
                case ConfigurationViewType.SerialLineAscii:
                    view = new SerialLineAsciiConfiguration();
                    break;
                case ConfigurationViewType.SerialLineGraphicalDisplay:
                    view = new SerialLineDisplayConfiguration();
                    break;
                case ConfigurationViewType.SerialLineIoScanner:
                    view = new SerialLineIoScannerConfiguration();
                    break;
                case ConfigurationViewType.HighSpeedCounter:
                    view = new HighSpeedCounterDataGrid();
                    break;
                case ConfigurationViewType.PulseGenerator:
                    view = new PulseGeneratorDataGrid();
                    break;
                case ConfigurationViewType.EthernetSetting:
                    view = new EthernetConfiguration();
                    break;
                case ConfigurationViewType.EthernetIp:
                    view = new EthernetIpConfiguration();
                    break;
                case ConfigurationViewType.ModbusTcp:
                    view = new ModbusConfiguration();
                    break;
                case ConfigurationViewType.Consumption:
                    view = new ConsumptionInformation();
                    break;
            }

            return view;
        }
    }
}
