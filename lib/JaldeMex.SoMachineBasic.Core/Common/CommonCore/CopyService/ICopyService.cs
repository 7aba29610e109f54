namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// A part of the application that copies, cuts and pastes its selection while it is active.
    /// </summary>
    public interface ICopyService
    {
        bool IsActive { get; set; }

        void Copy();

        bool CanCopy();

        void Cut();

        bool CanCut();

        void Paste();

        bool CanPaste();
    }
}
