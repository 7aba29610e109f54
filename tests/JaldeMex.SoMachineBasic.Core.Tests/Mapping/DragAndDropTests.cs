using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class DragAndDropTests
    {
        [Fact]
        public void AnObjectDroppedOnAnElementThatTakesItBecomesItsOperand()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var registry = SoMachineBasicContext.Instance.PlcObjects;
            registry.GetPlcObject("%M3", true);
            registry.GetPlcObject("%MW2", true);
            registry.GetPlcObject("%TM0", true);
            var contact = new LadderElementViewModel(new LadderEntity { ElementType = ProgramElementTypes.NormalContact }, null);
            var service = new DragAndDropService();

            service.InitializeDragObject("%TM0");
            Assert.True(service.IsDraggingFunctionBlock);

            service.InitializeDragObject("%MW2");
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal(DragAndDropState.Unavailable, service.DragAndDropState);

            service.InitializeDragObject("%m3");
            Assert.True(service.IsDraggingConfiguration);
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal(DragAndDropState.Available, service.DragAndDropState);
            service.EndPreviewDropConfiguration(true);
            service.CommitDropConfiguration(Guid.NewGuid());
            Assert.Equal("%M3", contact.Address);
        }
    }
}
