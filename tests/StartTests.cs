/*
 * Runs the program's start path and checks its logging and licence storage. Log.Instance is shared
 * by every test, so each test that registers an observer unregisters it again in a finally block.
 * The licence tests read and write license.xml under the PUBLIC folder that TestFolder prepares.
 * The form test fills LicenceForm's text boxes through Ui and then calls its OK handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using virtualsdt270.License;
using virtualsdt270.Logging;
using virtualsdt270.XML;
using Xunit;

namespace virtualsdt270.Tests
{
    /// <summary>
    /// Keeps each message as the level name, a space and the text, such as "SplashMessage first",
    /// and notes whether Deactivate was called.
    /// </summary>
    class RecordingLogger : ILog
    {
        public List<string> Messages = new List<string>();
        public bool Deactivated;

        public void LogMsg(string logMessage, Log.Level level) { Messages.Add(level + " " + logMessage); }
        public void Terminate() { }
        public void Deactivate() { Deactivated = true; }
        public bool p_Status { get { return true; } }
    }

    public class StartTests : TestFolder
    {
        /// <summary>
        /// The start as a user runs it: with no valid licence it ends at the licence dialog, here
        /// declined, and the log file tells why.
        /// </summary>
        [Fact]
        public void StartLogsToFileAndEndsAtTheLicenceDialog()
        {
            // Main is private and static, so it is found by reflection on the assembly that holds
            // LicenceForm and invoked with no arguments.
            var main = typeof(LicenceForm).Assembly.GetType("virtualsdt270.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            // No answer callback is given, so each modal window is closed, which declines the
            // licence dialog and lets Main return.
            var answered = Ui.Answer(() => main.Invoke(null, null));
            // takes the quit message of Application.Exit, which would end the next test's dialog
            Application.DoEvents();

            // Exactly one modal window opened during the start, and it was the licence dialog.
            Assert.Equal(new[] { "LicenceForm" }, answered.ConvertAll(f => f.GetType().Name));
            Assert.Contains("Warning: No valid software license.", File.ReadAllText("log.txt"));
        }

        [Fact]
        public void NewXmlFileGetsItsRoot()
        {
            new virtualsdt270.XML.XML("plain.xml").OpenDocument();
            Assert.Contains("<VirtualGARRALIA270Configuration />", File.ReadAllText("plain.xml"));
        }

        [Fact]
        public void LogReachesRegisteredObserversOnly()
        {
            RecordingLogger observer = new RecordingLogger();
            Log.Instance.RegisterObserver(observer);
            Log.Instance.LogMsg("first", Log.Level.SplashMessage);
            // Unregistering calls Deactivate on the observer, which the last assertion checks; the
            // second message then reaches no list.
            Log.Instance.UnregisterObserver(observer);
            Log.Instance.LogMsg("second", Log.Level.SplashMessage);

            Assert.Equal(new[] { "SplashMessage first" }, observer.Messages);
            Assert.True(observer.Deactivated);
        }

        [Fact]
        public void FileLoggerWritesUntilTerminated()
        {
            // Writes to log.txt in the working folder, the same file the start test reads.
            FileLogger flog = new FileLogger("log.txt");
            Log.Instance.RegisterObserver(flog);
            try
            {
                Log.Instance.LogMsg("Checking licence information.", Log.Level.Warning);
                // Program terminates the log twice on some paths
                flog.Terminate();
                flog.Terminate();
                // This message still reaches the registered logger, but after Terminate it must
                // not be written to the file.
                Log.Instance.LogMsg("after the end", Log.Level.Warning);
            }
            finally
            {
                Log.Instance.UnregisterObserver(flog);
            }

            string text = File.ReadAllText("log.txt");
            Assert.Contains("Warning: Checking licence information.", text);
            Assert.DoesNotContain("after the end", text);
        }

        /// <summary>
        /// A stored licence binds to this machine's hardware code before its number is verified.
        /// </summary>
        [Fact]
        public void LicenceCheckFailsWithoutValidLicence()
        {
            // no license.xml yet
            Assert.False(new LicenseLogic().CheckActiveLicence());

            int hwc;
            new LicenseEncrypt().GenerateHardwareCode(out hwc);
            RecordingLogger observer = new RecordingLogger();
            Log.Instance.RegisterObserver(observer);
            try
            {
                // The first code differs from this machine's: for a hardware code of 4321987 it is
                // 4321987 % 1000000 + 100000000 = 100321987. The second is the machine's own code.
                foreach (string hardwareCode in new[] { (hwc % 1000000 + 100000000).ToString(), hwc.ToString() })
                {
                    XMLLicenseInfo xli = new XMLLicenseInfo();
                    xli.OpenDocument();
                    LicenseInfo li = new LicenseInfo() { p_SerialNr = "123456", p_HardwareCode = hardwareCode, p_Username = "u", p_Company = "c", p_VirtualGARRALIA270LicenseNr = "987654" };
                    // Both parameter sets are stored each round, so only the hardware code differs
                    // between the two rounds.
                    xli.StoreLicenceParameters(li);
                    xli.StoreVirtualGARRALIA270LicenceParameters(li);
                    // Cleared each round so that the assertion below sees only messages from this
                    // check.
                    observer.Messages.Clear();
                    // The check fails in both rounds; the rounds differ only in how far it gets,
                    // which the logged message shows.
                    Assert.False(new LicenseLogic().CheckActiveLicence());
                    // Only this machine's code reaches the verification of the number
                    Assert.Equal(hardwareCode == hwc.ToString(), observer.Messages.Contains("SplashLicence Virtual GARRALIA270 licence 123456 - 987654"));
                }
            }
            finally
            {
                Log.Instance.UnregisterObserver(observer);
            }
        }

        [Fact]
        public void LicenceFormOkStoresWhatWasEntered()
        {
            LicenceForm form = new LicenceForm();
            // The form fills the read-only hardware code itself when built; the test keeps that
            // value so it can find it in the stored file.
            string hardwareCode = Ui.Field<TextBox>(form, "txt_HardwareCode").Text;
            Assert.True(Ui.Field<TextBox>(form, "txt_HardwareCode").ReadOnly);
            Assert.NotEmpty(hardwareCode);
            Ui.Field<TextBox>(form, "txt_Username").Text = "Jan";
            Ui.Field<TextBox>(form, "txt_Company").Text = "Lab";
            Ui.Field<TextBox>(form, "txt_SerialNr").Text = "123456";
            Ui.Field<TextBox>(form, "txt_LicenceNr").Text = "987654";
            Ui.Call(form, "Btn_Ok_Click", form, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            string username = null, company = null;
            // LoadUserInfo hands back the stored user name and company through its ref parameters.
            new LicenseLogic().LoadUserInfo(ref username, ref company);
            Assert.Equal("Jan", username);
            Assert.Equal("Lab", company);
            string xml = File.ReadAllText(LicenseFile);
            Assert.Contains("<Serial>123456</Serial>", xml);
            Assert.Contains("<HardwareCode>" + hardwareCode + "</HardwareCode>", xml);
            Assert.Contains(">987654</VirtualGARRALIA270LicenseParameters>", xml);
            // Storing the entered values does not by itself make the licence active: the check
            // still fails for these numbers.
            Assert.False(new LicenseLogic().CheckActiveLicence());
            form.Dispose();
        }
    }
}
