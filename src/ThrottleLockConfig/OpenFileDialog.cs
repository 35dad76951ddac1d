using System.Windows.Forms;

namespace ThrottleConfig
{
    /// <summary>
    /// File chooser for the background image. Filter is a comma separated list of patterns, such
    /// as "*.jpg,*.png"; the choice is made in Windows Forms' own dialog.
    /// </summary>
    public class OpenFileDialog
    {
        public string FileName = "";
        public string Filter = "";

        public DialogResult ShowDialog()
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.FileName = FileName;
                dialog.Filter = Filter + "|" + Filter.Replace(',', ';');
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    FileName = dialog.FileName;
                return result;
            }
        }
    }
}
