/*
 * Starts the server process once and waits for its port. It then runs a single STA thread that
 * executes every UI action the tests queue, so all forms are created and touched on that one
 * thread. The static constructor does this setup on first use, and a timer on that thread closes
 * any message box form and counts it. Start resets MainForm's and SystemVariable's static
 * instances, MyDict, the global properties and, by default, the user's local folder, then logs the
 * user in and shows a new window. The other helpers find controls by name and drive them through
 * Ui, as a click or keypress would.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using PublicVariable;
using SystemVariable;

namespace Tests
{
    /// <summary>
    /// Runs the window on one UI thread against the server stand-in on 127.0.0.1:18090 (data.xml),
    /// and logs user tester in as example/ does. Message boxes are closed and counted.
    /// </summary>
    static class Harness
    {
        public const string User = "tester";
        public const string Port = "18090";
        /// <summary>
        /// Incremented on the UI thread by the timer; tests compare it before and after an action
        /// to tell whether a box appeared.
        /// </summary>
        public static int MessageBoxes;
        /// <summary>
        /// Work for the UI thread: Ui adds items here, and the thread's loop takes them one at a
        /// time in order.
        /// </summary>
        static BlockingCollection<Action> vQueue = new BlockingCollection<Action>();
        static Process vServer;

        static Harness()
        {
            string vDir = AppDomain.CurrentDomain.BaseDirectory;
            // The server runs from the test output directory with the port and data file as
            // arguments. It is killed when the domain unloads or the process exits, and a process
            // that has already ended is ignored.
            vServer = Process.Start(new ProcessStartInfo("mono", "AppServer.exe " + Port + " data.xml") { WorkingDirectory = vDir, UseShellExecute = false });
            EventHandler vStop = delegate
            {
                try
                {
                    vServer.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            };
            AppDomain.CurrentDomain.DomainUnload += vStop;
            AppDomain.CurrentDomain.ProcessExit += vStop;
            // Polls up to 100 times, 100 ms apart (about ten seconds), until a TCP connect to the
            // port succeeds; if none does, the loop ends without error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", int.Parse(Port)).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Thread vThread = new Thread(delegate ()
            {
                // A WinForms timer ticks only while the thread pumps messages, which happens in
                // Ui's DoEvents and in a message box's modal loop; that is why a box shown during
                // an action gets closed.
                System.Windows.Forms.Timer vTimer = new System.Windows.Forms.Timer();
                vTimer.Interval = 100;
                vTimer.Tick += delegate
                {
                    foreach (Form vForm in Application.OpenForms)
                    {
                        // Matches by type name and closes one box per tick, so nested boxes take
                        // several ticks.
                        if (vForm.GetType().Name.Contains("MessageBox"))
                        {
                            MessageBoxes++;
                            vForm.Close();
                            break;
                        }
                    }
                };
                vTimer.Start();
                // Blocks until Ui queues an action and runs each one here; the loop never ends,
                // and IsBackground lets the process exit anyway.
                foreach (Action vAction in vQueue.GetConsumingEnumerable())
                {
                    vAction();
                }
            });
            // WinForms controls expect a single-threaded apartment.
            vThread.SetApartmentState(ApartmentState.STA);
            vThread.IsBackground = true;
            vThread.Start();
        }

        /// <summary>
        /// Runs the action on the UI thread and rethrows what it throws.
        /// </summary>
        public static void Ui(Action action)
        {
            // Captured by the queued delegate and read after the wait, so whatever the action
            // throws crosses back to the calling test thread.
            Exception vError = null;
            ManualResetEventSlim vDone = new ManualResetEventSlim();
            vQueue.Add(delegate
            {
                try
                {
                    action();
                    // DoEvents lets the window messages raised by the action take effect before
                    // the caller checks results.
                    Application.DoEvents();
                }
                catch (Exception vE)
                {
                    vError = vE;
                }
                // Set after the catch so the caller is released whether or not the action threw.
                vDone.Set();
            });
            // The caller blocks here until the UI thread has run the action, so each helper call
            // is synchronous.
            vDone.Wait();
            if (vError != null)
            {
                // ExceptionDispatchInfo keeps the original stack trace, so a failing assertion
                // inside the action reports its own location.
                ExceptionDispatchInfo.Capture(vError).Throw();
            }
        }

        public static string UserFile
        {
            // The local file sits in a folder named after the user under the resource directory;
            // Start deletes that whole folder unless keepFile is true.
            get { return Path.Combine(Path.Combine(Global.SystemConst.vUserResourceDir, User), "PrivateSystemVariable.xml"); }
        }

        /// <summary>
        /// A new process as far as the module can tell: the singletons are dropped, the user is
        /// logged in, and the window is taken and shown. keepFile false starts with no local file.
        /// </summary>
        public static MainForm Start(bool keepFile = false, bool enabled = true)
        {
            MainForm vForm = null;
            Ui(delegate
            {
                // The old window is read from its private static field and disposed. That field
                // and SystemVariable's instance field are then cleared, so the GetIntance calls
                // that follow do not reach the previous test's objects.
                MainForm vOld = (MainForm)typeof(MainForm).GetField("vMainForm", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                if (vOld != null)
                {
                    vOld.Dispose();
                }
                typeof(MainForm).GetField("vMainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(SystemVariable.SystemVariable).GetField("vSystemVariable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                // MyDict is static, and without this it would carry entries across tests.
                MainForm.MyDict.Clear();
                if (!keepFile && Directory.Exists(Path.GetDirectoryName(UserFile)))
                {
                    Directory.Delete(Path.GetDirectoryName(UserFile), true);
                }
                // The keys are copied into a list first, so removal does not change the collection
                // being walked.
                foreach (string vKey in new System.Collections.Generic.List<string>(GlobalProperty.GetInstance().GetKeys()))
                {
                    GlobalProperty.GetInstance().RemoveGlobalProperty(vKey);
                }
                // IsEnabled, the user name and USERNAME are set before the window is taken, so the
                // login is in place when the window is built and shown.
                MainForm.IsEnabled = enabled;
                MainForm.YHM = User;
                GlobalProperty.GetInstance().AddGlobalProperty("USERNAME", User);
                vForm = MainForm.GetIntance();
                vForm.Show();
            });
            return vForm;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls at any depth and takes the first match; a name with no match
            // throws IndexOutOfRangeException.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static TreeListNode Node(Form form, string text)
        {
            // Looks only at root nodes and their direct children, and returns null when no caption
            // matches.
            foreach (TreeListNode vRoot in Find<TreeList>(form, "treeList_SystemVariable").Nodes)
            {
                if (vRoot.Text == text)
                {
                    return vRoot;
                }
                foreach (TreeListNode vNode in vRoot.Nodes)
                {
                    if (vNode.Text == text)
                    {
                        return vNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Focuses the tree node shown with the text, as a user's click does.
        /// </summary>
        public static void Select(Form form, string text)
        {
            Ui(delegate { Find<TreeList>(form, "treeList_SystemVariable").FocusedNode = Node(form, text); });
        }

        /// <summary>
        /// The table the variable grid shows.
        /// </summary>
        public static DataTable Grid(Form form)
        {
            return (DataTable)Find<DevExpress.XtraGrid.GridControl>(form, "gridControl_SystemVariable").DataSource;
        }

        public static DataRow Row(Form form, string blmc)
        {
            // Returns the first row whose blmc equals the name, or null when there is none.
            DataRow[] vRows = Grid(form).Select("blmc='" + blmc + "'");
            return vRows.Length > 0 ? vRows[0] : null;
        }

        /// <summary>
        /// Focuses the grid row of the variable, as a user's click does.
        /// </summary>
        public static void Focus(Form form, string blmc)
        {
            Ui(delegate
            {
                DevExpress.XtraGrid.Views.Grid.GridView vView = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(form, "gridControl_SystemVariable").MainView;
                DataView vDataView = Grid(form).DefaultView;
                // The index in the table's DefaultView is used as the grid row handle. A name not
                // found leaves the focus as it was; with duplicate names, the last match wins.
                for (int i = 0; i < vDataView.Count; i++)
                {
                    if (vDataView[i]["blmc"].ToString() == blmc)
                    {
                        vView.FocusedRowHandle = i;
                    }
                }
            });
        }

        /// <summary>
        /// Clicks the control, hidden ones included (the 保存 button is hidden in the designer).
        /// </summary>
        public static void Click(Form form, string name)
        {
            // OnClick is protected, so it is invoked through reflection; this raises Click without
            // the visibility and enabled checks a real click meets.
            Ui(delegate { typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(form, name), new object[] { EventArgs.Empty }); });
        }

        /// <summary>
        /// Types the text into the editor and presses Enter.
        /// </summary>
        public static void Enter(Form form, string name, string text)
        {
            Ui(delegate
            {
                Control vControl = Find<Control>(form, name);
                // The text is set before KeyDown with Enter is raised, so handlers see the new
                // text.
                vControl.Text = text;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vControl, new object[] { new KeyEventArgs(Keys.Enter) });
            });
        }

        /// <summary>
        /// Picks 刷新 in the tree's context menu.
        /// </summary>
        public static void Refresh(Form form)
        {
            // The menu item is looked up by name in the tree's context menu and clicked through
            // PerformClick.
            Ui(delegate { Find<TreeList>(form, "treeList_SystemVariable").ContextMenuStrip.Items["toolStripMenuItem_Refresh"].PerformClick(); });
        }
    }
}
