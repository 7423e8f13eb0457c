using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TermCorrectWPS
{
    public partial class ProgressForm : Form
    {
        public ProgressForm(int max)
        {
            InitializeComponent();
            this.Text = SelriVikCorrect.msgboxtitle;
            progressBar1.Maximum = max;
            // The workers start before the form is shown and report through label1.Invoke, which
            // needs the handle by then.
            IntPtr handle = label1.Handle;
        }

        /// <summary>
        /// Stops the run: the workers end after their current request, and the next whole-document
        /// run offers to go on from where this one stopped.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SelriVikCorrect.thread_exit = true;
            // The workers report their last request through this form, so it closes after them.
            while (SelriVikCorrect.selrivikthread.Any(t => t.IsAlive))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Close();
        }
    }
}
