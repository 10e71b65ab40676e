// Stand-in for a DockPanelSuite theme package (ThemeVS2005 and its kin are not served here).
// DockPanelSuite 3.x shows nothing until DockPanel.Theme is set: this plain theme draws pane
// captions and document tabs, so views can be docked and switched. End-user dragging is not
// supported (no dock indicators): set DockPanel.AllowEndUserDocking to false.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            ColorPalette = new DockPanelColorPalette(new PlainPalette());
            Skin = new DockPanelSkin();
            PaintingService = new PlainPainting();
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
        }

        class PlainPalette : IPaletteFactory
        {
            /// <summary>
            /// Nothing is set on the palette here, whereas the packaged themes fill it with their
            /// colour scheme. The caption and strip below paint with system colours instead.
            /// </summary>
            public void Initialize(DockPanelColorPalette palette)
            {
            }
        }

        class PlainPainting : IPaintingService
        {
            public Pen GetPen(Color color, int thickness) { return new Pen(color, thickness); }
            public SolidBrush GetBrush(Color color) { return new SolidBrush(color); }
            public void CleanUp() { }
        }

        class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IAutoHideStripFactory,
            DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IDockOutlineFactory,
            DockPanelExtender.IDockIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Strip(pane); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public DockWindow CreateDockWindow(DockPanel panel, DockState state) { return new Window(panel, state); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new PaneSplitter(pane); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new Splitter(); }
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new AutoHideWindow(panel); }
            // Drag and drop docking is off, so its indicators and outline are never asked for.
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return null; }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return null; }
            public DockOutlineBase CreateDockOutline() { return null; }
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) { return null; }
        }

        class Window : DockWindow
        {
            public Window(DockPanel panel, DockState state) : base(panel, state) { }
        }

        class PaneSplitter : DockPane.SplitterControlBase
        {
            public PaneSplitter(DockPane pane) : base(pane) { }
        }

        class Splitter : SplitterBase
        {
            protected override int SplitterSize { get { return 4; } }
        }

        class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel panel) : base(panel) { }
        }

        class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { }
            // Nothing is auto-hidden, and the strip spans the whole panel: keep it from covering it.
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                base.SetBoundsCore(0, 0, 0, 0, specified);
            }
            protected override int MeasureHeight() { return 0; }
            protected override IDockContent HitTest(Point point) { return null; }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
        }

        /// <summary>
        /// A grey bar with the pane's caption text.
        /// </summary>
        class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }
            protected override int MeasureHeight() { return Font.Height + 6; }
            /// <summary>
            /// Only the fill and the caption text are painted. There are no close or auto-hide
            /// buttons, which the packaged themes draw on pane captions.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Point(4, 3), SystemColors.ControlText);
            }
        }

        /// <summary>
        /// Tabs side by side, as wide as their text; a click selects the tab's content.
        /// </summary>
        class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            }

            bool hidden { get { return Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1; } }

            protected override int MeasureHeight() { return hidden ? 0 : Font.Height + 8; }

            /// <summary>
            /// Empty here: tabs running past the strip's right edge are cut off, while the packaged
            /// strips scroll or list them so the active tab shows.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point)) return i;
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                foreach (Tab t in Tabs)
                {
                    int width = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", Font).Width + 16;
                    if (t == tab) return new Rectangle(x, 0, width, Height);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
                foreach (Tab tab in Tabs)
                {
                    Rectangle bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }
    }
}
