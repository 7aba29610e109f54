using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// A message of a display check: its text, its level and where it comes from.
    /// </summary>
    public class DisplayMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayMessage"/> class.
        /// </summary>
        public DisplayMessage(DisplayPage page, IDisplayValidator parent, string message, DeviceMessageLevel level)
        {
            this.Page = page;
            this.Parent = parent;
            this.MessageContent = message;
            this.Level = level;
        }

        /// <summary>
        /// Gets the page in fault, or null.
        /// </summary>
        public DisplayPage Page { get; private set; }

        /// <summary>
        /// Gets the validator that raised the message.
        /// </summary>
        public IDisplayValidator Parent { get; private set; }

        /// <summary>
        /// Gets the text of the message.
        /// </summary>
        public string MessageContent { get; private set; }

        /// <summary>
        /// Gets the level of the message.
        /// </summary>
        public DeviceMessageLevel Level { get; private set; }

        /// <summary>
        /// Gets or sets the part of the display the message leads to.
        /// </summary>
        public ApplicationOwnerType OwnerType { get; set; }

        /// <summary>
        /// Gets the name of the page in fault, or null.
        /// </summary>
        public string PageTitle
        {
            get { return this.Page != null ? this.Page.LocalizedPageName : null; }
        }
    }
}
