// Stands in for GoXam's Diagram: shows the node and link data of its model as parts on a canvas
// (nodes at their data's location, links along their routes; laid out when arranged), keeps the selection, and runs its
// tools from the mouse (a drag moves the selected nodes, a Shift drag from a node links it to the
// node where the mouse is released (not to a node the tool itself previews), a drag with Alt from the selected link relinks its end, a double
// click on the background creates a node) and its command handler from the keys (Delete, Ctrl+C,
// Ctrl+X, Ctrl+V, F2).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.PartManager;
using Northwoods.GoXam.Tool;

namespace Northwoods.GoXam
{
    /// <summary>
    /// Raises LayoutCompleted after every arrange while a model is set, and never runs its
    /// LayoutManager. InitialLayoutCompleted is posted through the dispatcher once in the diagram's
    /// life, for the first model only. While a tool runs, link targets are limited to the nodes
    /// present when it started, each counted as at least one unit square. Links are inserted
    /// beneath nodes. Of the keys, only Delete, Ctrl+C, Ctrl+X, Ctrl+V and F2 reach the command
    /// handler; GoXam also maps undo, redo and select-all, which do nothing here.
    /// </summary>
    public class Diagram : ContentControl
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(IDiagramModel), typeof(Diagram), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty NodeTemplateProperty =
            DependencyProperty.Register("NodeTemplate", typeof(DataTemplate), typeof(Diagram));

        public static readonly DependencyProperty CommandHandlerProperty =
            DependencyProperty.Register("CommandHandler", typeof(CommandHandler), typeof(Diagram), new PropertyMetadata(null, OnCommandHandlerChanged));

        private readonly Canvas _canvas = new Canvas();
        private readonly List<Node> _nodes = new List<Node>();
        private readonly List<Link> _links = new List<Link>();
        private DraggingTool _draggingTool;
        private LinkingTool _linkingTool;
        private RelinkingTool _relinkingTool;
        private ClickCreatingTool _clickCreatingTool;
        private readonly CommandHandler _defaultCommandHandler;
        private DiagramTool _currentTool;
        private HashSet<Node> _toolTargets = new HashSet<Node>();
        private bool _initialLayoutDone;

        public Diagram()
        {
            this.Focusable = true;
            this.Background = Brushes.White;
            this.Content = this._canvas;
            this.ClipToBounds = true;
            this.SelectedParts = new ObservableCollection<Part>();
            this.Panel = new DiagramPanel(this, this._canvas);
            this.PartManager = new DiagramPartManager(this);
            this.DraggingTool = new DraggingTool();
            this.LinkingTool = new LinkingTool();
            this.RelinkingTool = new RelinkingTool();
            this.ClickCreatingTool = new ClickCreatingTool();
            this._defaultCommandHandler = new CommandHandler { Diagram = this };
            this.LayoutManager = new LayoutManager();
            this.GridPattern = new GridPattern();
        }

        public event EventHandler<DiagramEventArgs> InitialLayoutCompleted;

        /// <summary>
        /// Occurs when the parts of the model have been laid out (after each arrangement of the diagram).
        /// </summary>
        public event EventHandler<DiagramEventArgs> LayoutCompleted;

        /// <summary>
        /// Gets or sets a value indicating whether the grid is shown (the stand-in draws none).
        /// </summary>
        public bool GridVisible { get; set; }

        /// <summary>
        /// Gets the grid of the diagram.
        /// </summary>
        public GridPattern GridPattern { get; private set; }

        public IDiagramModel Model
        {
            get { return (IDiagramModel)this.GetValue(ModelProperty); }
            set { this.SetValue(ModelProperty, value); }
        }

        public DataTemplate NodeTemplate
        {
            get { return (DataTemplate)this.GetValue(NodeTemplateProperty); }
            set { this.SetValue(NodeTemplateProperty, value); }
        }

        public IEnumerable<Node> Nodes
        {
            get { return this._nodes; }
        }

        public IEnumerable<Link> Links
        {
            get { return this._links; }
        }

        public ObservableCollection<Part> SelectedParts { get; private set; }

        public Node SelectedNode
        {
            get { return this.SelectedParts.OfType<Node>().FirstOrDefault(); }
        }

        public Link SelectedLink
        {
            get { return this.SelectedParts.OfType<Link>().FirstOrDefault(); }
        }

        public DiagramPanel Panel { get; private set; }

        public DiagramPartManager PartManager { get; private set; }

        public LayoutManager LayoutManager { get; set; }

        /// <summary>
        /// Gets the last mouse point in model coordinates.
        /// </summary>
        public Point LastMousePointInModel { get; set; }

        public DraggingTool DraggingTool
        {
            get { return this._draggingTool; }
            set { this._draggingTool = value; value.Diagram = this; }
        }

        public LinkingTool LinkingTool
        {
            get { return this._linkingTool; }
            set { this._linkingTool = value; value.Diagram = this; }
        }

        public RelinkingTool RelinkingTool
        {
            get { return this._relinkingTool; }
            set { this._relinkingTool = value; value.Diagram = this; }
        }

        public ClickCreatingTool ClickCreatingTool
        {
            get { return this._clickCreatingTool; }
            set { this._clickCreatingTool = value; value.Diagram = this; }
        }

        /// <summary>
        /// Gets or sets the command handler; a plain one while none is set (or bound).
        /// </summary>
        public CommandHandler CommandHandler
        {
            get { return (CommandHandler)this.GetValue(CommandHandlerProperty) ?? this._defaultCommandHandler; }
            set { this.SetValue(CommandHandlerProperty, value); }
        }

        public void Select(Part part)
        {
            this.SelectedParts.Clear();
            if (part != null)
            {
                this.SelectedParts.Add(part);
            }
        }

        /// <summary>
        /// Gets the part of a type that holds an element (the element itself, or an ancestor).
        /// </summary>
        public static T FindPartAt<T>(DependencyObject element) where T : Part
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }

            return (T)element;
        }

        /// <summary>
        /// Paints the background under the parts, so that a click on the background reaches the diagram.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            drawingContext.DrawRectangle(this.Background, null, new Rect(this.RenderSize));
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            var size = base.ArrangeOverride(arrangeBounds);
            var handler = this.LayoutCompleted;
            if (handler != null && this.Model != null)
            {
                handler(this, new DiagramEventArgs());
            }

            return size;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.Focus();
            this.LastMousePointInModel = e.GetPosition(this._canvas);
            var part = FindPartAt<Part>(e.OriginalSource as DependencyObject);
            if (part == null)
            {
                this.SelectedParts.Clear();
                if (e.ClickCount == 2 && this.ClickCreatingTool.CanStart())
                {
                    this.Start(this.ClickCreatingTool);
                    this.ClickCreatingTool.DoMouseUp();
                    this._currentTool = null;
                    e.Handled = true;
                }

                return;
            }

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (!this.SelectedParts.Remove(part))
                {
                    this.SelectedParts.Add(part);
                }
            }
            else if (!part.IsSelected)
            {
                this.Select(part);
            }

            if (part is Node && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                this.LinkingTool.StartPort = part;
                this.LinkingTool.TargetPort = null;
                this.Start(this.LinkingTool);
            }
            else if (part is Link && Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                this.RelinkingTool.TargetPort = null;
                this.Start(this.RelinkingTool);
            }
            else if (part is Node && this.DraggingTool.CanStart())
            {
                this.Start(this.DraggingTool);
            }

            if (this._currentTool != null)
            {
                this.CaptureMouse();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.LastMousePointInModel = e.GetPosition(this._canvas);
            base.OnMouseMove(e);
            if (this._currentTool == null)
            {
                return;
            }

            var over = this.NodeAt(this.LastMousePointInModel);
            if (this._currentTool == this.LinkingTool)
            {
                this.LinkingTool.TargetPort = over;
            }
            else if (this._currentTool == this.RelinkingTool)
            {
                this.RelinkingTool.TargetPort = over;
            }

            this._currentTool.DoMouseMove();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this._currentTool != null)
            {
                var tool = this._currentTool;
                this._currentTool = null;
                this.ReleaseMouseCapture();
                tool.DoMouseUp();
                tool.DoDeactivate();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var control = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            var handler = this.CommandHandler;
            if (e.Key == Key.Delete && handler.CanDelete())
            {
                handler.Delete();
            }
            else if (control && e.Key == Key.C && handler.CanCopy())
            {
                handler.Copy();
            }
            else if (control && e.Key == Key.X && handler.CanCut())
            {
                handler.Cut();
            }
            else if (control && e.Key == Key.V && handler.CanPaste())
            {
                handler.Paste();
            }
            else if (e.Key == Key.F2 && handler.CanEdit())
            {
                handler.Edit();
            }
            else
            {
                return;
            }

            e.Handled = true;
        }

        private static void OnCommandHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var handler = e.NewValue as CommandHandler;
            if (handler != null)
            {
                handler.Diagram = (Diagram)d;
            }
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Diagram)d).Rebuild(e.OldValue as IDiagramModel);
        }

        private void Start(DiagramTool tool)
        {
            tool.StartPoint = this.LastMousePointInModel;
            this._toolTargets = new HashSet<Node>(this._nodes);
            this._currentTool = tool;
            tool.DoActivate();
            tool.DoStart();
        }

        /// <summary>
        /// Gets the topmost node at a point among those there when the tool started: the nodes a tool
        /// adds as its preview (and takes away again) are not its targets.
        /// </summary>
        private Node NodeAt(Point point)
        {
            return this._nodes.LastOrDefault(n => this._toolTargets.Contains(n) && new Rect(n.Location, new Size(Math.Max(n.ActualWidth, 1), Math.Max(n.ActualHeight, 1))).Contains(point));
        }

        private void Rebuild(IDiagramModel oldModel)
        {
            if (oldModel != null)
            {
                this.Listen(oldModel.NodesSource, false);
                this.Listen(oldModel.LinksSource, false);
            }

            var model = this.Model;
            if (model != null)
            {
                this.Listen(model.NodesSource, true);
                this.Listen(model.LinksSource, true);
            }

            this.RebuildParts();
            if (model != null)
            {
                this.RaiseInitialLayoutCompleted();
            }
        }

        /// <summary>
        /// Makes the parts of the model again; a source emptied keeps the diagram first to hear it, so that the
        /// parts of new data are there for those who listen to the sources after the diagram.
        /// </summary>
        private void RebuildParts()
        {
            this.SelectedParts.Clear();
            this._canvas.Children.Clear();
            this._nodes.Clear();
            this._links.Clear();
            if (this.Model != null)
            {
                this.AddParts(this.Model.NodesSource, true);
                this.AddParts(this.Model.LinksSource, false);
            }
        }

        private void RaiseInitialLayoutCompleted()
        {
            if (!this._initialLayoutDone)
            {
                this._initialLayoutDone = true;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var handler = this.InitialLayoutCompleted;
                    if (handler != null)
                    {
                        handler(this, new DiagramEventArgs());
                    }
                }));
            }
        }

        private void Listen(IEnumerable source, bool listen)
        {
            var notifying = source as INotifyCollectionChanged;
            if (notifying != null)
            {
                if (listen)
                {
                    notifying.CollectionChanged += this.OnSourceChanged;
                }
                else
                {
                    notifying.CollectionChanged -= this.OnSourceChanged;
                }
            }
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var isNodes = sender == this.Model.NodesSource;
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RebuildParts();
                return;
            }

            if (e.OldItems != null)
            {
                foreach (var data in e.OldItems)
                {
                    this.RemovePart(data, isNodes);
                }
            }

            this.AddParts(e.NewItems, isNodes);
        }

        private void AddParts(IEnumerable items, bool isNodes)
        {
            if (items == null)
            {
                return;
            }

            foreach (var data in items)
            {
                if (isNodes)
                {
                    var node = new Node(this, data);
                    var notifying = data as System.ComponentModel.INotifyPropertyChanged;
                    if (notifying != null)
                    {
                        notifying.PropertyChanged += (s, e) => { if (e.PropertyName == "Location") { node.UpdatePosition(); this.RouteLinksOf(node); } };
                    }

                    node.SizeChanged += (s, e) => this.RouteLinksOf(node);
                    this._nodes.Add(node);
                    this._canvas.Children.Add(node);
                }
                else
                {
                    var link = new Link(this, data);
                    this._links.Add(link);
                    this._canvas.Children.Insert(0, link);
                    link.Route.InvalidateRoute();
                }
            }
        }

        private void RemovePart(object data, bool isNodes)
        {
            Part part = isNodes ? (Part)this._nodes.FirstOrDefault(n => n.Data == data) : this._links.FirstOrDefault(l => l.Data == data);
            if (part == null)
            {
                return;
            }

            this.SelectedParts.Remove(part);
            this._canvas.Children.Remove(part);
            if (isNodes)
            {
                this._nodes.Remove((Node)part);
            }
            else
            {
                this._links.Remove((Link)part);
            }

            part.Data = null;
        }

        private void RouteLinksOf(Node node)
        {
            foreach (var link in node.LinksConnected)
            {
                link.Route.InvalidateRoute();
            }
        }
    }
}
