/*
 * Tracks which part of one rung lies inside the scrolled viewport of the VirtualizingGrid that
 * hosts it. On the rung's Loaded event it finds the enclosing grid and the rung's RungController.
 * It then listens to grid visual changes, the entity's IsLadderSelected changes and instruction
 * line changes, and each of these runs ManageViewport. ManageViewport places the rung by adding up
 * the heights of the rungs before it. In the ladder view it computes the first and last visible
 * ladder cells; in the IL view it computes the visible Start and End range, raising
 * ViewportChangedFinal when that range changes. Unloaded detaches every handler so the next load
 * binds afresh.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization
{
    public class LadderIlViewportMonitor : ILadderIlViewportMonitor
    {
        #region private member

        /// <summary>
        /// The rung control being tracked; its Loaded and Unloaded events drive all subscriptions.
        /// </summary>
        private readonly RungControl _rung;
        /// <summary>
        /// Taken from the rung's DataContext on load and cleared on unload. Its entity id
        /// identifies this rung among the grid's items.
        /// </summary>
        private RungController         _rungController;
        /// <summary>
        /// Found as the rung's visual ancestor on load and cleared on unload; while it is null,
        /// ManageViewport does nothing.
        /// </summary>
        private VirtualizingGrid             _virtualizingGrid;
        private readonly IProgramWorkspaceController _programController;

        #endregion

        #region event

        /// <summary>
        /// Called when ViewportChanged has stopped.
        /// </summary>
        public event EventHandler ViewportChangedFinal;

        public event EventHandler ViewportChangedIntermediate;

        #endregion

        #region Public constructors

        public LadderIlViewportMonitor(RungControl rung)
        {
            _rung = rung;

            _programController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

            _rung.Loaded   += RungOnLoaded;
            _rung.Unloaded += RungOnUnloaded;
        }
        #endregion

        #region public properties and methods

        /// <summary>
        /// In the IL view, Start and End hold the visible pixel range inside the rung below its
        /// header; in the ladder view both are kept at zero.
        /// </summary>
        private double _start;
        public double Start
        {
            get { return _start; }
        }

        private double _end;
        public double End
        {
            get { return _end; }
        }

        /// <summary>
        /// The visible ladder cell bounds are computed only while the ladder view is selected.
        /// </summary>
        private int _firstLadderCellDisplayed;
        public int FirstLadderCellDisplayed
        {
            get { return _firstLadderCellDisplayed; }
        }

        private int _lastLadderCellDisplayed;
        public int LastLadderCellDisplayed
        {
            get { return _lastLadderCellDisplayed; }
        }

        public void TerminateMonitoring()
        {}

        public void SetStartOffset(double startOffset)
        {}

        public void ChangeLadderCell(bool up, bool particularCell = false)
        {
            // Moves by half a cell, or by a whole cell when particularCell is set, and the offset
            // is negative when moving up. For example, a cell height of 40 gives steps of 20 or
            // 40.
            var offset = up ? LadderSettings.CellHeight / -2d: LadderSettings.CellHeight / 2d;

            if (particularCell)
            {
                offset += up ? LadderSettings.CellHeight / -2d: LadderSettings.CellHeight / 2d;
            }

            // The move is applied through the grid's own viewport monitor, relative to its current
            // Start.
            _virtualizingGrid.ViewportMonitor.SetStartOffset(_virtualizingGrid.ViewportMonitor.Start + offset);
        }

        #endregion

        #region private methods

        #region event management

        private void ReportVisualChangedFinal()
        {
            if (ViewportChangedFinal != null)
            {
                 ViewportChangedFinal(this, new EventArgs());
            }
        }
        #endregion

        #region private methods

        #region processus
        private void ManageViewport()
        {
            // Nothing is computed unless the selected program unit controller is an
            // IlLadderController and the grid is known.
            var ilLadder = _programController.SelectedPouController as IlLadderController;

            if (_virtualizingGrid != null && ilLadder != null)
            {
                // Rungs whose grid has no monitor are all shown whole: the viewport covers them all.
                var viewport = _virtualizingGrid.ViewportMonitor;
                var viewportStart = viewport == null ? 0d : viewport.Start;
                var viewportEnd = viewport == null ? double.MaxValue : viewport.End;
                // With a monitor, only the parts the grid reports as visible are checked.
                var visibleItems = viewport == null ? ilLadder.Rungs.Select(r => new VisibleGridItem(r, 0d, r.RungHeight)).ToList() : _virtualizingGrid.GetVisibleItemParts();

                foreach (var visibleItem in visibleItems)
                {
                    var item = (RungController) visibleItem.DataItem;

                    // Only this monitor's own rung, matched by entity id, is processed; other
                    // visible rungs are ignored.
                    if (_rungController != null && item.Entity.Id.Equals(_rungController.Entity.Id))
                    {
                        // weither we're the first rung or not, we manage the viewport the same way

                        if (ilLadder.Rungs != null && _rungController != null)
                        {
                            var offset           = ManageOffset();
                            // Both points are in the grid's coordinates: offset is the rung's top,
                            // the start point skips the header, and the end point is the rung's
                            // bottom. For example, an offset of 300 and a height of 200 give an
                            // end point of 500.
                            var startRungPoint   = RungSettings.RungHeaderSize + offset;
                            var endRungPoint     = offset + _rungController.RungHeight;

                            if (_rungController.IsLadderSelected)
                            {
                                // Start and End are reset, and the event raised, only when they
                                // still held an IL range, so repeated calls stay silent.
                                if (Start != 0d || End != 0d)
                                {
                                    _start = 0d;
                                    _end = 0d;

                                    ReportVisualChangedFinal();
                                }

                                // Counts the cells scrolled off above the viewport. For example, a
                                // start point of 100, a viewport start of 250 and a cell height of
                                // 50 give (250-100)/50 = 3.
                                _firstLadderCellDisplayed = startRungPoint < viewportStart
                                                                ? (int)
                                                                  ((viewportStart -
                                                                    startRungPoint) / LadderSettings.CellHeight)
                                                                : 0;

                                _lastLadderCellDisplayed = endRungPoint > viewportEnd
                                                                ? (int)((endRungPoint - viewportEnd) / LadderSettings.CellHeight)
                                                                : _rung.LadderRowsCount;
                            }
                            else
                            {
                                var oldStart = _start;
                                var oldEnd   = _end;

                                // Start is how far the viewport top lies past the rung header, or
                                // 0 when the header is still visible. For example, a start point
                                // of 100 and a viewport start of 250 give 150.
                                var start = startRungPoint < viewportStart
                                                ? viewportStart - startRungPoint
                                                : 0;

                                // End trims the part below the viewport. For example, a height of
                                // 200, an end point of 500 and a viewport end of 450 give 200-50 =
                                // 150. A rung whose bottom is in view ends at its height less the
                                // header.
                                var end = endRungPoint > viewportEnd
                                              ? _rungController.RungHeight - (endRungPoint - viewportEnd)
                                              : _rungController.RungHeight - RungSettings.RungHeaderSize;

                                // Listeners hear ViewportChangedFinal only when the range moved;
                                // the stored values are clamped at zero.
                                if (start != oldStart || end != oldEnd)
                                {
                                    _start = start < 0 ? 0d : start;
                                    _end   = end   < 0 ? 0d : end;

                                    ReportVisualChangedFinal();
                                }
                            }
                        }
                    }
                }
            }
        }

        private double ManageOffset()
        {
            // Sums the heights of the rungs listed before this one; for example, rungs of 120 and
            // 80 ahead of it give 200. If the id is never found, the sum covers every rung.
            var offset    = 0d;
            var ilLadder = _programController.SelectedPouController as IlLadderController;

            if (ilLadder != null)
            {
            
                for (int i = 0; i < ilLadder.Rungs.Count; i++)
                {
                    if (ilLadder.Rungs[i].Entity.Id.Equals(_rungController.Entity.Id))
                    {
                        break;
                    }

                    offset += ilLadder.Rungs[i].RungHeight;
                }
            }
            

            return offset;
        }

        #endregion
        #endregion

        #region event management


        private void RungOnLoaded(object sender, RoutedEventArgs e)
        {
            // we look for the virtualizing grid that encloses the rung
            if (_virtualizingGrid == null)
            {
                // The search runs only while no grid is known. Unloaded clears the field, so the
                // next Loaded searches again and finds the current ancestor.
                _virtualizingGrid = TreeHelper.FindVisualAncestor<VirtualizingGrid>(_rung);
            }

            if (_virtualizingGrid != null)
            {
                // Subscribed on each load; Unloaded removes the subscription.
                _virtualizingGrid.VisualChanged += VirtualizingGridOnVisualChanged;
            }

            // The controller is read once per load cycle. A DataContext that is not a
            // RungController leaves the field null, and ManageViewport then skips this rung.
            if (_rungController == null)
            {
                var controller = _rung.DataContext as RungController;

                if (controller != null)
                {
                    _rungController = controller;

                    // Be notified of the change of ladder selection, and of the lines that make the rung grow
                    _rungController.Entity.PropertyChanged += OnRungControllerOnPropertyChanged;
                    _rungController.InstructionLines.CollectionChanged += OnInstructionLinesChanged;
                }
            }

            // Computed on load so the range is right before any scrolling happens.
            ManageViewport();
        }

        private void RungOnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_virtualizingGrid != null)
            {
                _virtualizingGrid.VisualChanged -= VirtualizingGridOnVisualChanged;
            }

            if (_rungController != null)
            {
                _rungController.Entity.PropertyChanged -= OnRungControllerOnPropertyChanged;
                _rungController.InstructionLines.CollectionChanged -= OnInstructionLinesChanged;
            }

            // Clearing both fields makes the next Loaded find the grid and controller again and
            // resubscribe.
            _virtualizingGrid = null;
            _rungController   = null;
        }

        /// This method is called when _virtualizingGrid visually changed
        /// 
        /// This is useful while manipulating the scrollbar.
        /// 
        private void VirtualizingGridOnVisualChanged(object sender, EventArgs e)
        {
            ManageViewport();
        }

        /// A line added or removed changes the rung's height, so the lines shown are worked out again.
        private void OnInstructionLinesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ManageViewport();
        }

        /// This method is called when the ladder perspective is selected or not in the current rung
        /// 
        private void OnRungControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsLadderSelected matters here, since it switches between the cell range and the
            // pixel range.
            if (e.PropertyName.Equals("IsLadderSelected"))
            {
                ManageViewport();
            }
        }

        #endregion

        #endregion
    }
}
