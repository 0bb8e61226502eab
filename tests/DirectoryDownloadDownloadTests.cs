/*
 * Runs the download tab of Form1 against a private IrisServer process on a free loopback port, so
 * the rows the downloads import do not change data that other test classes read. PrivateIris is an
 * xUnit class fixture. It is built once for the class, and its Url is written into all three Iris
 * service addresses before each test. It is killed when the class finishes. Each test builds a
 * fresh Form1, moves to the second tab and drives btnDownload_Click through reflection, while a
 * timer closes any message box and captures its text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DirectoryDownload;
using Sunny.UI;
using Xunit;

namespace Enterprise.Tests
{
    // An Iris stand-in of the tests' own on a free port of 127.0.0.1, so that the imported rows leave the shared one's seed alone.
    public class PrivateIris : IDisposable
    {
        public readonly string Url;
        private readonly Process process;

        public PrivateIris()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped at once so the child
            // process can bind the same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Url = "http://127.0.0.1:" + port;
            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/IrisServer/bin/Release/net10.0/IrisServer.dll");
            // The port is the server's only argument. Standard output is redirected and read
            // asynchronously, so the child never blocks on a full pipe.
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            process.BeginOutputReadLine();
            // Polls up to 100 times, 200 ms apart (about 20 s), until a TCP connect succeeds. If
            // none does, the constructor still returns and the tests fail on their first request.
            for (int i = 0; i < 100; i++, Thread.Sleep(200))
                try { using (new TcpClient("127.0.0.1", port)) return; } catch (SocketException) { }
        }

        public void Dispose()
        {
            // Ends the server process that the constructor started, once per test class.
            process.Kill();
            process.Dispose();
        }
    }

    // DirectoryDownload's download jobs through DordaVik.dll and the centre stand-in on 127.0.0.1:18081.
    public class DirectoryDownloadDownloadTests : IDisposable, IClassFixture<PrivateIris>
    {
        private readonly Form1 form;

        public DirectoryDownloadDownloadTests(PrivateIris iris)
        {
            // Sets both the process working directory and GlobalVariables.currentDirectory to
            // Form1's assembly folder, so relative files the form reads resolve there.
            Environment.CurrentDirectory = GlobalVariables.currentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            form = new Form1();
            // Assigned after the form is constructed, so these values replace whatever the
            // constructor set. All three addresses point at this class's private server.
            GlobalVariables.irisServiceIP = GlobalVariables.hisIrisServiceIP = GlobalVariables.insuIrisServiceIP = iris.Url;
            form.Show();
            // Pumps pending messages so the form's load work runs before the test touches its
            // controls.
            Application.DoEvents();
            F<TabControl>("tabControl1").SelectedIndex = 1;
        }

        public void Dispose() => form.Dispose();

        /// <summary>
        /// Reads a private instance field of the form by name. A misspelt name makes GetField
        /// return null, and the call throws.
        /// </summary>
        private T F<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Clicks Download and gives the text of the message box it shows, if any.
        private string Download(int type)
        {
            F<UIRadioButtonGroup>("rbgDirecType").SelectedIndex = type;
            // Resets the bar so the progress assertions reflect only this download.
            F<UIProcessBar>("uiProcessBar1").Value = 0;
            string shown = null;
            // The click handler is invoked synchronously, so any message box it opens runs its own
            // modal loop. This Windows Forms timer ticks inside that loop and closes the box,
            // which lets Invoke return.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (box == null) return;
                // Uses the box's own msgbox_text field when its type has one, and otherwise the
                // caption. A later box overwrites an earlier one, so only the last text is
                // returned.
                shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) ?? box.Text;
                box.Close();
            };
            timer.Start();
            typeof(Form1).GetMethod("btnDownload_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Dispose();
            return shown;
        }

        private bool Shows(string code) =>
            F<UIDataGridView>("dgvDirectoy").Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["Code"].Value == code);

        [Fact]
        public void SingleVersionOfEachTypeIsImportedAndShown()
        {
            // One code per type index, 0 to 7, in the order of the radio group's items.
            string[] codes = { "XJ01CAA040A001010104457", "001101000010000", "C02010101200000000001", "J00.x00", "47.0900", "M03900", "K35.800", "H25.900" };
            F<UITextBox>("tbVer").Text = "0";
            for (int type = 0; type < 8; type++)
            {
                F<UITextBox>("tbDirectoryCode").Text = codes[type];
                Assert.Null(Download(type));
                var bar = F<UIProcessBar>("uiProcessBar1");
                // A finished download leaves the bar non-zero and at its maximum. The type number
                // in the message shows which iteration failed.
                Assert.True(bar.Value > 0 && bar.Value == bar.Maximum, "type " + type);
                Assert.True(Shows(codes[type]), "type " + type);
            }
        }

        [Fact]
        public void AutoDownloadImportsEveryNewerVersionAndEndsWhereTheCentreHasNoNewer()
        {
            F<UIRadioButton>("rbAutoDown").Checked = true;
            F<UITextBox>("tbDirectoryCode").Text = "XC10AAA067A001010105678";
            // Auto mode ends with a message box saying the centre has no version newer than
            // 20240201001. A null result would fail this Contains.
            Assert.Contains("没有比版本20240201001更新的版本", Download(0));
            Assert.True(Shows("XC10AAA067A001010105678"));
        }

        [Fact]
        public void DictionaryOfTheTypedTypeIsImportedAndShown()
        {
            F<UITextBox>("tbDicType").Text = "mdtrt_cert_type";
            F<UITextBox>("tbDicDate").Text = "2024-01-01";
            // Index 8 is the dictionary download. The grid must then hold exactly three rows of
            // the typed dictionary type.
            Assert.Null(Download(8));
            Assert.Equal(3, F<UIDataGridView>("dgvDirectoy").Rows.Cast<DataGridViewRow>().Count(r => (string)r.Cells["Type"].Value == "mdtrt_cert_type"));
        }
    }
}
