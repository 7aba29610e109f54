/*
 * Checks two pieces of shared display state. Adding memory words raises the forced count of the
 * word allocation alone, with one ForcedCount notice per object. DateSystemViewModel's static page
 * list gains each new DateTimePage until it is flushed.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayAllocationTests
    {
        [Fact]
        public void MemoryAllocationFollowsTheObjectsAllocated()
        {
            var software = new SoftwareConfiguration();
            var changes = new List<string>();
            // Subscribed before the adds so that each notice is caught.
            software.MemoryWordsMemoryAllocation.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            software.MemoryWords.Add(new BaseObject());
            software.MemoryWords.Add(new BaseObject());

            Assert.Equal(2, software.MemoryWordsMemoryAllocation.ForcedCount);
            Assert.Equal(0, software.MemoryBitsMemoryAllocation.ForcedCount);
            Assert.Equal(new[] { "ForcedCount", "ForcedCount" }, changes);
        }

        [Fact]
        public void DateSystemKeepsTheDatePagesUntilFlushed()
        {
            // Pages is static and shared, so it is emptied first to leave only the page made here.
            DateSystemViewModel.Flush();
            var page = new DateTimePage();

            Assert.Same(page, Assert.Single(DateSystemViewModel.Pages));
            DateSystemViewModel.Flush();
            Assert.Empty(DateSystemViewModel.Pages);
        }
    }
}
