/*
 * Starts the Windows Forms message loop with MainForm on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace DSULogger
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
