using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tellazo.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoConfigTool.Tests
{
    /// <summary>
    /// One "LAN" for the whole run: a devices file for the search stand-in, the device stand-in on
    /// ports 80 and 23, and a working folder holding P2P.xml and the ID file, as the program has.
    /// </summary>
    public static class Lab
    {
        public static readonly StringWriter DeviceLog = new StringWriter();
        /// <summary>
        /// Handlers add under a lock on the list itself, so readers should take the same lock.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        public static readonly string Folder;

        static Lab()
        {
            string bin = Path.GetDirectoryName(typeof(Lab).Assembly.Location);
            // The "N" format gives 32 hex digits with no dashes, so each run gets a new, empty
            // folder.
            Folder = Path.Combine(Path.GetTempPath(), "autoconfig-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(bin, "P2P.xml"), Path.Combine(Folder, "P2P.xml"));
            File.Copy(Path.Combine(bin, "p2p_id.txt"), Path.Combine(Folder, "p2p_id.txt"));
            File.WriteAllLines(Path.Combine(Folder, "devices.txt"), new[]
            {
                "T-IPC-1,127.0.0.31,QV_IPC,00:11:22:33:44:01,255.255.255.0,127.0.0.1,V1,cam1",
                "T-IPC-2,127.0.0.32,QV_IPC,00:11:22:33:44:02,255.255.255.0,127.0.0.1,V1,cam2",
                "T-IPC-3,127.0.0.33,QV_IPC,00:11:22:33:44:03,255.255.255.0,127.0.0.1,V1,cam3",
                "T-IPC-4,127.0.0.34,QV_IPC,00:11:22:33:44:04,255.255.255.0,127.0.0.1,V1,cam4",
                "T-NVR-1,127.0.0.41,QV_NVR,00:11:22:33:44:11,255.255.255.0,127.0.0.1,V3,nvr1",
            });
            Environment.SetEnvironmentVariable("QV_DEVICES", Path.Combine(Folder, "devices.txt"));
            // After this, relative paths such as "P2P.xml" resolve inside Folder.
            Environment.CurrentDirectory = Folder;
            // The program's fixed addresses, pointed at this machine.
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(MainForm).Assembly
                .GetType("AutoConfigTool.Properties.Settings").GetProperty("Default").GetValue(null);
            // These assignments change the Default settings instance in memory only, because Save
            // is never called.
            settings["TftpAddress"] = "127.0.0.152";
            settings["TelnetAddress"] = "127.0.0.151";
            settings["AutoIPFormat"] = "127.0.{0}.{1}";
            new DeviceStandIn.DeviceServer(TextWriter.Synchronized(DeviceLog)).Start();
            MessageEvent.Received += (sender, type, msg) => { lock (Messages) Messages.Add(msg); };
        }

        /// <summary>
        /// The method is empty, but calling it forces the static constructor to run before first
        /// use.
        /// </summary>
        public static void Init() { }

        public static string Log { get { return DeviceLog.ToString(); } }

        /// <summary>
        /// Runs the UI's message loop until done() holds, at most the given time.
        /// </summary>
        public static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The condition is checked about every 20 ms, so the 10000 ms default allows roughly
            // 500 passes.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // The condition is checked once more so the caller can tell success from a timeout.
            return done();
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = null;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                // Methods are matched by name and parameter count only, and the last match found
                // is kept.
                if (m.Name == name && m.GetParameters().Length == args.Length) method = m;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets tests see the invoked method's own exception
                // type.
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            // The loop climbs base types because GetField does not return private fields declared
            // in a base class.
            for (; field == null && type != null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            // Unlike Get, this looks only at the runtime type's own non-public fields.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Shows a form off to the side and lets its Load handlers run.
        /// </summary>
        public static Form Host(Control view)
        {
            Form form = view as Form;
            if (form == null)
            {
                // A plain control is wrapped in a 900×600 form and docked to fill it.
                form = new Form { Width = 900, Height = 600 };
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
            }
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}

namespace AutoConfigTool.Tests
{
    /// <summary>
    /// The main window, opened once, with its five views as the program joins them.
    /// </summary>
    public static class App
    {
        private static MainForm _main;

        public static MainForm Main
        {
            get
            {
                Lab.Init();
                if (_main == null)
                {
                    _main = new MainForm();
                    _main.Show();
                    // The condition is always false, so this simply runs the message loop for 500
                    // ms.
                    Lab.Pump(() => false, 500);
                }
                return _main;
            }
        }

        /// <summary>
        /// Brings a view to the front, so that its Load handler has run.
        /// </summary>
        public static T Show<T>(T view) where T : WeifenLuo.WinFormsUI.Docking.DockContent
        {
            // Activate alone does not run the Load handler; the 200 ms pump that follows lets it
            // run.
            view.Activate();
            Lab.Pump(() => false, 200);
            return view;
        }
    }
}
