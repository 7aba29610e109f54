using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// Controller of the project properties: one page per kind of property of the current
    /// project, applied or cancelled page by page.
    /// </summary>
    public class ModulePropertiesController : BaseController<IModulePropertiesView>
    {
        private PropertiesPageViewModel _currentPropertiesViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePropertiesController"/> class on the current project,
        /// whose pages follow the project made current later.
        /// </summary>
        public ModulePropertiesController()
        {
            this.LoadPages();
            SoMachineBasicContext.Instance.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.OnCurrentProjectChanged(sender, EventArgs.Empty);
                }
            };
        }

        /// <summary>
        /// Called when another project becomes the current one: the pages, the one shown included, show its properties.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            var shown = Array.IndexOf(this.Pages, this._currentPropertiesViewModel);
            this.LoadPages();
            if (shown >= 0)
            {
                this.CurrentPropertiesViewModel = this.Pages[shown];
            }
            this.RaisePropertyChanged(string.Empty);
        }

        private PropertiesPageViewModel[] Pages
        {
            get
            {
                return new PropertiesPageViewModel[]
                {
                    this.UserInformationsViewModel, this.CompanyInformationsViewModel, this.ProjectInformationsViewModel,
                    this.ProjectProtectionViewModel, this.ApplicationProtectionViewModel
                };
            }
        }

        private void LoadPages()
        {
            var properties = SoMachineBasicContext.Instance.CurrentProject.GlobalProperties;
            this.UserInformationsViewModel = new InformationsViewModel<UserInformations>(properties.UserInformations);
            this.CompanyInformationsViewModel = new InformationsViewModel<CompanyInformations>(properties.CompanyInformations);
            this.ProjectInformationsViewModel = new InformationsViewModel<ProjectInformations>(properties.ProjectInformations);
            this.ProjectProtectionViewModel = new ProjectProtectionViewModel(properties.ProjectProtection);
            this.ApplicationProtectionViewModel = new ApplicationProtectionViewModel(properties.ApplicationProtection);
        }

        public InformationsViewModel<UserInformations> UserInformationsViewModel { get; private set; }

        public InformationsViewModel<CompanyInformations> CompanyInformationsViewModel { get; private set; }

        public InformationsViewModel<ProjectInformations> ProjectInformationsViewModel { get; private set; }

        public ProjectProtectionViewModel ProjectProtectionViewModel { get; private set; }

        public ApplicationProtectionViewModel ApplicationProtectionViewModel { get; private set; }

        /// <summary>
        /// Gets or sets the page shown.
        /// </summary>
        public PropertiesPageViewModel CurrentPropertiesViewModel
        {
            get { return this._currentPropertiesViewModel; }
            set
            {
                this._currentPropertiesViewModel = value;
                this.RaisePropertyChanged("CurrentPropertiesViewModel");
            }
        }

        /// <summary>
        /// Stores the changes of the page shown; a locked project asks its password first.
        /// </summary>
        protected void ApplyCommandExecute()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            if (project.IsPasswordLocked)
            {
                if (this.AttachedView == null || !this.AttachedView.AskPassword())
                {
                    return;
                }
                project.IsPasswordLocked = false;
            }
            this._currentPropertiesViewModel.Apply(this.AttachedView);
        }

        /// <summary>
        /// Tells whether the page shown has changes to apply.
        /// </summary>
        protected bool ApplyCommandCanExecute()
        {
            return this._currentPropertiesViewModel != null && this._currentPropertiesViewModel.IsModified;
        }

        /// <summary>
        /// Puts back the values of the page shown.
        /// </summary>
        protected void CancelCommandExecute()
        {
            this._currentPropertiesViewModel.Cancel();
        }

        /// <summary>
        /// Tells whether the page shown has changes to cancel.
        /// </summary>
        protected bool CancelCommandCanExecute()
        {
            return this.ApplyCommandCanExecute();
        }
    }
}
