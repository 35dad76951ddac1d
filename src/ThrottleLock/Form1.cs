using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ThrottleConfig;
using ThrottleLock.Layers;

namespace ThrottleLock
{
    /// <summary>
    /// The lock screen, in a phone-sized window: a header strip at the top and the layers over
    /// the background. It holds the info layer when config.xml's DisplayInfoLayer is True.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// The skins are drawn for 96 dpi; on a screen of more dots per inch they are drawn larger.
        /// </summary>
        public static float VGAMulti = 1;
        public int topmargin = 0;
        public int header;
        public bool GSensor3DEnabled;
        public Point backoffset = new Point(0, 0);

        internal List<AbsLayer> layers = new List<AbsLayer>();
        private Dictionary<string, Png> images = new Dictionary<string, Png>();

        public Form1()
        {
            Text = "ThrottleLock";
            DoubleBuffered = true;
            using (Graphics g = CreateGraphics())
                VGAMulti = g.DpiX / 96f;
            ClientSize = new Size((int)(240 * VGAMulti), (int)(320 * VGAMulti));
            header = (int)(60 * VGAMulti);
            GSensor3DEnabled = bool.Parse(Config.GetValue("GSensor3DEffect", "False"));
            if (bool.Parse(Config.GetValue("DisplayInfoLayer", "True")))
                layers.Add(new Layers.InfoLayer(this));
        }

        /// <summary>
        /// An image of the current skin, or null when the skin has no such file. With cache, the
        /// image is loaded once and kept.
        /// </summary>
        public Png loadImage(string name, bool cache)
        {
            Png png;
            if (cache && images.TryGetValue(name, out png))
                return png;
            string path = Config.GetPath() + "Skins\\" + Config.GetValue("Skin", "Default") + "\\" + name;
            png = File.Exists(path) ? new Png(new Bitmap(new MemoryStream(File.ReadAllBytes(path)))) : null;
            if (cache)
                images[name] = png;
            return png;
        }

        public Rectangle GetLockBounds()
        {
            return ClientRectangle;
        }

        public void drawImage(Png png, int x, int y, Graphics g)
        {
            g.DrawImage(png.Image, new Rectangle(x, y, (int)(png.Width * VGAMulti), (int)(png.Height * VGAMulti)));
        }

        public RectangleF newRectangleF(float x, float y, float width, float height)
        {
            return new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// A press can hide a layer, so the screen is painted again after the layers had it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);
            g.FillRectangle(new SolidBrush(Color.FromArgb(40, 40, 40)), 0, topmargin, ClientSize.Width, header);
            foreach (AbsLayer layer in layers)
            {
                layer.PaintBackground(g);
                layer.Paint(g);
            }
        }
    }
}
