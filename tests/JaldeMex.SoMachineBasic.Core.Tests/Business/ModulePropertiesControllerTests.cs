/*
 * Tests the module properties controller through a recording view and a subclass that exposes its
 * protected apply, cancel and can-apply members. Each test first makes a fresh project current,
 * then edits one property page, applies or cancels, and checks both the page values and the
 * project's global properties. A separate class checks how project passwords are stored and
 * compared.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Business
{
    public class ModulePropertiesControllerTests
    {
        /// <summary>
        /// Records each alert in call order, so tests can assert on both which alerts fired and
        /// their order.
        /// </summary>
        private class View : IModulePropertiesView
        {
            public readonly List<string> Alerts = new List<string>();
            public bool PasswordEntered;

            public void AskApplyChanges() { }
            public void AlertBadPasswordConfirmation() { Alerts.Add("confirmation"); }
            public void AlertBadPasswordExpression(int minLenght, int maxLenght) { Alerts.Add("expression"); }
            /// <summary>
            /// Logs the prompt as "password" and answers with whatever the test has set, so a test
            /// chooses whether the locked project gets unlocked.
            /// </summary>
            public bool AskPassword() { Alerts.Add("password"); return PasswordEntered; }
            public void AlertApplicationNotProtected() { Alerts.Add("not protected"); }
        }

        /// <summary>
        /// Exposes the protected command members so the tests can run apply and cancel without a
        /// bound command.
        /// </summary>
        private class Controller : ModulePropertiesController
        {
            public void Apply() { ApplyCommandExecute(); }
            public void Cancel() { CancelCommandExecute(); }
            public bool CanApply { get { return ApplyCommandCanExecute(); } }
        }

        /// <summary>
        /// The project is made current before the controller is built, so its pages read the fresh
        /// project and not one left over from an earlier test on the shared context.
        /// </summary>
        private static Controller NewController(View view)
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            return new Controller { AttachedView = view };
        }

        [Fact]
        public void ApplyStoresThePageInTheProjectAndCancelRestoresIt()
        {
            var controller = NewController(new View());
            var user = SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.UserInformations;
            controller.CurrentPropertiesViewModel = controller.UserInformationsViewModel;
            // A freshly loaded page equals the project, so there is nothing to apply yet.
            Assert.False(controller.CanApply);

            controller.UserInformationsViewModel.Values.FirstName = "Ada";
            Assert.True(controller.CanApply);
            controller.Apply();
            Assert.Equal("Ada", user.FirstName);
            // After applying, page and project agree again, so apply turns itself off.
            Assert.False(controller.CanApply);

            controller.UserInformationsViewModel.Values.FirstName = "Grace";
            // Cancel reloads the page from the project: "Grace" is dropped, the applied "Ada"
            // comes back, and the project is not written.
            controller.Cancel();
            Assert.Equal("Ada", controller.UserInformationsViewModel.Values.FirstName);
            Assert.Equal("Ada", user.FirstName);
        }

        [Fact]
        public void PagesFollowTheProjectMadeCurrent()
        {
            var controller = NewController(new View());
            controller.CurrentPropertiesViewModel = controller.UserInformationsViewModel;
            var opened = new SoMachineBasicProject();
            opened.GlobalProperties.UserInformations.FirstName = "Ada";
            opened.GlobalProperties.ProjectProtection.SetPassword("secret", false);

            opened.MakeCurrent();

            // The page selected before the switch stays selected, reloaded with the opened
            // project's values and its protection state.
            Assert.Same(controller.UserInformationsViewModel, controller.CurrentPropertiesViewModel);
            Assert.Equal("Ada", controller.UserInformationsViewModel.Values.FirstName);
            Assert.True(controller.ProjectProtectionViewModel.Protection.IsProtected);
            controller.UserInformationsViewModel.Values.FirstName = "Grace";
            // Applying now writes into the project opened last, not the one the controller was
            // built with.
            controller.Apply();
            Assert.Equal("Grace", opened.GlobalProperties.UserInformations.FirstName);
        }

        [Fact]
        public void ALockedProjectAppliesOnlyOnceItsPasswordIsEntered()
        {
            var view = new View();
            var controller = NewController(view);
            var project = SoMachineBasicContext.Instance.CurrentProject;
            project.IsPasswordLocked = true;
            controller.CurrentPropertiesViewModel = controller.CompanyInformationsViewModel;
            controller.CompanyInformationsViewModel.Values.City = "Lyon";

            // The view answers the password prompt with false, so nothing is written and the
            // project stays locked.
            controller.Apply();
            Assert.Null(project.GlobalProperties.CompanyInformations.City);
            Assert.True(project.IsPasswordLocked);

            view.PasswordEntered = true;
            // With the prompt answered, the same apply writes the city and unlocks the project.
            controller.Apply();
            Assert.Equal("Lyon", project.GlobalProperties.CompanyInformations.City);
            Assert.False(project.IsPasswordLocked);
        }

        [Fact]
        public void ProjectPasswordIsSetWithItsConfirmationAndRemovedWithItself()
        {
            var view = new View();
            var controller = NewController(view);
            var protection = SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ProjectProtection;
            var page = controller.ProjectProtectionViewModel;
            controller.CurrentPropertiesViewModel = page;

            page.Password = "secret";
            // The confirmation differs only by the case of its last letter, and that alone is
            // enough to refuse it.
            page.ConfirmPassword = "secreT";
            controller.Apply();
            Assert.Equal(new[] { "confirmation" }, view.Alerts);
            Assert.False(protection.IsProtected);

            page.ConfirmPassword = "secret";
            controller.Apply();
            Assert.True(protection.IsProtected);
            // Setting the password clears the page's password field.
            Assert.Null(page.Password);

            page.PasswordToDelete = "wrong";
            controller.Apply();
            // A wrong deletion password raises the second alert, "expression", and keeps the
            // protection on.
            Assert.Equal("expression", view.Alerts[1]);
            Assert.True(protection.IsProtected);

            // The password was set without case checking, so it is stored in upper case and
            // "SECRET" matches it.
            page.PasswordToDelete = "SECRET";
            controller.Apply();
            Assert.False(protection.IsProtected);
        }

        [Fact]
        public void AnEmptyPasswordIsRefused()
        {
            var view = new View();
            var controller = NewController(view);
            controller.CurrentPropertiesViewModel = controller.ProjectProtectionViewModel;
            controller.ProjectProtectionViewModel.ConfirmPassword = "x";

            // The password is left null while a confirmation is given.
            controller.Apply();

            // Only the expression alert fires; no confirmation alert is raised for the mismatch.
            Assert.Equal(new[] { "expression" }, view.Alerts);
            Assert.False(SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ProjectProtection.IsProtected);
        }

        [Fact]
        public void ApplicationProtectionNeedsAPassword()
        {
            var view = new View();
            var controller = NewController(view);
            var protection = SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ApplicationProtection;
            controller.CurrentPropertiesViewModel = controller.ApplicationProtectionViewModel;
            controller.ApplicationProtectionViewModel.Values.IsEnabled = true;

            // Enabling application protection without a password is refused with the "not
            // protected" alert.
            controller.Apply();
            Assert.Equal(new[] { "not protected" }, view.Alerts);
            Assert.False(protection.IsEnabled);

            // Once a password is given, the same apply enables protection and stores the password
            // as typed.
            controller.ApplicationProtectionViewModel.Values.Password = "pwd";
            controller.Apply();
            Assert.True(protection.IsEnabled);
            Assert.Equal("pwd", protection.Password);
        }
    }

    public class ProjectProtectionTests
    {
        [Fact]
        public void PasswordIgnoresCaseUnlessItChecksIt()
        {
            var protection = new ProjectProtection();
            // With no password set, even the empty string is not accepted.
            Assert.False(protection.IsPassword(string.Empty));

            // Without case checking the password is stored in upper case and compared ignoring
            // case, but the length must still match: "secrets" fails.
            protection.SetPassword("Secret", false);
            Assert.Equal("SECRET", protection.Password);
            Assert.True(protection.IsPassword("secret"));
            Assert.False(protection.IsPassword("secrets"));

            // With case checking the stored password keeps its case and must match exactly.
            protection.SetPassword("Secret", true);
            Assert.True(protection.IsPassword("Secret"));
            Assert.False(protection.IsPassword("secret"));
        }
    }
}
