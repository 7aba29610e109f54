/*
 * Checks how the display validator manager gathers messages from registered validators, works out
 * the highest level and the pages in error, holds the list while an owner disables updates, and
 * drops non-persistent validators when cleaning. A local validator stub records each message with
 * its page and level, so the manager's results can be traced by hand.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayValidatorManagerTests
    {
        /// <summary>
        /// Minimal IDisplayValidator that stores every message it is given, tagged with its page,
        /// itself as source and the level of the method called; it has no parent.
        /// </summary>
        private class Validator : IDisplayValidator
        {
            public Validator(DisplayPage page) { this.Page = page; }
            public DisplayPage Page { get; private set; }
            public IDisplayValidator Parent { get { return null; } }
            public List<DisplayMessage> Messages { get; } = new List<DisplayMessage>();
            public void AddInformation(string message) { this.Messages.Add(new DisplayMessage(this.Page, this, message, DeviceMessageLevel.Information)); }
            public void AddWarning(string message, bool usePage = true) { this.Messages.Add(new DisplayMessage(this.Page, this, message, DeviceMessageLevel.Warning)); }
            public void AddError(string message) { this.Messages.Add(new DisplayMessage(this.Page, this, message, DeviceMessageLevel.Error)); }
        }

        [Fact]
        public void GathersTheMessagesAndFindsThePagesInError()
        {
            var manager = new DisplayValidatorManager();
            var page = new DisplayPage { PageName = "P1" };
            var pageValidator = new Validator(page);
            pageValidator.AddWarning("w");
            pageValidator.AddError("e");
            var other = new Validator(new DisplayPage());
            other.AddWarning("w2");

            manager.AddValidator(pageValidator, false);
            manager.AddValidator(other, false);

            // Two messages from pageValidator plus one from other give 3; the error lifts the
            // maximum level to Error, and only page holds an error.
            Assert.Equal(3, manager.Messages.Count);
            Assert.Equal(DeviceMessageLevel.Error, manager.MaxDisplayErrorLevel);
            Assert.True(manager.IsPageContainsErrorMessage(page));
            Assert.False(manager.IsPageContainsErrorMessage(other.Page));
            // Returns the content of the validator's error message, here "e", not the warning
            // added before it.
            Assert.Equal("e", DisplayValidatorManager.FindMessageLevelError(pageValidator));

            manager.RemovePage(page);
            // With page removed only other's warning is left, so the maximum falls from Error to
            // Warning.
            Assert.Equal(DeviceMessageLevel.Warning, manager.MaxDisplayErrorLevel);
        }

        [Fact]
        public void ListWaitsWhileDisabledAndCleaningKeepsPersistentValidators()
        {
            var manager = new DisplayValidatorManager();
            var persistent = new Validator(null);
            persistent.AddError("general");
            var owner = new object();

            manager.DisableUpdateMessageList(owner);
            manager.AddValidator(persistent, true);
            manager.AddValidator(new Validator(null) { }, false);
            // While the owner keeps updates disabled the list stays empty, even though persistent
            // already holds an error.
            Assert.Empty(manager.Messages);

            manager.EnableUpdateMessageList(owner);
            var transient = new Validator(new DisplayPage());
            transient.AddError("page");
            manager.UpdateValidator(transient, true);
            // The count of 2 is "general" and "page"; the validator added with no messages
            // contributes nothing. Enabling uses the same owner object that disabled updates.
            Assert.Equal(2, manager.Messages.Count);

            manager.CleanValidator();
            // Cleaning leaves only the validator registered as persistent through AddValidator,
            // with its single message.
            Assert.Equal("general", Assert.Single(manager.Messages).MessageContent);
        }

        [Fact]
        public void MessageListsAreEqualOnlyWithTheSameMessagesInOrder()
        {
            var a = new DisplayMessage(null, null, "a", DeviceMessageLevel.Error);
            var b = new DisplayMessage(null, null, "b", DeviceMessageLevel.Error);

            // The first pair holds a different instance with the same content, level and null
            // page, so equality goes by these values; swapping the order fails.
            Assert.True(DisplayValidatorManager.AreEquals(new List<DisplayMessage> { a, b }, new List<DisplayMessage> { new DisplayMessage(null, null, "a", DeviceMessageLevel.Error), b }));
            Assert.False(DisplayValidatorManager.AreEquals(new List<DisplayMessage> { a, b }, new List<DisplayMessage> { b, a }));
        }
    }
}
