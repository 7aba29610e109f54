/*
 * Checks which descriptors may get a symbol: an input address and a timer output qualify, while an
 * extracted word bit and a plain name do not.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProgramWorkspace
{
    public class DescriptorValidationTests
    {
        [Fact]
        public void ObjectAddressesGetSymbolsButExtractedBitsAndNamesDoNot()
        {
            Assert.True(DescriptorValidationHelper.CanDescriptorBeSymbolized("%I0.1"));
            Assert.True(DescriptorValidationHelper.CanDescriptorBeSymbolized("%TM2.Q"));
            Assert.False(DescriptorValidationHelper.CanDescriptorBeSymbolized("%MW0:X1"));
            Assert.False(DescriptorValidationHelper.CanDescriptorBeSymbolized("Motor"));
        }
    }
}
