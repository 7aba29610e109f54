using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Which variables the display's items and functions take: a variable's kinds come from its address
    /// (%M a memory bit, %MW a memory word, %MD a double word, %MF a float as a double word, %I/%Q a digital I/O, %IW/%QW an analog
    /// I/O, %KW a constant); %I, %IW and %KW are only read.
    /// </summary>
    public static class DisplayVariableRules
    {
        /// <summary>
        /// Gets the kinds of a variable, 0 when the text is no display variable.
        /// </summary>
        public static DisplayVariableTypeAllowedEnum KindsOf(string text)
        {
            var variable = VariableViewModel.Create(text);
            if (variable == null)
            {
                return 0;
            }

            string address = variable.Address;
            if (address.StartsWith("%KW"))
            {
                return DisplayVariableTypeAllowedEnum.HMIConstant | DisplayVariableTypeAllowedEnum.ReadOnly;
            }

            if (address.StartsWith("%IW"))
            {
                return DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.Analoge | DisplayVariableTypeAllowedEnum.ReadOnly;
            }

            if (address.StartsWith("%QW"))
            {
                return DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.Analoge;
            }

            if (address.StartsWith("%I"))
            {
                return DisplayVariableTypeAllowedEnum.Bits | DisplayVariableTypeAllowedEnum.Digital | DisplayVariableTypeAllowedEnum.ReadOnly;
            }

            if (address.StartsWith("%Q"))
            {
                return DisplayVariableTypeAllowedEnum.Bits | DisplayVariableTypeAllowedEnum.Digital;
            }

            switch (((MemoryVariableViewModel)variable).Memory)
            {
                case MemoryType.MW:
                    return DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.MemoryWord | DisplayVariableTypeAllowedEnum.TimeBCD;
                case MemoryType.MD:
                    return DisplayVariableTypeAllowedEnum.DoubleWord | DisplayVariableTypeAllowedEnum.UDInt;
                case MemoryType.MF:
                    return DisplayVariableTypeAllowedEnum.DoubleWord;
                default:
                    return DisplayVariableTypeAllowedEnum.Bits | DisplayVariableTypeAllowedEnum.Vars;
            }
        }

        /// <summary>
        /// Tells whether a variable is one of the allowed kinds. ReadOnly allowed alone takes any variable
        /// (it is only read); otherwise a read-only variable is refused, but a constant when HMIConstant is allowed
        /// and an input when its I/O kind (Digital, Analoge) is.
        /// </summary>
        public static bool IsValidVariableType(string text, DisplayVariableTypeAllowedEnum allowed)
        {
            var kinds = KindsOf(text);
            if (kinds == 0)
            {
                return false;
            }

            if (allowed == DisplayVariableTypeAllowedEnum.ReadOnly)
            {
                return true;
            }

            bool readOnly = (kinds & DisplayVariableTypeAllowedEnum.ReadOnly) != 0;
            bool namedAllowed = (kinds & allowed & (DisplayVariableTypeAllowedEnum.HMIConstant | DisplayVariableTypeAllowedEnum.Digital | DisplayVariableTypeAllowedEnum.Analoge)) != 0;
            return (kinds & allowed & ~DisplayVariableTypeAllowedEnum.ReadOnly) != 0
                && (!readOnly || (allowed & DisplayVariableTypeAllowedEnum.ReadOnly) != 0 || namedAllowed);
        }

        /// <summary>
        /// Tells whether a function can work on a variable: TOGGLE a memory bit or output, FORCE and UNFORCE
        /// a digital I/O, SET a memory bit, output or memory word, double word or float, the others a memory
        /// word or double word.
        /// </summary>
        public static bool IsValidFunctionVariable(string text, FunctionType function)
        {
            switch (function)
            {
                case FunctionType.TOGGLE:
                    return IsValidVariableType(text, DisplayVariableTypeAllowedEnum.Bits);
                case FunctionType.FORCE:
                case FunctionType.UNFORCE:
                    return IsValidVariableType(text, DisplayVariableTypeAllowedEnum.Digital | DisplayVariableTypeAllowedEnum.ReadOnly);
                case FunctionType.SET:
                    return IsValidVariableType(text, DisplayVariableTypeAllowedEnum.Bits | DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.DoubleWord);
                default:
                    return IsValidVariableType(text, DisplayVariableTypeAllowedEnum.MemoryWord | DisplayVariableTypeAllowedEnum.DoubleWord);
            }
        }

        /// <summary>
        /// Tells whether a variable can give a function's value: a word, a double word, a float or a constant
        /// (read only); a bit for the functions on bits.
        /// </summary>
        public static bool IsValidFunctionValue(string text, FunctionType function)
        {
            var words = DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.DoubleWord
                | DisplayVariableTypeAllowedEnum.HMIConstant | DisplayVariableTypeAllowedEnum.ReadOnly;
            return IsValidVariableType(text, function == FunctionType.FORCE ? DisplayVariableTypeAllowedEnum.Bits | DisplayVariableTypeAllowedEnum.ReadOnly : words);
        }
    }
}
