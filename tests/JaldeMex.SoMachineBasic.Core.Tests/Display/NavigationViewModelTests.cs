/*
 * Checks that setting the navigation destinations replaces any earlier list, with one destination
 * per page whose Item2 holds the page name, in page order.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class NavigationViewModelTests
    {
        [Fact]
        public void DestinationsFollowThePagesAndReplaceTheOldOnes()
        {
            // AvailableDestinations is static; this first call leaves an "Old" entry that the
            // second call must replace.
            NavigationViewModel.SetAvailableDestinations(new[] { new DisplayPage { PageName = "Old" } });
            NavigationViewModel.SetAvailableDestinations(new[] { new DisplayPage { PageName = "P1" }, new DisplayPage { PageName = "P2" } });

            Assert.Equal(new object[] { "P1", "P2" }, NavigationViewModel.AvailableDestinations.Select(t => t.Item2));
        }
    }
}
