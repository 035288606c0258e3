/*
 * Gives the tests a running box and access to the form's internals. Box runs stubs/box.py under
 * python3 on a free loopback port and records each line the script prints as a request. Reach
 * reads, writes and invokes private members by reflection. Its Form helper builds a shown MainForm
 * whose configuration and catalog point at a Box, and Close stops that form's processes before
 * disposing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfigStorage;
using l;
using Xunit;

// The forms and the files beside the program are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DreamboxPlayer.Tests
{
    /// <summary>
    /// The box stand-in (stubs/box.py) on a free port of 127.0.0.1, with the requests that it logs.
    /// </summary>
    public sealed class Box : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly int Port;
        private readonly Process process;
        private readonly List<string> requests = new List<string>();

        public Box() : this(new string[0]) { }

        public static Box WithLogin(params string[] login)
        {
            return new Box(login);
        }

        private Box(string[] login)
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // script can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The quoted script path, the port and any login words follow one another, separated
            // by spaces.
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "box.py") + "\" " + Port + " " + string.Join(" ", login));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process = Process.Start(start);
            // A null line marks the end of output; the lock is needed because this handler runs on
            // another thread while tests read the list.
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (requests) requests.Add(e.Data); };
            process.BeginOutputReadLine();
            // Polls every 100 ms until the script accepts connections; after more than 100 failed
            // tries, about ten seconds, the last SocketException is rethrown.
            for (int tries = 0; ; tries++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); break; }
                catch (SocketException) { if (tries > 100) throw; Thread.Sleep(100); }
            }
        }

        public string[] Requests
        {
            // The pause lets lines still in the pipe arrive, and a copy is returned so callers can
            // enumerate while logging continues.
            get { Thread.Sleep(200); lock (requests) return requests.ToArray(); }
        }

        public void ClearRequests()
        {
            // Pausing first means stragglers from the previous test are cleared rather than
            // counted in the next.
            Thread.Sleep(200);
            lock (requests) requests.Clear();
        }

        /// <summary>
        /// Settings that point the program at this box, its translator and the player stand-in.
        /// </summary>
        public Configuration Settings()
        {
            Configuration settings = new Configuration();
            settings.Address = "127.0.0.1:" + Port;
            settings.TranslateUrl = "http://127.0.0.1:" + Port + "/translate?text={0}&to={1}";
            // The player path points at the script in stubs, whose lines tests read through
            // PLAYER_LOG.
            settings.StreamVLCPath = Path.Combine(Root, "stubs", "player.py");
            return settings;
        }

        public void Dispose()
        {
            // Kills the script when the fixture is disposed so the port is freed.
            if (!process.HasExited) process.Kill();
        }

        private static string FindRoot()
        {
            // Climbs one parent folder at a time from the test output folder until a stubs
            // subfolder exists.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }
    }

    /// <summary>
    /// Reaches the form's private members as its own handlers do, and the files it keeps beside the
    /// program folder.
    /// </summary>
    public static class Reach
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string name, params object[] args)
        {
            // A Type as target means a static call: methods are searched on that type and invoked
            // with no instance.
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo method in type.GetMethods(Members))
            {
                // Overloads are told apart only by parameter count, so the first method matching
                // name and count is used.
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    // Rethrowing the inner exception lets tests see the handler's own error, not
                    // the reflection wrapper.
                    try { return method.Invoke(target is Type ? null : target, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(type.Name, name);
        }

        public static T Get<T>(object target, string name)
        {
            // Only fields are reached, looked up on the object's runtime type.
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Members).SetValue(target, value);
        }

        /// <summary>
        /// A shown form whose settings point at the box; it has loaded its lists.
        /// </summary>
        public static MainForm Form(Box box)
        {
            MainForm form = new MainForm();
            Configuration settings = box.Settings();
            // Both are replaced before Show, so from the first shown message on, the form works
            // against the box.
            Set(form, "configuration", settings);
            Set(form, "channelService", new LanguageCatalog(settings, 0));
            form.Show();
            // Runs pending window messages from Show before LoadLists fills the lists.
            Application.DoEvents();
            Call(form, "LoadLists");
            return form;
        }

        public static void Close(MainForm form)
        {
            // Both processes are stopped before Dispose so no player or recording outlives the
            // test.
            Call(form, "StopProcess", Get<Process>(form, "StreamingProcess"));
            Call(form, "StopProcess", Get<Process>(form, "RecordingProcess"));
            form.Dispose();
        }

        /// <summary>
        /// A file beside the program folder, as ConfigStore and TranslateCacheLoader name it.
        /// </summary>
        public static string Beside(string name)
        {
            // The name is appended with no separator, so for an assembly at /t/bin/app.dll and
            // name cfg the result is /t/bincfg, in the parent folder.
            return Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + name;
        }

        public static DataGridView Grid(MainForm form, string name)
        {
            return Get<DataGridView>(form, name);
        }

        public static ChannelItem Row(DataGridView grid, int row)
        {
            // The cast requires the grid to be bound to ChannelItem rows.
            return (ChannelItem)grid.Rows[row].DataBoundItem;
        }
    }
}
