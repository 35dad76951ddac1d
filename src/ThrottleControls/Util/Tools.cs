/*
 * Measures how much space text takes when drawn in a given font within a bounded width, using the
 * GDI functions in coredll. MeasureString borrows the screen device context, selects the font into
 * it and lets CFMeasureString call DrawText to compute the rectangle. It then restores and frees
 * the font and the device context in reverse order.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ThrottleControls.Util
{
    class Tools
    {
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
        [DllImport("coredll")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("coredll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("coredll.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static Size MeasureString(string text, Font font, Size rect)
        {
            IntPtr hdc = GetDC(IntPtr.Zero);
            IntPtr hFont = font.ToHfont();
            IntPtr obj = SelectObject(hdc, hFont);
            Size actual = CFMeasureString.MeasureString(hdc, text, new Rectangle(0, 0, rect.Width, rect.Height),false);

            // The previous object is selected back before the font is deleted, since a GDI object
            // should not be deleted while it is selected into a device context.
            SelectObject(hdc, obj);
            DeleteObject(hFont);
            ReleaseDC(IntPtr.Zero, hdc);
            return actual;
        }
    
        class CFMeasureString
        {
            /// <summary>
            /// Field order matches the Win32 RECT layout (left, top, right, bottom), which DrawText
            /// fills through the ref parameter.
            /// </summary>
            private struct Rect
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
                public Rect(Rectangle r)
                {
                    Left = r.Left;
                    Top = r.Top;
                    Bottom = r.Bottom;
                    Right = r.Right;
                }
            }
            const int DT_CALCRECT = 0x00000400;
            const int DT_WORDBREAK = 0x00000010;
            const int DT_EDITCONTROL = 0x2000; 
            [DllImport("coredll.dll")]
            private static extern int DrawText(IntPtr hdc, string lpStr, int nCount, ref Rect lpRect, int wFormat);
            public static Size MeasureString(IntPtr hdc, string text, Rectangle rect, bool textboxControl)
            {
                Rect r = new Rect(rect);
                // DT_CALCRECT makes DrawText compute the rectangle without drawing, and
                // DT_WORDBREAK wraps lines at the given width, so the height grows with the number
                // of lines.
                int dtflags = DT_CALCRECT | DT_WORDBREAK ;
                // With textboxControl set, DT_EDITCONTROL replaces both flags and 6 is added to
                // the returned height; Tools passes false.
                if (textboxControl) dtflags = DT_EDITCONTROL;
                DrawText(hdc, text, text.Length, ref r, dtflags);
                return new Size(r.Right - r.Left , r.Bottom - r.Top+(textboxControl?6:0));
                
                
            }
        }


    }
}
