using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A page of the display application.
    /// </summary>
    public class DisplayPage : EntityBase
    {
        private string _pageName;

        /// <summary>
        /// Gets or sets the name of the page, the name that navigation actions point to.
        /// </summary>
        public string PageName
        {
            get { return this._pageName; }
            set { this.SetValue(ref this._pageName, value, "PageName"); }
        }

        /// <summary>
        /// Gets the name shown to the user for the page.
        /// </summary>
        public virtual string LocalizedPageName
        {
            get { return this.PageName; }
        }
    }
}
