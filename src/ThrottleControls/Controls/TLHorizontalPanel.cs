/*
 * Lays child controls out in one row, each placed at the previous one's right edge and at the top
 * padding, and sets the panel's height to the tallest child plus padding above and below. Layout
 * reruns on panel resize, on each Add, and whenever an added child resizes.
 */
using System;
using System.Windows.Forms;
using ThrottleControls;

namespace ThrottleControls.Controls
{
	public class TLHorizontalPanel : TLContainer
	{
        bool flagCompat = false;

		public TLHorizontalPanel()
		{
			this.Resized+=new EventHandler(TLHorizontalPanel_Resized);
		}

		private void TLHorizontalPanel_Resized(object sender, EventArgs e)
		{
			Compact();
		}

		public override void  Add(TLControl tlc)
		{
			base.Add (tlc);
			tlc.Resized+=new EventHandler(tlc_Resized);
			Compact();
		}

		private void tlc_Resized(object sender, EventArgs e)
		{
			Compact ();
		}

		public override void Compact()
		{
            // Re-entry guard: moving children or setting Height may raise Resized, which calls
            // back into Compact.
            if (flagCompat) return;
            flagCompat = true;
			int left=this.PaddingX;
			int height=0;
			foreach(TLControl tlc in this.Controls)
			{
				tlc.X=left; tlc.Y=this.PaddingY;
				left=tlc.Right;
				height=Math.Max(height, tlc.Height);
			}
			this.Height=height+2*this.PaddingY;		
            flagCompat = false;
		}
	}
}
