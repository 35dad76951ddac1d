using System;
using System.Windows.Forms;
using ThrottleControls.Dialog;

namespace ThrottleControls.Example
{
    /// <summary>
    /// Opens an OrderListDialog with four options and prints how it closed and what was checked,
    /// in the order the rows were left.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            OrderListDialog dialog = new OrderListDialog();
            dialog.Add("Appointments", true);
            dialog.Add("Missed calls", false);
            dialog.Add("SMS", true);
            dialog.Add("Mail", false);
            DialogResult result = dialog.ShowDialog();
            Console.WriteLine(result + ": " + dialog.Value);
        }
    }
}
