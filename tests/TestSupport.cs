/*
 * Shared support for the tests. TestFolder gives each test its own working folder and a private
 * PUBLIC folder. Ui reaches into forms through reflection and answers modal dialogs. DeviceEnd
 * listens on the loopback port that the form connects to. Parallelization is off for the whole
 * assembly, so tests run one at a time and no folder, port or shared log is used by two at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One display and one port 3490 for all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace virtualsdt270.Tests
{
    /// <summary>
    /// Points PUBLIC at a folder of the tests' own before any XML class reads it, and runs each
    /// test in an empty working folder (deviceConnection.xml, persistency.xml); each test removes
    /// both.
    /// </summary>
    public class TestFolder : IDisposable
    {
        /// <summary>
        /// Static initializers run in textual order, so Public, and with it the PUBLIC variable, is
        /// set before LicenseFile is built from it.
        /// </summary>
        private static readonly string Public = MakePublic();
        private readonly string m_oldDirectory = Environment.CurrentDirectory;
        protected readonly string WorkDir = Path.Combine(Path.GetTempPath(), "vg270-" + Guid.NewGuid().ToString("N"));
        protected static readonly string LicenseFile = Path.Combine(Public, "Documents/GARRALIA/VirtualGARRALIA270/license.xml");

        private static string MakePublic()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vg270-public-" + Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("PUBLIC", dir);
            return dir;
        }

        public TestFolder()
        {
            // Dispose deletes the whole PUBLIC folder, so each test recreates the licence folder
            // and starts with no license.xml.
            Directory.CreateDirectory(Path.GetDirectoryName(LicenseFile));
            Directory.CreateDirectory(WorkDir);
            Environment.CurrentDirectory = WorkDir;
        }

        public virtual void Dispose()
        {
            // The working folder is left first, so the folder being deleted is no longer the
            // current one.
            Environment.CurrentDirectory = m_oldDirectory;
            Directory.Delete(WorkDir, true);
            Directory.Delete(Public, true);
        }
    }

    static class Ui
    {
        public static object Call(object o, string method, params object[] args)
        {
            // Public and non-public instance methods are searched, so private event handlers can
            // be called; exceptions thrown inside come back wrapped in TargetInvocationException.
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static T Field<T>(object o, string field)
        {
            // Private fields of the object's own class are found; the cast throws if the field
            // holds another type.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Pumps the message queue until cond holds; false after 5 s.
        /// </summary>
        public static bool WaitFor(Func<bool> cond)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // cond is checked before any pumping, so a condition that already holds returns true
            // at once; otherwise messages are pumped about every 10 ms.
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > 5000)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs action; each modal window that opens meanwhile is handed to answer, or closed when
        /// there is none. Returns the windows answered.
        /// </summary>
        public static List<Form> Answer(Action action, Action<Form> answer = null)
        {
            List<Form> seen = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
            // A Windows Forms timer ticks only while the UI thread pumps messages, which a modal
            // window's own message loop does while action is blocked in it.
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing a form changes OpenForms; seen keeps a
                // window that is still open at the next tick from being answered twice.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !seen.Contains(f)).ToList())
                {
                    seen.Add(f);
                    if (answer != null)
                        answer(f);
                    else
                        f.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped and disposed even when action throws, so it cannot tick
                // into a later test.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        public static Color Pixel(Image image, int x, int y)
        {
            return ((Bitmap)image).GetPixel(x, y);
        }
    }

    /// <summary>
    /// The instrument's side of one connection, on 127.0.0.1:3490.
    /// </summary>
    class DeviceEnd : IDisposable
    {
        private TcpListener m_listener = new TcpListener(IPAddress.Loopback, 3490);
        public Socket Client;

        public DeviceEnd()
        {
            // Set before Start, because the option applies to the bind that Start performs.
            m_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_listener.Start();
        }

        public void Accept()
        {
            // Blocks until a client connects; a connection made before this call is taken from the
            // listener's queue.
            Client = m_listener.AcceptSocket();
            Client.NoDelay = true;
            // After this, a Receive call throws once 5 s pass with no data.
            Client.ReceiveTimeout = 5000;
        }

        /// <summary>
        /// 0x02, length high, length low, type, payload, 0x03
        /// </summary>
        public static byte[] Frame(byte type, params byte[] payload)
        {
            // The length byte counts the whole frame: Frame(0x41, 0x01) gives 02 00 06 41 01 03,
            // one payload byte plus five framing bytes.
            List<byte> f = new List<byte>() { 0x02, 0, (byte)(payload.Length + 5), type };
            f.AddRange(payload);
            f.Add(0x03);
            return f.ToArray();
        }

        public void Send(byte[] data)
        {
            Client.Send(data);
        }

        public byte[] Receive(int count)
        {
            byte[] buffer = new byte[count];
            int n = 0;
            while (n < count)
            {
                int r = Client.Receive(buffer, n, count - n, SocketFlags.None);
                // A read of 0 means the peer closed, so fewer than count bytes, possibly none,
                // come back.
                if (r == 0)
                    break;
                n += r;
            }
            return buffer.Take(n).ToArray();
        }

        public void Dispose()
        {
            m_listener.Stop();
            // Client stays null when Accept was never called.
            if (Client != null)
                Client.Close();
        }
    }
}
