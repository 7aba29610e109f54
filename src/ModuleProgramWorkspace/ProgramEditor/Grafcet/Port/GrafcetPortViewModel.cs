/*
 * Holds the view-model state of one connection point on a Grafcet node: a fixed Guid, the owning
 * node, an optional parent node, a grid column, a horizontal offset, a loop flag and a GoXam Spot.
 * Column, HorizontalOffset and Spot raise property-change notifications only when the value really
 * changes. ParentElement and IsUsedForLoop are plain fields that raise nothing. The three
 * constructors chain: the column-and-parent overload calls the node-only one, which mints a new
 * Guid and passes it to the base constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using Northwoods.GoXam;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public class GrafcetPortViewModel : DirtyViewModelBase
    {
        private readonly GrafcetNodeViewModel _nodeElement;
        private GrafcetNodeViewModel _parentElement;
        /// <summary>
        /// Set once at construction; pass an existing Guid to keep a known identity, otherwise a
        /// new one is generated.
        /// </summary>
        private readonly Guid _id;
        private int _column;
        private int _horizontalOffset;
        private bool _isUsedForLoop;
        private Spot _spot;

        public GrafcetNodeViewModel NodeElement
        {
            get
            {
                return _nodeElement;
            }
        }

        public Guid Id
        {
            get
            {
                return _id;
            }
        }

        public int Column
        {
            get
            {
                return _column;
            }
            set
            {
                // The equality guard keeps redundant assignments from firing change notifications.
                if (_column != value)
                {
                    _column = value;
                    OnPropertyChanged("Column");
                }
            }
        }

        public int HorizontalOffset
        {
            get
            {
                return _horizontalOffset;
            }
            set
            {
                if (value != _horizontalOffset)
                {
                    _horizontalOffset = value;
                    OnPropertyChanged("HorizontalOffset");
                }
            }
        }

        public GrafcetNodeViewModel ParentElement
        {
            get
            {
                return _parentElement;
            }
            set
            {
                // No change notification is raised, so a bound view will not refresh when the
                // parent is reassigned.
                _parentElement = value;
            }
        }

        public bool IsUsedForLoop
        {
            get
            {
                return _isUsedForLoop;
            }
            set
            {
                // Like ParentElement, changing this flag notifies no listener.
                _isUsedForLoop = value;
            }
        }

        public Spot Spot
        {
            get
            {
                return this._spot;
            }
            set
            {
                if (this._spot != value)
                {
                    this._spot = value;
                    OnPropertyChanged("Spot");
                }
            }
        }

        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement, Guid id)
        {
            this._nodeElement = nodeElement;
            this._id = id;
            this._isUsedForLoop = false;
            // A new port starts with the loop flag cleared and no spot chosen.
            this._spot = Spot.None;
        }

        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement)
            : this(nodeElement, Guid.NewGuid())
        {
        }

        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement, int column, GrafcetNodeViewModel parentElement)
            : this(nodeElement)
        {
            // Fields are written directly, bypassing the setters, so construction raises no Column
            // notification.
            this._column = column;
            this._parentElement = parentElement;
        }
    }
}
