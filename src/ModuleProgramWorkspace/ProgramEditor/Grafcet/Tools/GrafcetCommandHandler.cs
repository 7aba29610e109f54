/*
 * Routes the Grafcet diagram's cut, copy, paste, delete and edit commands to the presenter's
 * controller. Each Can method gates its action: clipboard commands need configuration edit rights,
 * delete is refused while connected, and undo is always disabled. Selected GoXam nodes are turned
 * into model elements through their GrafcetNodeViewModel data before being passed to the
 * controller. Pasted steps are selected afterwards, and the presenter's previous-deletion state is
 * reset whenever delete is refused or carried out.
 */
using System.Linq;
using Northwoods.GoXam;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
   public class GrafcetCommandHandler : CommandHandler
    {
       
        private readonly GrafcetPresenter _grafcetPresenter;
        private bool _lockDeletion;

       public GrafcetCommandHandler(GrafcetPresenter grafcetPresenter)
        {
            _grafcetPresenter = grafcetPresenter;
            _lockDeletion = false;
        }

       /// <summary>
       /// Allowed only with edit rights, when the base handler agrees, when at least one selected
       /// node is a step, and when the controller accepts every selected node.
       /// </summary>
       public override bool CanCut()
       {
           if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
           {
               return false;
           }

           if (base.CanCut())
           {
               // A selection with no step, such as transitions only, cannot be cut, even if the
               // controller would accept those elements.
               if (Diagram.SelectedParts.OfType<Node>().Any(node => ((GrafcetNodeViewModel) node.Data).GrafcetElement is GrafcetNodeStep))
               {
                    // All, not Any: with two steps and a transition selected, a transition the
                    // controller refuses blocks the whole cut.
                    return Diagram.SelectedParts.OfType<Node>().All(node => _grafcetPresenter.GrafcetController.CanCopy(((GrafcetNodeViewModel)node.Data).GrafcetElement));
               }
           }

           return false;
       }

       public override void Cut()
        {
           if (Diagram.SelectedParts.OfType<Node>().Any())
           {
               // Only nodes are passed on; any selected links are ignored by the cut.
               _grafcetPresenter.GrafcetController.CutElements(Diagram.SelectedParts.OfType<Node>().Select(n=> ((GrafcetNodeViewModel) n.Data).GrafcetElement).ToList());
           }
        }

       /// <summary>
       /// Uses the same rule as CanCut.
       /// </summary>
       public override bool CanCopy()
       {
           if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
           {
               return false;
           }

           if (base.CanCopy())
           {
               if (Diagram.SelectedParts.OfType<Node>().Any(node => ((GrafcetNodeViewModel)node.Data).GrafcetElement is GrafcetNodeStep))
               {
                   return Diagram.SelectedParts.OfType<Node>().All(node => _grafcetPresenter.GrafcetController.CanCopy(((GrafcetNodeViewModel)node.Data).GrafcetElement));
               }
           }

           return false;
       }

        public override void Copy()
        {
            if (Diagram.SelectedParts.OfType<Node>().Any())
            {
                _grafcetPresenter.GrafcetController.CopyElements(Diagram.SelectedParts.OfType<Node>().Select(n => ((GrafcetNodeViewModel) n.Data).GrafcetElement).ToList());
            }
        }

        public override bool CanPaste()
        {
            if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
            {
                return false;
            }
            // The target cell comes from the last mouse point in model coordinates, so a paste
            // lands where the pointer last was.
            int column = GrafcetHelper.GetGrafcetColumn(Diagram.LastMousePointInModel);
            int row = GrafcetHelper.GetGrafcetRow(Diagram.LastMousePointInModel);


            return _grafcetPresenter.GrafcetController.CanPaste(row,column);
        }

        public override void Paste()
        {
            int column = GrafcetHelper.GetGrafcetColumn(Diagram.LastMousePointInModel);
            int row = GrafcetHelper.GetGrafcetRow(Diagram.LastMousePointInModel);
            // A null result means nothing was pasted, and the current selection is left alone.
            var pastedSteps=_grafcetPresenter.GrafcetController.PasteElements(row, column);

            if (pastedSteps != null)
            {
                Diagram.UnselectAll();
                // Each pasted step is added, so the whole pasted group becomes the selection.
                foreach (var pastedStep in pastedSteps)
                {
                    Diagram.SelectElement(_grafcetPresenter.GetViewModel(pastedStep));
                }
            }
        }

        /// <summary>
        /// Undo is always unavailable in this editor, and Undo below does nothing.
        /// </summary>
        public override bool CanUndo()
        {
            return false;
        }

        public override void Undo()
        {
        }

        public override bool CanDelete()
        {
            // While connected, deletion is refused and any pending deletion state is cleared.
            if (_grafcetPresenter.GrafcetController.ApplicationContext.IsConnected)
           {
               UnlockDeletion();
               return false;
           }

           if (base.CanDelete())
            {
               // A node with Grafcet data, or failing that a link with Grafcet link data, makes
               // deletion possible.
               if (Diagram.SelectedParts.OfType<Node>().Any(node => node.Data is GrafcetNodeViewModel))
               {
                   return true;
               }

               if (Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Any(link => link.Data is GrafcetLinkViewModel))
                {
                    return true;
                }
            }
            // Every refusal path resets the deletion state.
            UnlockDeletion();
            return false;

        }

       

        /// <summary>
        /// Called after each refused CanDelete and at the end of every Delete.
        /// </summary>
        private void UnlockDeletion()
        {
            _lockDeletion = false;
            _grafcetPresenter.ResetPreviousDeletion();
        }

        public override void Delete()
        {
            // Nodes take precedence: when any node is selected, selected links are not removed in
            // this call.
            if (Diagram.SelectedParts.OfType<Node>().Any())
            {
                var elementsToDelete =
                   Diagram.SelectedParts.OfType<Node>().ToList().Where(node => node.Data is GrafcetNodeViewModel).Select(
                            node => ((GrafcetNodeViewModel)node.Data).GrafcetElement)
                            .ToList();

                _grafcetPresenter.GrafcetController.RemoveElements(elementsToDelete);
            }
           else if (Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Any())
            {
                 // Only the first selected link is considered; if its data is not a
                 // GrafcetLinkViewModel, the result is null and nothing is removed.
                 GrafcetLinkViewModel linkEntity =
                    Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Select(link => link.Data as GrafcetLinkViewModel).FirstOrDefault();

                if (linkEntity != null)
                {
                    // The link is removed by naming its two end elements in the model.
                    _grafcetPresenter.GrafcetController.RemoveLink(linkEntity.FromGrafcetNodeViewModel.GrafcetElement, linkEntity.ToGrafcetNodeViewModel.GrafcetElement);
                }
            }
           // Runs whichever branch was taken, including when nothing was removed.
           UnlockDeletion();
        }

       /// <summary>
       /// Checks only the primary selected node, so editing applies to one node at a time.
       /// </summary>
       public override bool CanEdit()
       {
           return Diagram.SelectedNode != null && Diagram.SelectedNode.Data is GrafcetNodeViewModel;
       }

       /// <summary>
       /// Switches that node's view model into edition mode; it relies on CanEdit having passed,
       /// since a null SelectedNode would throw here.
       /// </summary>
       public override void Edit()
       {
           ((GrafcetNodeViewModel) Diagram.SelectedNode.Data).EditionMode = true;
       }
    }
}
