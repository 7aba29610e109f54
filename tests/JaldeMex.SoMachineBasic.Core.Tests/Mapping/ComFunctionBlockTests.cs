/*
 * Covers the communication function blocks: the context's object lookup creating blocks from their
 * address prefix, the range checks GetError reports for read, write and SMS blocks, and the SMS
 * assistant writing its tables into the project. GetError returns null when a block is valid and
 * otherwise a message naming the field and its range; the tests pin those exact texts.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class ComFunctionBlockTests
    {
        [Fact]
        public void ComBlocksAreAllocatedByTheirPrefixAndShowLinkIdAndTimeout()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            // Asking with true creates the block; the list count of 2 shows that requesting index
            // 1 also leaves an entry for index 0.
            var block = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%WRITEREADVAR1", true);

            Assert.IsType<WriteReadVarBlock>(block);
            Assert.Equal(2, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.WriteReadVarBlocks.Count);
            Assert.Equal(ProgramElementTypes.WriteReadVarbasic, ((WriteReadVarBlock)block).ProgramElementType);
            Assert.NotNull(((WriteReadVarBlock)block).Parameters["Timeout"]);
            Assert.IsType<SendRecvSmsBlock>(SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%SENDRECVSMS0", true));
        }

        [Fact]
        public void VariableExchangesStayWithinTheirRangesOnAConfiguredLink()
        {
            var read = new ReadVarBlock { ObjType = FBComObjTypeParameterEnums.I, Quantity = 2000, Id = 247 };
            // Quantity 2000 and Id 247 pass on the default link, and 2001 falls outside 1-2000.
            Assert.Null(read.GetError(1, false));
            read.Quantity = 2001;
            Assert.Equal("Object quantity: 1 - 2000", read.GetError(1, false));
            read.Link = ComLinkEnum.SerialLine2;
            // The quantity is still 2001, yet the link message is returned, so an unconfigured
            // link is reported ahead of the quantity.
            Assert.Equal("Link: SerialLine2 is not configured", read.GetError(1, false));

            Assert.Equal("ObjType: MW, Q", new WriteVarBlock { ObjType = FBComObjTypeParameterEnums.IW }.GetError(1, false));
            // With 123 objects the highest first address is 65413 (65413 + 123 = 65536), so 65500
            // fails.
            Assert.Equal("Object address: 0 - 65413", new WriteVarBlock { Quantity = 123, FirstObj = 65500 }.GetError(1, false));
            Assert.Equal("Id: 0 - 247", new WriteReadVarBlock { Id = 250 }.GetError(1, true));
            // The Id range does not hold on the Ethernet link, where 250 passes.
            Assert.Null(new WriteReadVarBlock { Id = 250, Link = ComLinkEnum.EthernetLink }.GetError(1, true));
            Assert.Equal("Write quantity: 1 - 121", new WriteReadVarBlock { WriteQuantity = 122 }.GetError(1, false));
        }

        [Fact]
        public void SmsTablesAndBlocksAreValidated()
        {
            var sms = new SmsConfiguration();
            sms.Messages.Add(new SmsText { Text = "Pump stopped" });
            sms.PhoneNumbers.Add(new SmsPhoneNumber { Number = "+33612345678" });
            sms.PhoneNumbers.Add(new SmsPhoneNumber { Number = "0612345678" });
            Assert.Null(sms.GetError());
            // With two phone numbers the mask takes one bit per number, so 3 is valid and 4 is
            // not; one message makes the only valid index 0.
            Assert.Null(new SendRecvSmsBlock { SmsIndex = 0, MaskPhone = 3 }.GetError(1, sms));
            Assert.Equal("SMS mask phone: a bit per phone number, 0 - 3", new SendRecvSmsBlock { MaskPhone = 4 }.GetError(1, sms));
            Assert.Equal("SMS index: 0 - 0", new SendRecvSmsBlock { SmsIndex = 1 }.GetError(1, sms));
            Assert.Equal("Link: a serial line", new SendRecvSmsBlock { Link = ComLinkEnum.EthernetLink }.GetError(1, sms));

            sms.PhoneNumbers.Add(new SmsPhoneNumber { Number = "06-12" });
            // The malformed number is quoted in the message; after an empty command text is added,
            // the text-length rule is reported instead, although the number is still invalid.
            Assert.Equal("Invalid phone number 06-12", sms.GetError());
            sms.Commands.Add(new SmsText());
            Assert.Equal("Text: 1 - 160 characters", sms.GetError());
        }

        [Fact]
        public void SmsAssistantStoresOnlyValidTablesInTheProject()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var project = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Sms;
            var assistant = new SendRecvSmsViewModel(new SendRecvSmsBlock { Address = "%SENDRECVSMS0" });
            assistant.InitializePopup(null);

            assistant.InsertLineCommands["PhoneNumbers"].Execute(null);
            assistant.PhoneNumbers[0].Number = "abc";
            Assert.True(assistant.CancelCommandCanExecute());
            // The assistant edits working copies: Apply with an invalid number leaves the
            // project's list empty and the edit still pending.
            assistant.ApplyCommand.Execute(null);
            Assert.Empty(project.PhoneNumbers);

            assistant.PhoneNumbers[0].Number = "112";
            // 112 is valid, so Apply stores it and nothing remains to cancel.
            assistant.ApplyCommand.Execute(null);
            Assert.Equal("112", Assert.Single(project.PhoneNumbers).Number);
            Assert.False(assistant.CancelCommandCanExecute());
        }
    }
}
