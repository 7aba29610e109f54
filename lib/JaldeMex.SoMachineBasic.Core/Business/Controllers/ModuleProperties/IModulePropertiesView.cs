using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// The view of the project properties.
    /// </summary>
    public interface IModulePropertiesView
    {
        /// <summary>
        /// Asks whether the pending changes are applied or cancelled.
        /// </summary>
        void AskApplyChanges();

        /// <summary>
        /// Tells that the confirmation differs from the password.
        /// </summary>
        void AlertBadPasswordConfirmation();

        /// <summary>
        /// Tells that the password entered is wrong or out of the length range.
        /// </summary>
        void AlertBadPasswordExpression(int minLenght, int maxLenght);

        /// <summary>
        /// Asks the password of a locked project; true when it was entered.
        /// </summary>
        bool AskPassword();

        /// <summary>
        /// Tells that the application protection has no password.
        /// </summary>
        void AlertApplicationNotProtected();
    }

    /// <summary>
    /// The view that asks the password of a protection.
    /// </summary>
    public interface IPasswordView
    {
        string GetUserPassword();

        ProjectProtection GetDeviceProtection();

        void Unlock();

        void Cancel();
    }
}
