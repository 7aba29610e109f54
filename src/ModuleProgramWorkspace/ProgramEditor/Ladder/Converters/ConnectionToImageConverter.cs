/*
 * Chooses the ladder connection icon for a Connections value. It returns a pack URI string under
 * the DisplayModules assembly's Resources/Icons folder, and each file is named after the sides the
 * connection joins. The binding is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;



namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class ConnectionToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Connections)
            {
                var connection = (Connections)value;
                // The icon file names spell out the joined sides: UpLeftCorner uses
                // LadderConnectionUpLeft.png, and UpDownLeftRight uses
                // LadderConnectionUpDownLeftRight.png.
                switch (connection)
                {



                    // Vertical joins up and down, and Horizontal further below joins left and
                    // right, hence the UpDown and LeftRight file names.
                    case Connections.Vertical: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDown.png";

                    case Connections.UpLeftCorner: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpLeft.png";

                    case Connections.DownLeftCorner: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownLeft.png";

                    case Connections.UpDownLeft: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownLeft.png";

                    case Connections.UpRightCorner: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpRight.png";

                    case Connections.DownRightCorner: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownRight.png";

                    case Connections.UpDownRight: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownRight.png";

                    case Connections.Horizontal: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionLeftRight.png";

                    case Connections.UpLeftRight: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpLeftRight.png";

                    case Connections.DownLeftRight: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownLeftRight.png";

                    case Connections.UpDownLeftRight: return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownLeftRight.png";
                }
            }
            // Null is returned for non-Connections input and for any Connections value without a
            // case here, so such values get no image path.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Convert is supported; a two-way binding throws.
            throw new NotSupportedException();
        }
    }
}
