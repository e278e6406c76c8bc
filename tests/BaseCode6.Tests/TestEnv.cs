using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BaseCode6.Tests
{
    /// <summary>
    /// Points the settings, log and databases of a test at a new temporary folder.
    /// </summary>
    internal static class TestEnv
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "bc6test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("BASECODE6_APPDATA", folder);
            return folder;
        }

        /// <summary>
        /// A new database in a new settings folder, with the Inventory and Inventory_Items objects made
        /// afresh (the Inventory sums read the items).
        /// </summary>
        internal static objInventory OpenInventory(out string folder)
        {
            gApp.CloseAppObject("Inventory");
            gApp.CloseAppObject("Inventory_Items");
            folder = NewFolder();
            Assert.True(gBase.OpenDatabase(Path.Combine(folder, "inv.db")));
            bool was = false;
            Assert.True(gApp.IsObjectInitialized(ref was, "Inventory"));
            Assert.True(gApp.IsObjectInitialized(ref was, "Inventory_Items"));
            return (objInventory)gApp.ReferenceToTableObject("Inventory");
        }

        /// <summary>
        /// Runs action while a timer acts as the user on each modal window it opens: handle deals with it
        /// (returns true) or it is answered with answer. Returns the windows' captions in order.
        /// </summary>
        internal static List<string> WithUser(Action action, DialogResult answer, Func<Form, bool> handle = null)
        {
            var captions = new List<string>();
            var done = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && done.Add(f)).ToArray())
                {
                    captions.Add(f.Text);
                    if (handle == null || !handle(f))
                        f.DialogResult = answer;
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            return captions;
        }
    }
}
