// Stand-in for the phone's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel). This machine has
// a real keyboard, so the panel only keeps its state.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
