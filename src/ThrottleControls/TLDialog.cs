/*
 * Serves as the base form for these dialogs: it hosts one TLPanel, paints it through an off-screen
 * bitmap and turns stylus input into panel events. OnLoad wires up resizing, creates a Kinetic
 * instance over the panel and the client area, forwards panel invalidation to the form and
 * allocates the back buffer; Resize keeps both sized to the client area. A press reaches the panel
 * at once, moves only after the pointer passes a threshold, and a release produces a Click only
 * when no drag was detected. Closing disposes the buffer, the controls, the Kinetic instance and
 * the panel, and unhooks the handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ThrottleControls.Movement;
using ThrottleControls.Controls;

namespace ThrottleControls
{
    public class TLDialog : Form
    {
        public float Scale = 1; //192/96 scale factor for High Resolution Pocket PCs
        private MainMenu mainMenu1;
        private Kinetic kin;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Menu = this.mainMenu1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "TLDialog";
            this.AutoScroll = true;
        }


        #endregion

        #region Kinetik Scrolling
        /*internal scrolling variables*/
        private int Y = 0;
        /// <summary>
        /// True between a press and its release; moves outside that span are ignored.
        /// </summary>
        private bool mousedown = false;
        /// <summary>
        /// Becomes true once a drag passes the threshold and stays true until the next press, which
        /// suppresses the click on release.
        /// </summary>
        private bool mouseMoving = false;
        private bool mouseMovingY = false;
        private  System.ComponentModel.IContainer components = null;
        #endregion
        private TLPanel panel=new TLPanel();
        /*this panel is only for containing the items that need to scroll*/
        public TLPanel MainPanel
        {
            get
            {
                return panel;
            }
        }



        /*we will use a backbuffer for transitioning from one frame to the next*/
        private Bitmap backbuffer;

        public TLDialog() : base()
        {
            MinimizeBox = false;
            Graphics g=this.CreateGraphics();
            // DpiX is a float, so this is a float division: 96 dpi gives Scale 2 and 192 dpi gives
            // 1. Pixel lengths elsewhere in the class are divided by Scale.
            Scale = 192 / g.DpiX;
            g.Dispose();
            RS.Scale(Scale);
            Closed += new EventHandler(TLDialog_Closed);
            InitializeComponent();
            
        }

        void TLDialog_Closed(object sender, EventArgs e)
        {
            if (backbuffer != null)
            {
                backbuffer.Dispose();
            }
            foreach (TLControl c in Controls)
            {
                c.Dispose();
            }
            if (kin != null)
            {
                kin.Dispose();
            }
            panel.Dispose();
            Resize -= new EventHandler(TLDialog_Resize);
            panel.Invalidated -= new EventHandler(panel_Invalidated);
            Closed -= new EventHandler(TLDialog_Closed);
        }

        protected override void OnLoad(EventArgs e)
        {
            Resize += new EventHandler(TLDialog_Resize);
            // Created with the client rectangle as it is at load time; TLDialog_Resize replaces
            // its Container afterwards.
            kin = new Kinetic(panel,new Rectangle(0,0, ClientRectangle.Width, ClientRectangle.Height));
            panel.Invalidated += new EventHandler(panel_Invalidated);
            LoadBackBuffer();
            base.OnLoad(e);
        }

        void panel_Invalidated(object sender, EventArgs e)
        {
            Invalidate();
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseMoving = false;
            mouseMovingY = false;
            mousedown = true;
            downPoint = new Point(e.X,e.Y);
            base.OnMouseDown(e);
            // Points sent to the panel have Y subtracted, matching the offset at which Paint draws
            // the panel.
            panel.MouseDown(new Point(e.X, e.Y-Y));
        }
        
        protected override void OnMouseUp(MouseEventArgs e)
        {
            mousedown = false;
            base.OnMouseUp(e);
            // Click goes before MouseUp because TLContainer.Click only reaches children that still
            // report MouseIsDown.
            if(!mouseMoving)
            {
                panel.Click(new Point(e.X, e.Y-Y));
            }
            panel.MouseUp(new Point(e.X, e.Y-Y));
        }

        Point downPoint = new Point();

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mousedown)
            {
                if (!mouseMoving)
                {
                    // The threshold is 40/Scale pixels: 20 at 96 dpi and 40 at 192 dpi. Once
                    // either axis passes it, the gesture counts as a drag for the rest of the
                    // press.
                    mouseMovingY = Math.Abs((e.Y - downPoint.Y)) > 40 / Scale;
                    mouseMoving=Math.Abs((e.X - downPoint.X)) > 40 / Scale || mouseMovingY;
                }
                if (mouseMoving)
                {
                    // Once dragging, downPoint.Y follows the pointer; the threshold is not tested
                    // again until the next press.
                    downPoint.Y = e.Y;
                    Invalidate();
                    base.OnMouseMove(e);
                    panel.MouseMove(new Point(e.X, e.Y-Y));
                }
            }
        }
        private void LoadBackBuffer()
        {
            // The panel is sized to the client area each time the buffer is rebuilt. A zero-sized
            // client area leaves backbuffer null, and OnPaint then only clears the screen.
            panel.Width = ClientRectangle.Width;
            panel.Height = ClientRectangle.Height;
            if(backbuffer != null) {
                backbuffer.Dispose();
                backbuffer = null;
            }
            
            if(ClientRectangle.Width > 0 && ClientRectangle.Height > 0) {
                backbuffer = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
                
            }
        }
        
        private void TLDialog_Resize(object sender, EventArgs e)
        {
            // Nothing is rebuilt while kin is null.
            if (kin != null)
            {
                kin.Container = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                LoadBackBuffer();
                Invalidate();
                
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.backbuffer == null)
                e.Graphics.Clear(Color.FromArgb(56, 55, 60));
            else
            {
                lock (this.backbuffer) 
                {
                    // All drawing goes into the back buffer, which is then copied to the screen
                    // with a single DrawImage call.
                    Graphics g2 = Graphics.FromImage(this.backbuffer);
                    Rectangle r = this.ClientRectangle;
                    g2.SetClip(r);
                    g2.Clear(Color.FromArgb(56, 55, 60));
                    // When the panel is taller than the client area, it is narrowed by the scroll
                    // bar's width (10/Scale, so 5 pixels at Scale 2) before it is painted.
                    if (this.MainPanel.Height > ClientSize.Height)
                    {
                        MainPanel.Width = ClientSize.Width - (int)(10f / Scale);
                    }
                    this.panel.Paint(g2, new Point(0, this.Y));
                    if (this.MainPanel.Height > ClientSize.Height)
                    {
                        Rectangle scroll = new Rectangle();
                        scroll.Width = (int)(10f / Scale);
                        scroll.X = ClientSize.Width - scroll.Width;
                        scroll.Height = ClientSize.Height;
                        scroll.Y = 0;
                        g2.FillRectangle(Brushes.DarkGray, scroll);
                        // The thumb's height and top are scaled by client height over panel
                        // height. Example: client 268 and panel 536 give a 134-pixel thumb, and a
                        // panel Y of -100 puts its top at 50.
                        scroll.Height = scroll.Height * ClientSize.Height / MainPanel.Height;
                        scroll.Y = -MainPanel.Y * ClientSize.Height / MainPanel.Height;
                        g2.FillRectangle(Brushes.LightGray, scroll);
                    }
                    g2.Dispose();

                    e.Graphics.ResetClip();
                    e.Graphics.DrawImage(this.backbuffer, 0, 0);
                }
            }
        }

        /// <summary>
        /// Left empty: OnPaint clears and covers the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            
        }
    }
}
