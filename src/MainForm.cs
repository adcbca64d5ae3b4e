using System;
using System.Windows.Forms;

namespace DesktopCardService
{
    /// <summary>The main window: the log of the task being run.</summary>
    public partial class MainForm : Form
    {
        /// <summary>The program's log; it writes to standard output, and to the window while there is one.</summary>
        internal static readonly Logger mLog = new Logger();

        public MainForm()
        {
            InitializeComponent();
            Icon = Properties.Resources.ccs;
            Text = Lang.GetText(GT.fName);
            mLog.SetTarget(tLog);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            mLog.SetTarget(null);
        }
    }

    internal class Logger
    {
        TextBox box;

        public void SetTarget(TextBox target)
        {
            box = target;
        }

        public void Log(bool error, string text, bool newLine)
        {
            if (error)
            {
                text = "error: " + text;
            }
            if (newLine)
            {
                text += Environment.NewLine;
            }
            Console.Write(text);

            TextBox target = box;
            if (target == null)
            {
                return;
            }
            try
            {
                if (target.InvokeRequired)
                {
                    target.BeginInvoke((Action)(() => target.AppendText(text)));
                }
                else
                {
                    target.AppendText(text);
                }
            }
            catch (InvalidOperationException)
            {
                // the window is being closed; standard output has the line
            }
        }

        /// <summary>Logs text with the milliseconds since startTickCount, e.g. "ok (35 ms)".</summary>
        public void Log(bool error, string text, int startTickCount, bool newLine)
        {
            Log(error, text + " (" + (Environment.TickCount - startTickCount) + " ms)", newLine);
        }
    }
}
