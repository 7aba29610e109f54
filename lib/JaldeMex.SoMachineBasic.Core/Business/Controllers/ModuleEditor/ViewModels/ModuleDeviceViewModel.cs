using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// An expansion module on the bus, at its position.
    /// </summary>
    public class ModuleDeviceViewModel : HardwareDeviceViewModel<DeviceObject>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDeviceViewModel"/> class.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="index">Its position on the bus.</param>
        /// <param name="isExpander">Whether it supplies the modules after it.</param>
        public ModuleDeviceViewModel(ModuleExtensionObject module, int index, bool isExpander)
            : base(module, DeviceType.Extension)
        {
            this.Index = index;
            this.IsExpander = isExpander;
        }

        /// <summary>
        /// Gets the position on the bus.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the module supplies power to the modules after it.
        /// </summary>
        public bool IsExpander { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the bus was not evaluated up to the module: a module before it is in error.
        /// </summary>
        public bool ModuleNotEvaluated { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the module is optional, so that its errors are warnings.
        /// </summary>
        public bool IsOptionnal
        {
            get { return ((ModuleExtensionObject)this.DeviceObject).IsOptionnal; }
        }

    }
}
