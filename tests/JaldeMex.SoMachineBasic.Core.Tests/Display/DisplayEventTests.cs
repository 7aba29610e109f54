/*
 * Checks how a display event's action is built, with the number of parameters set by the function
 * type. Choosing an action kind creates or clears the action. An increment function written to a
 * KP_Action model and rebuilt from it keeps its variable and limits, while an invalid parameter is
 * dropped.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayEventTests
    {
        [Theory]
        [InlineData(FunctionType.SET, 3)]
        [InlineData(FunctionType.TOGGLE, 2)]
        [InlineData(FunctionType.INCREMENT, 5)]
        [InlineData(FunctionType.FORCE, 3)]
        public void EachFunctionHasItsParameters(FunctionType function, int count)
        {
            // Setting Id alone fixes how many parameters the function holds.
            var action = new FunctionViewModel { Id = function };

            Assert.Equal(count, action.Count);
        }

        [Fact]
        public void ChoosingTheKindOfActionGivesTheEventANewAction()
        {
            // The flag is true when an event is built here, and false when it is rebuilt from a
            // saved model further down.
            var evt = new EventSelectorProperty(new KP_Action { Event = EventType.Press }, true);

            evt.ActionSelector.TypeAction = ActionType.Navigation;
            Assert.IsType<NavigationViewModel>(evt.Action);
            // The fresh navigation action reports one message.
            Assert.Single(evt.Messages);

            evt.ActionSelector.TypeAction = ActionType.None;
            Assert.Null(evt.Action);
            // A Press event maps to the PressOwner owner type.
            Assert.Equal(ApplicationOwnerType.PressOwner, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(evt.Event));
        }

        [Fact]
        public void AnIncrementIsWrittenAndReadWithItsVariableAndLimits()
        {
            var evt = new EventSelectorProperty(new KP_Action { Event = EventType.Local }, true);
            evt.ActionSelector.TypeAction = ActionType.InvokeFunction;
            var function = (FunctionViewModel)evt.Action;
            // Id is set after the action exists, which gives it the five INCREMENT parameters;
            // slots 1 to 4 are filled below.
            function.Id = FunctionType.INCREMENT;
            ((ParameterSelectorProperty)function[1]).SetDataObject(VariableViewModel.Create("%mw10"));
            ((ParameterSelectorProperty)function[2]).SetDataObject(new WordValueViewModel(2));
            ((ParameterSelectorProperty)function[3]).SetDataObject(new WordValueViewModel(0));
            ((ParameterSelectorProperty)function[4]).SetDataObject(new ErrorParameterViewModel { Value = "x", IsRequired = true });

            // Written to a model and then rebuilt with the flag clear, as a load would do.
            var model = evt.ToModel();
            var read = (FunctionViewModel)new EventSelectorProperty(model, false).Action;

            // The variable comes back upper-cased and the step and minimum come back as text. Max
            // is null because slot 4 held only an error parameter.
            Assert.Equal(new[] { "%MW10", "2", "0", null }, new[] { model.Variable, model.Value, model.Min, model.Max });
            Assert.Equal(FunctionType.INCREMENT, read.Id);
            // The rebuilt variable is a memory variable of type MW.
            Assert.Equal(MemoryType.MW, ((MemoryVariableViewModel)((ParameterSelectorProperty)read[1]).DataObject).Memory);
        }
    }
}
