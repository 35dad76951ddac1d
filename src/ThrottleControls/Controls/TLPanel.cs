/*
 * Vertical list container. Compact stacks children top to bottom with one separator height between
 * neighbours and resizes the panel to fit, and any resize of the panel or of a child reruns it.
 * Paint draws a separator frame and a white background behind each visible child that overlaps the
 * repaint area, then lets the base container draw the children on top.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ThrottleControls.Controls
{
    public class TLPanel: TLContainer
    {
        Boolean flagCompat = false;

        public TLPanel()
        {
            Resized += new EventHandler(TLPanel_Resized);
        }

        void TLPanel_Resized(object sender, EventArgs e)
        {
            Compact();
        }

        public override void Paint(Graphics g, Point offset)
        {
            // The clip arrives in surface coordinates. Subtracting offset moves it into the
            // parent's space so it can be intersected with Bounds, and subtracting X and Y makes
            // it panel-local, like the child Bounds it is tested against.
            RectangleF r2 = g.ClipBounds;
            Rectangle clip = new Rectangle((int)r2.X, (int)r2.Y, (int)r2.Width, (int)r2.Height);
            clip.Offset(-offset.X, -offset.Y);
            clip.Intersect(Bounds);
            clip.Offset(-X, -Y);
            Point abs = new Point(offset.X + X, offset.Y + Y);
            // The separator image is split into left and right halves and top and bottom halves.
            // Its lower half is drawn just above a child's Top and its upper half just below its
            // Bottom, with the middle stretched from a 3-pixel column.
            int halfSepWidth = RS.separator.Width / 2;
            foreach (TLControl t in Controls)
            {
                if (t.Visible && t.Bounds.IntersectsWith(clip))
                {
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X, abs.Y + t.Top - RS.separator.Height / 2, halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(0, RS.separator.Height / 2, halfSepWidth - 1, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X, abs.Y + t.Bottom, halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(0, 0, halfSepWidth - 1, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X + halfSepWidth, abs.Y + t.Bottom, Width - 2 * halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(halfSepWidth, 0, 3, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X + Width - halfSepWidth, abs.Y + t.Top - RS.separator.Height / 2, halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(RS.separator.Width - halfSepWidth, RS.separator.Height / 2, halfSepWidth - 1, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X + Width - halfSepWidth, abs.Y + t.Bottom, halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(RS.separator.Width - halfSepWidth, 0, halfSepWidth - 1, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    g.DrawImage(RS.separator,
                        new Rectangle(abs.X + halfSepWidth, abs.Y + t.Top - RS.separator.Height / 2, Width - 2 * halfSepWidth, RS.separator.Height / 2),
                        new Rectangle(halfSepWidth, RS.separator.Height / 2, 3, RS.separator.Height / 2),
                        GraphicsUnit.Pixel);
                    // The white fill covers the child's own rows across the full panel width.
                    g.FillRectangle(Brushes.White,new Rectangle (abs.X,abs.Y+t.Top,Width,t.Height));
                }
            }
            base.Paint(g, offset);
        }

        public override void Add(TLControl tlc)
        {
            base.Add(tlc);
            Compact();
            tlc.Resized += new EventHandler(tlc_Resized);
        }

        void tlc_Resized(object sender, EventArgs e)
        {
            Compact();
        }

        public void Compact()
        {
            // Nested calls, such as those from Resized handlers during this layout, return at
            // once.
            if (flagCompat)
                return;
            flagCompat = true;

            int t = PaddingY;
            foreach (TLControl tlc in Controls)
            {
                // Each child sits half a separator below the previous boundary. With PaddingY 5,
                // separator 10 and two 30-pixel children, the children sit at Y 10 and 50 and
                // Height is 90.
                tlc.Y = t + RS.separator.Height / 2;
                t = tlc.Bottom + RS.separator.Height / 2;
                tlc.X = PaddingX;
                tlc.Width = Width - PaddingX * 2;
            }
            Height = t + PaddingY;

            flagCompat = false;
        }
    }
}
