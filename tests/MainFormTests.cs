using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using virtualsdt270.XML;
using Xunit;

namespace virtualsdt270.Tests
{
    /// <summary>
    /// The single-device window as the program starts it: shown, its connect dialog answered with
    /// 127.0.0.1, and a device end of the tests' own on port 3490.
    /// </summary>
    public class MainFormTests : TestFolder
    {
        private DeviceEnd m_device = new DeviceEnd();
        private MainForm m_form = new MainForm();

        // Page 2, column 0x35: the pointer is 309, that is column 53, rows 16 to 23
        private static readonly byte[] Pointer309 = { 0xB2, 0x01, 0x13, 0x01, 0x05, 0x01 };

        /// <summary>
        /// A display frame that sets the pointer to 309, followed by these payload bytes.
        /// </summary>
        private static byte[] At309(params byte[] words)
        {
            return DeviceEnd.Frame(2, Pointer309.Concat(words).ToArray());
        }

        private void Connect()
        {
            var answered = Ui.Answer(() => { m_form.Show(); Assert.True(Ui.WaitFor(() => m_form.Text.Length > 0 && Status == "GARRALIA270 connected.")); }, AnswerConnect);
            Assert.Equal(new[] { "ConnectionForm" }, answered.Select(f => f.GetType().Name));
            m_device.Accept();
        }

        private static void AnswerConnect(Form f)
        {
            Ui.Field<TextBox>(f, "txt_IPAddress").Text = "127.0.0.1";
            Ui.Call(f, "Btn_Ok_Click", f, EventArgs.Empty);
        }

        private string Status
        {
            get { return Ui.Field<ToolStripStatusLabel>(m_form, "status").Text; }
        }

        /// <summary>
        /// The colour of LCD dot (x, y) in the window's bitmap: 2x2 pixels a dot, inside a frame.
        /// </summary>
        private Color Dot(int x, int y)
        {
            return Ui.Pixel(Ui.Field<Bitmap>(m_form, "m_Lcd"), 1 + 2 * x, 1 + 2 * y);
        }

        private bool IsDark(Color c)
        {
            return c.ToArgb() == Color.Black.ToArgb();
        }

        public override void Dispose()
        {
            m_form.Close();
            m_form.Dispose();
            m_device.Dispose();
            base.Dispose();
        }

        [Fact]
        public void ConnectRemembersTheAddress()
        {
            Connect();
            Assert.Contains("<GARRALIA270IP>127.0.0.1</GARRALIA270IP>", File.ReadAllText("deviceConnection.xml"));
            Assert.Equal("127.0.0.1", Ui.Field<TextBox>(new ConnectionForm(), "txt_IPAddress").Text);
        }

        [Fact]
        public void DisplayFramesReachTheLcd()
        {
            Connect();
            m_device.Send(At309(0x01, 0x00, 0x80, 0x00));

            Assert.True(Ui.WaitFor(() => IsDark(Dot(53, 16))));
            Assert.Equal(Color.YellowGreen.ToArgb(), Dot(53, 17).ToArgb());
            // the pointer moved on to column 54, whose bit 7 is row 23
            Assert.True(IsDark(Dot(54, 23)));
            Assert.False(IsDark(Dot(54, 22)));
        }

        [Fact]
        public void FrameSplitAcrossThreeReadsIsDrawn()
        {
            Connect();
            byte[] frame = At309(0x01, 0x00);
            foreach (byte[] piece in new[] { frame.Take(5), frame.Skip(5).Take(3), frame.Skip(8) }.Select(p => p.ToArray()))
            {
                m_device.Send(piece);
                Thread.Sleep(300);
            }

            Assert.True(Ui.WaitFor(() => IsDark(Dot(53, 16))));
        }

        /// <summary>
        /// The receive ring holds 4096 bytes: a longer stream is taken in parts, and a frame that
        /// comes in parts waits for its own bytes, not reading what the last lap left in the ring.
        /// </summary>
        [Fact]
        public void ReceiveRingKeepsEveryFrame()
        {
            Connect();
            GARRALIA270Communication com = Ui.Field<GARRALIA270Communication>(m_form, "m_garralia270com");
            // 315 frames of 13 bytes and one stray byte go once round the ring
            m_device.Send(Enumerable.Repeat(At309(0x01, 0x00), 315).SelectMany(f => f).Concat(new byte[] { 0 }).ToArray());
            Assert.True(Ui.WaitFor(() => com.lcdmem[309] == 0x01));
            m_device.Send(At309(0x00, 0x00));
            Assert.True(Ui.WaitFor(() => com.lcdmem[309] == 0x00));

            byte[] next = At309(0x80, 0x00);
            m_device.Send(next.Take(5).ToArray());
            Thread.Sleep(300);
            Assert.Equal(0x00, com.lcdmem[309]);
            m_device.Send(next.Skip(5).ToArray());
            Assert.True(Ui.WaitFor(() => com.lcdmem[309] == 0x80));
        }

        [Fact]
        public void ButtonsSendFramesAndShowState()
        {
            Connect();
            PictureBox up = Ui.Field<PictureBox>(m_form, "PictureBox_Up");
            int released = Ui.Pixel(up.Image, 0, 0).R;

            Ui.Call(m_form, "Btn_Up_Down", up, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(new byte[] { 0x02, 0x00, 0x06, 0x01, 0x06, 0x03 }, m_device.Receive(6));
            Assert.True(Ui.Pixel(up.Image, 0, 0).R < released);

            // a release frame from the device shows as well
            m_device.Send(DeviceEnd.Frame(1, 0x86));
            Assert.True(Ui.WaitFor(() => Ui.Pixel(up.Image, 0, 0).R == released));
        }

        [Fact]
        public void FreezeHoldsTheDisplayUntilUnfrozen()
        {
            Connect();
            Ui.Call(m_form, "ToggleFreezeScreen");
            m_device.Send(At309(0x01, 0x00));
            GARRALIA270Communication com = Ui.Field<GARRALIA270Communication>(m_form, "m_garralia270com");
            Assert.True(Ui.WaitFor(() => com.lcdmem[309] == 0x01));
            System.Diagnostics.Stopwatch held = System.Diagnostics.Stopwatch.StartNew();
            Ui.WaitFor(() => held.ElapsedMilliseconds > 300);
            Assert.False(IsDark(Dot(53, 16)));

            Ui.Call(m_form, "ToggleFreezeScreen");
            m_device.Send(DeviceEnd.Frame(2, 0xB7, 0x01));
            Assert.True(Ui.WaitFor(() => IsDark(Dot(53, 16))));
        }

        [Fact]
        public void DisconnectClosesTheConnection()
        {
            Connect();
            m_form.DisconnectGARRALIA270();

            Assert.Empty(m_device.Receive(1));
            Assert.Equal("GARRALIA270 disconnected.", Status);
            Assert.True(Ui.Field<ToolStripMenuItem>(m_form, "connectToolStripMenuItem1").Enabled);
        }

        /// <summary>
        /// A device connected again through Device > Connect starts from a blank display.
        /// </summary>
        [Fact]
        public void ReconnectStartsFromABlankDisplay()
        {
            Connect();
            m_device.Send(At309(0x01, 0x00));
            Assert.True(Ui.WaitFor(() => IsDark(Dot(53, 16))));
            m_form.DisconnectGARRALIA270();

            Ui.Answer(() => Ui.Field<ToolStripMenuItem>(m_form, "connectToolStripMenuItem1").PerformClick(), AnswerConnect);
            m_device.Accept();
            m_device.Send(At309(0x00, 0x00, 0x01, 0x00));
            Assert.True(Ui.WaitFor(() => IsDark(Dot(54, 16))));
            Assert.False(IsDark(Dot(53, 16)));
        }

        [Fact]
        public void ScreenshotGoesToTheClipboard()
        {
            // Mono's clipboard tells that it holds an image, but gives none back
            Clipboard.SetText("text");
            Ui.Call(m_form, "takeScreenshotToolStripMenuItem_Click", m_form, EventArgs.Empty);

            Assert.True(Clipboard.ContainsImage());
            Assert.Contains("Captured current screen in your clipboard.", Status);
        }

        [Fact]
        public void MenuItemsOpenPreferencesAndAbout()
        {
            ToolStripMenuItem file = Ui.Field<ToolStripMenuItem>(m_form, "fileToolStripMenuItem");
            ToolStripItem preferences = file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Preferences");
            var answered = Ui.Answer(() => preferences.PerformClick(), f =>
            {
                Ui.Field<RadioButton>(f, "RBtn_Bmp").Checked = true;
                Ui.Field<Button>(f, "Btn_Ok").PerformClick();
                // Ok is meant to end the dialog; one it leaves open is closed here (Cancel) so the
                // test does not wait for it
                if (f.DialogResult == DialogResult.None)
                    f.Close();
            });
            Assert.Equal(new[] { "PreferencesForm" }, answered.Select(f => f.GetType().Name));
            Assert.Equal(DialogResult.OK, answered[0].DialogResult);
            Assert.Equal(2, Ui.Field<PreferencesForm>(m_form, "pf").bitmapselection);

            answered = Ui.Answer(() => Ui.Field<ToolStripMenuItem>(m_form, "aboutToolStripMenuItem1").PerformClick());
            Assert.Equal(new[] { "AboutBox" }, answered.Select(f => f.GetType().Name));
        }

        [Fact]
        public void ExitEndsTheWindow()
        {
            bool timedOut = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                if (timer.Tag != null)
                {
                    timedOut = true;
                    m_form.Close();
                }
                timer.Tag = "exit";
                Ui.Field<ToolStripMenuItem>(m_form, "exitToolStripMenuItem2").PerformClick();
            };
            timer.Start();
            // The connect dialog of the shown window is cancelled
            Ui.Answer(() => Application.Run(m_form));
            timer.Stop();
            Assert.False(timedOut);
        }

        /// <summary>
        /// Ctrl+M flips the mode in AppConfig.xml, in either window.
        /// </summary>
        [Fact]
        public void CtrlMFlipsTheMode()
        {
            bool multi = false;
            new XMLAppConfig().StoreAppConfigParameters(false);

            Assert.Single(Ui.Answer(() => Ui.Call(m_form, "ProcessDialogKey", Keys.Control | Keys.M)));
            new XMLAppConfig().LoadAppConfigParameters(ref multi);
            Assert.True(multi);

            Assert.Single(Ui.Answer(() => Ui.Call(new MultiConnectionForm(), "ProcessDialogKey", Keys.Control | Keys.M)));
            new XMLAppConfig().LoadAppConfigParameters(ref multi);
            Assert.False(multi);
        }
    }
}
