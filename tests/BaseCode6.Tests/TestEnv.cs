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

        /// <summary>The Inventory object made afresh on the open database, as at the next start.</summary>
        internal static objInventory ReopenInventory()
        {
            gApp.CloseAppObject("Inventory");
            bool was = false;
            Assert.True(gApp.IsObjectInitialized(ref was, "Inventory"));
            return (objInventory)gApp.ReferenceToTableObject("Inventory");
        }

        /// <summary>New on the Inventory page, the values typed into the form, then Save.</summary>
        internal static void AddOnPage(objInventory inv, string location, string title)
        {
            inv._fPage.btnNew.PerformClick();
            inv._cFlds.SetFieldValue(location, "Location_Name");
            inv._cFlds.SetFieldValue(title, "Photo_Title");
            inv._fPage.btnSave.PerformClick();
        }

        /// <summary>
        /// Runs action while a timer acts as the user on each modal window it opens: handle deals with it
        /// (returns true) or it is answered with answer. A window still open after 30 s is cancelled, so a
        /// run cannot hang; a failure inside handle is raised once action returns. Returns the windows'
        /// captions in order.
        /// </summary>
        internal static List<string> WithUser(Action action, DialogResult answer, Func<Form, bool> handle = null)
        {
            var captions = new List<string>();
            var done = new HashSet<Form>();
            DateTime end = DateTime.Now.AddSeconds(30);
            Exception failure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                {
                    if (done.Add(f))
                    {
                        captions.Add(f.Text);
                        bool handled = false;
                        try { handled = handle != null && handle(f); }
                        catch (Exception ex) { failure = failure ?? ex; }
                        if (!handled)
                            f.DialogResult = answer;
                    }
                    else if (DateTime.Now > end)
                        f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            return captions;
        }
    }
}
