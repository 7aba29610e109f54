/*
 * Checks that IsSerializable returns the index of the first character it rejects, or -1 if there
 * is none. With the flag set, the accented letter at index 3 is rejected; the euro sign and a
 * leading tab are rejected even with the flag clear.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class AsciiExtensionTests
    {
        [Fact]
        public void GivesTheFirstCharacterTheDisplayCannotShow()
        {
            Assert.Equal(-1, AsciiExtension.IsSerializable("Page 1", true));
            Assert.Equal(-1, AsciiExtension.IsSerializable("Pagé", false));
            Assert.Equal(3, AsciiExtension.IsSerializable("Pagé", true));
            Assert.Equal(1, AsciiExtension.IsSerializable("P\u20AC", false));
            Assert.Equal(0, AsciiExtension.IsSerializable("\tP", false));
        }
    }
}
