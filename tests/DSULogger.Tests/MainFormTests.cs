using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// libgdiplus is not safe for two threads at once: the form and the graphs of TestResultsTests
// drawn side by side crash or hang the test host under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DSULogger.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void FormOpensFromAnotherFolderAndSurvivesRefreshBeforeConnecting()
        {
            Exception error = null;
            // On a thread of its own, since a missing library shows a message box that waits.
            var open = new Thread(() =>
            {
                try
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        Application.DoEvents();
                        var refresh = (Button)form.Controls.Find("btnRefreshDirs", true)[0];
                        ((TabControl)refresh.Parent.Parent).SelectedTab = (TabPage)refresh.Parent;
                        refresh.PerformClick();          // not connected yet
                    }
                }
                catch (Exception e) { error = e; }
            }) { IsBackground = true };
            string folder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                open.Start();
                Assert.True(open.Join(30000), "the form did not open");
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
            Assert.Null(error);
        }
    }
}
