namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project opened or uploaded becoming the current one.
    /// </summary>
    public partial class SoMachineBasicProject
    {
        /// <summary>
        /// Makes this project the current one: what listens to the current project's loading hears it start,
        /// follows this project and hears it loaded.
        /// </summary>
        public void MakeCurrent()
        {
            var previous = SoMachineBasicContext.Instance.CurrentProject;
            var args = new Events.ProjectLoadedEventArgs();
            if (previous.NewProjectLoading != null)
            {
                previous.NewProjectLoading(previous, args);
            }

            if (previous != this)
            {
                this.NewProjectLoading += previous.NewProjectLoading;
                this.NewProjectLoaded += previous.NewProjectLoaded;
                previous.NewProjectLoading = null;
                previous.NewProjectLoaded = null;
            }

            SoMachineBasicContext.Instance.CurrentProject = this;
            if (this.NewProjectLoaded != null)
            {
                this.NewProjectLoaded(this, args);
            }
        }
    }
}
