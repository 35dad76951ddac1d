/*
 * Wraps a native group-rendering sequence from graphics.dll: the constructor starts a group over a
 * rectangle of a device context and keeps the PNGGROUPINFO it fills in, GetHDC exposes the group's
 * own device context, and Commit ends the group by passing that state back.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;



namespace ThrottleLock
{
    public class PngGroup
    {
        private PNGGROUPINFO group;

        private IntPtr hdc;

        /// <summary>
        /// Marshalled to native code (by reference to StartRenderingGroup, by value to
        /// EndRenderingGroup), so field order and sizes must match the native layout.
        /// </summary>
        private struct PNGGROUPINFO
        {
            public Int32 X;
            public Int32 Y;
            public Int32 Width;
            public Int32 Height;
            public IntPtr bitmap;
            public IntPtr Old;
            public IntPtr hDC;
            public IntPtr dst;
        };

        [DllImport("graphics.dll")]
        private static extern bool PaintPngGroupStretched(
                IntPtr hdc,
                Int32 X, Int32 Y,
                Int32 cxWinSize, Int32 cyWinSize,
                PNGGROUPINFO group,
                ref PngPool.PngPoolElement.PNGINFO info
            );

        [DllImport("graphics.dll")]
        private static extern bool EndRenderingGroup(
            IntPtr hdc,
            PNGGROUPINFO info
            );

        [DllImport("graphics.dll")]
        private static extern bool StartRenderingGroup(
            IntPtr hdc,
            int X, int Y, int Width, int Height,
            ref PNGGROUPINFO group
            );

        public PngGroup(IntPtr hdc, int X, int Y, int Width, int Height)
        {
            this.hdc = hdc;
            StartRenderingGroup(hdc, X, Y, Width, Height, ref group);
        }

        public IntPtr GetHDC()
        {
            return group.hDC;
        }

        /// <summary>
        /// Ends the group on the given context, which need not be the one stored by the
        /// constructor.
        /// </summary>
        public void Commit(IntPtr hdc)
        {
            EndRenderingGroup(hdc, group);
        }
    }
}
