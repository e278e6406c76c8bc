/*
 * Runs the main window fMain on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace BaseCode6
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new fMain());
        }
    }
}
