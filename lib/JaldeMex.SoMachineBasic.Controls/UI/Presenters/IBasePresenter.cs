namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters
{
    /// <summary>
    /// Marks the presenters of the views.
    /// </summary>
    public interface IBasePresenter
    {
    }
}
