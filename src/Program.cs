/*
 * Reads taskId and task from the query of the link passed as the first argument. When both are
 * present, it builds the protocol object and a worker that starts once the main window is shown.
 * Closing the window cancels the shared token, which stops the worker.
 */
using System;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace DesktopCardService
{
    static class Program
    {
        /// <summary>
        /// Started on a link: nqcertmgr:?taskId=&lt;id&gt;&amp;task=&lt;request, URL-encoded&gt;
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainForm mainForm = new MainForm();
            CancellationTokenSource cancelSource = new CancellationTokenSource();
            mainForm.FormClosing += (sender, e) => cancelSource.Cancel();

            string link = args.Length > 0 ? args[0] : "";
            int query = link.IndexOf('?');
            // Everything after the first '?' is parsed, and ParseQueryString URL-decodes the
            // values.
            var parameters = HttpUtility.ParseQueryString(query >= 0 ? link.Substring(query + 1) : "");
            string taskId = parameters["taskId"];
            string task = parameters["task"];

            // If either value is missing, the window still opens with the error logged, and no
            // worker is started.
            if (taskId == null || task == null)
            {
                MainForm.mLog.Log(true, "no task in the link: " + link, true);
            }
            else
            {
                var protocol = new NqcertmgrProtocolParam(taskId, task, cancelSource);
                var worker = new ThreadClass(protocol, cancelSource, mainForm);
                mainForm.Shown += (sender, e) => worker.Start();
            }

            Application.Run(mainForm);
        }
    }
}
