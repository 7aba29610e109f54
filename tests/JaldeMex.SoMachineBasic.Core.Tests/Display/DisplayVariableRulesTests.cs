/*
 * Table-driven checks of which variable addresses the display accepts for a set of allowed kinds,
 * and which addresses each button function may act on.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayVariableRulesTests
    {
        /// <summary>
        /// Traced cases: %MW3 is taken under Words while %M3 is refused; %I0.1 is accepted under
        /// ReadOnly but not under Bits; %M5 passes Vars while %MW0 fails; MW3 without the leading %
        /// fails even under ALL.
        /// </summary>
        [Theory]
        [InlineData("%MW3", DisplayVariableTypeAllowedEnum.Words, true)]
        [InlineData("%M3", DisplayVariableTypeAllowedEnum.Words, false)]
        [InlineData("%I0.1", DisplayVariableTypeAllowedEnum.Bits, false)]
        [InlineData("%I0.1", DisplayVariableTypeAllowedEnum.ReadOnly, true)]
        [InlineData("%IW0.0", DisplayVariableTypeAllowedEnum.Analoge | DisplayVariableTypeAllowedEnum.Digital | DisplayVariableTypeAllowedEnum.UDInt | DisplayVariableTypeAllowedEnum.TimeBCD, true)]
        [InlineData("%KW2", DisplayVariableTypeAllowedEnum.Words | DisplayVariableTypeAllowedEnum.HMIConstant, true)]
        [InlineData("%M5", DisplayVariableTypeAllowedEnum.Vars, true)]
        [InlineData("%MW0", DisplayVariableTypeAllowedEnum.Vars, false)]
        [InlineData("MW3", DisplayVariableTypeAllowedEnum.ALL, false)]
        public void AVariableIsTakenOnlyWhenItsKindIsAllowed(string text, DisplayVariableTypeAllowedEnum allowed, bool valid)
        {
            Assert.Equal(valid, DisplayVariableRules.IsValidVariableType(text, allowed));
        }

        /// <summary>
        /// TOGGLE takes %M1 but not %MW1; FORCE takes %I0.2 and INCREMENT takes %MD4, while SET
        /// refuses %KW4.
        /// </summary>
        [Theory]
        [InlineData("%M1", FunctionType.TOGGLE, true)]
        [InlineData("%MW1", FunctionType.TOGGLE, false)]
        [InlineData("%I0.2", FunctionType.FORCE, true)]
        [InlineData("%MD4", FunctionType.INCREMENT, true)]
        [InlineData("%KW4", FunctionType.SET, false)]
        public void EachFunctionWorksOnItsOwnVariables(string text, FunctionType function, bool valid)
        {
            Assert.Equal(valid, DisplayVariableRules.IsValidFunctionVariable(text, function));
        }
    }
}
