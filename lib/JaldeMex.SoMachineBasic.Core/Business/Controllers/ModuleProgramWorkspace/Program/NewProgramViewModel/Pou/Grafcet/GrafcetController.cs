using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// Controller of a Grafcet POU: a controller per step and per transition, in the elements' order.
    /// </summary>
    public class GrafcetController : PouController
    {
        public GrafcetController(GrafcetPou pou)
            : base(pou)
        {
            this.GrafcetElementControllers = new ObservableCollection<PouController>(pou.Elements.Select(this.NewElementController));
            pou.Elements.CollectionChanged += this.OnElementsChanged;
            this.PouStatus = MessageLevel.Ok;
        }

        /// <summary>
        /// Gets the POU.
        /// </summary>
        public new GrafcetPou Pou
        {
            get { return (GrafcetPou)base.Pou; }
        }

        /// <summary>
        /// Gets the controllers of the steps and transitions.
        /// </summary>
        public ObservableCollection<PouController> GrafcetElementControllers { get; private set; }

        public override void Release()
        {
            this.Pou.Elements.CollectionChanged -= this.OnElementsChanged;
            foreach (var element in this.GrafcetElementControllers)
            {
                element.Release();
            }
        }

        private PouController NewElementController(GrafcetStepPou element)
        {
            return element.IsTransition ? new TransitionPouController(element, this) : new StepPouController(element, this);
        }

        private void OnElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                this.GrafcetElementControllers.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            if (e.OldItems != null)
            {
                foreach (GrafcetStepPou element in e.OldItems)
                {
                    var controller = this.GrafcetElementControllers.First(c => c.Pou == element);
                    controller.Release();
                    this.GrafcetElementControllers.Remove(controller);
                }
            }

            if (e.NewItems != null)
            {
                var index = e.NewStartingIndex;
                foreach (GrafcetStepPou element in e.NewItems)
                {
                    this.GrafcetElementControllers.Insert(index++, this.NewElementController(element));
                }
            }
        }
    }
}
