/*
 * Combines a text box with a "..." button in one row. The text box and the control's Value mirror
 * each other through their Changed handlers, and a click past the button's left edge raises
 * OpenPathDialog.
 */
using System;
using System.Windows.Forms;
using ThrottleControls;
using ThrottleControls.Dialog;

namespace ThrottleControls.Controls
{
	public class TLPath : TLHorizontalPanel
	{
		private TLTextBox            text=new TLTextBox();
		private TLAdvancedInput      tlai=new TLAdvancedInput();
        public event EventHandler OpenPathDialog;

		public TLPath():base()
		{
			this.Add(text);
			this.Add(tlai);

            tlai.Value = "...";
			tlai.Width=(int)(RS.CheckBox_Off.Width*1.2);
			tlai.Height=RS.CheckBox_Off.Height;

			this.Resized+=new EventHandler(TLPath_Resized);
			this.Changed+=new EventHandler(TLPath_Changed);
			text.Changed+=new EventHandler(text_Changed);
			this.Clicked+=new MouseEventHandler(TLPath_Clicked);			
		}

		private void TLPath_Clicked(object sender, MouseEventArgs e)
		{
			// The click counts as on the button when its X lies beyond the button's Left offset by
			// the panel's X.
			if(e.X>(tlai.Left+this.X))
                if (OpenPathDialog != null) OpenPathDialog.Invoke(this, new EventArgs());
		}

		private void text_Changed(object sender, EventArgs e)
		{
			Value=text.Value;
		}

		private void TLPath_Changed(object sender, EventArgs e)
		{
			text.Value=Value;
		}

		private void TLPath_Resized(object sender, EventArgs e)
		{
			this.Height=tlai.Height+2*PaddingY;
			// Text fills what the button and side padding leave, e.g. width 240, button 30,
			// padding 5 gives 240-30-10 = 200.
			text.Width=this.Width-tlai.Width-2*PaddingX;
		}
	}
}
