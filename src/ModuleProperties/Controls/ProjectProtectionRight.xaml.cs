using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Controls
{
    /// <summary>
    /// Interaction logic for ProjectProtectionRight.xaml
    /// </summary>
    public partial class ProjectProtectionRight : UserControl
    {
        #region constructor
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        public ProjectProtectionRight()
        {
            InitializeComponent();
        }
        #endregion

        #region dependency property
        /// <summary>
        /// The action name is a string telling the action name to do to the device.
        /// Example: Write, Read, Backup, Diagnostics.
        /// </summary>
        public static readonly DependencyProperty ActionNameProperty = DependencyProperty.Register("ActionName",
                                                    typeof(string),
                                                    typeof(ProjectProtectionRight),
                                                    new UIPropertyMetadata(""));

        /// <summary>
        /// Is the operator allowed to execute the specified action.
        /// </summary>
        public static readonly DependencyProperty IsOperatorAllowedProperty = DependencyProperty.Register("IsOperatorAllowed",
                                            typeof(bool),
                                            typeof(ProjectProtectionRight),
                                            new UIPropertyMetadata(false));
        #endregion

        #region public attribute

        /// <summary>
        /// The action name is a string telling the action name to do to the device.
        /// Example: Write, Read, Backup, Diagnostics.
        /// </summary>
        public string ActionName
        {
            get
            {
                return (string)GetValue(ActionNameProperty);
            }
            set
            {
                SetValue(ActionNameProperty, value);
            }
        }

        /// <summary>
        /// Is the operator allowed to execute the specified action.
        /// </summary>
        public bool IsOperatorAllowed
        {
            get
            {
                return (bool)GetValue(IsOperatorAllowedProperty);
            }
            set
            {
                SetValue(IsOperatorAllowedProperty, value);
            }
        }
        #endregion
    }
}
