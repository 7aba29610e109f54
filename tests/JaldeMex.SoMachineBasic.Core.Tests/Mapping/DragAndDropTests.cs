/*
 * Tests the drag-and-drop service that carries a PLC object's address onto ladder elements.
 * InitializeDragObject starts each drag and sorts the address as a function block or as an operand
 * for an existing element. An operand drop runs BeginPreviewDropConfiguration,
 * EndPreviewDropConfiguration and CommitDropConfiguration in that order. A function block drop
 * runs BeginPreviewDropFunctionBlock, DragOverFunctionBlock with the floating element the rung
 * made, EndPreviewDropFunctionBlock and CommitDropFunctionBlock. Each test first registers its
 * objects in the shared context's PlcObjects registry, and the rung tests set the ladder column
 * count to 11 through the shared settings store.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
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
            // Passing true registers each address, so the drags below can find the objects.
            registry.GetPlcObject("%M3", true);
            registry.GetPlcObject("%MW2", true);
            registry.GetPlcObject("%TM0", true);
            var contact = new LadderElementViewModel(new LadderEntity { ElementType = ProgramElementTypes.NormalContact }, null);
            var service = new DragAndDropService();

            // %TM0 is a timer, so it is dragged as a function block and not as an operand.
            service.InitializeDragObject("%TM0");
            Assert.True(service.IsDraggingFunctionBlock);

            // A word address is not a valid operand for a normal contact, so the preview reports
            // Unavailable.
            service.InitializeDragObject("%MW2");
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal(DragAndDropState.Unavailable, service.DragAndDropState);

            service.InitializeDragObject("%m3");
            Assert.True(service.IsDraggingConfiguration);
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal(DragAndDropState.Available, service.DragAndDropState);
            // The preview has to end with true before the commit, which then writes the address
            // into the contact.
            service.EndPreviewDropConfiguration(true);
            service.CommitDropConfiguration(Guid.NewGuid());
            Assert.Equal("%M3", contact.Address);
        }

        [Fact]
        public void AFunctionBlockDroppedOnARungIsPlacedAtTheCellWithItsAddress()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%TM1", true);
            var pou = new FreePou();
            pou.RungEntities.Add(new RungEntity());
            var rung = new IlLadderController(pou) { UndoRedo = new UndoRedoService() }.Rungs[0];
            var service = new DragAndDropService();

            service.InitializeDragObject("%TM1");
            // No element is made for %M0 here, so the call returns null before any preview has
            // begun.
            Assert.Null(rung.AddNewElementCustomDragDrop("%M0", new LadderCell { Row = 0, Column = 2 }, true));
            service.BeginPreviewDropFunctionBlock();
            // After the preview begins, the rung makes a floating timer element at row 0, column
            // 2, and the service tracks it through DragOverFunctionBlock.
            var block = rung.AddNewElementCustomDragDrop("%TM1", new LadderCell { Row = 0, Column = 2 }, true);
            service.DragOverFunctionBlock(block);
            Assert.Equal(DragAndDropState.Available, service.DragAndDropState);
            service.EndPreviewDropFunctionBlock();
            service.CommitDropFunctionBlock();

            // After the commit, exactly one timer entity is in the rung with the dragged address
            // and column, and the element no longer floats.
            var placed = Assert.Single(rung.Entity.LadderEntities, e => e.ElementType == ProgramElementTypes.Timer);
            Assert.Equal("%TM1", placed.Address);
            Assert.Equal(2, placed.Column);
            Assert.False(block.IsFloating);
        }
    

        [Fact]
        public void AFunctionBlockMadeAgainAtTheCellUnderThePointerIsPlacedThereOnTheDrop()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%C0", true);
            var pou = new FreePou();
            pou.RungEntities.Add(new RungEntity());
            var rung = new IlLadderController(pou) { UndoRedo = new UndoRedoService() }.Rungs[0];
            var service = new DragAndDropService();

            service.InitializeDragObject("%C0");
            service.BeginPreviewDropFunctionBlock();
            // The first floating counter is made at column 2 and passed to DragOverFunctionBlock.
            service.DragOverFunctionBlock(rung.AddNewElementCustomDragDrop("%C0", new LadderCell { Row = 0, Column = 2 }, true));
            // Making the element again at column 5, as when the pointer moves, is not passed to
            // the service, yet the drop lands at column 5 and no floating element is left behind.
            rung.AddNewElementCustomDragDrop("%C0", new LadderCell { Row = 0, Column = 5 }, true);
            service.EndPreviewDropFunctionBlock();
            service.CommitDropFunctionBlock();

            var placed = Assert.Single(rung.Entity.LadderEntities, e => e.ElementType == ProgramElementTypes.Counter);
            Assert.Equal(5, placed.Column);
            Assert.DoesNotContain(rung.LadderElements, e => e.IsFloating);
        }
    }
}
