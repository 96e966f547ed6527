using System;
using System.Drawing;
using System.Windows.Forms;

namespace vortex10lib
{
    /// <summary>
    /// Progress window of a run that is neither quiet nor shows real-time graphs: it names the
    /// scenario and counts the iterations as they finish.
    /// </summary>
    public class Running : Form
    {
        private Label lblRun;

        public Running(string sceneName)
        {
            lblRun = new Label();
            lblRun.Dock = DockStyle.Fill;
            lblRun.TextAlign = ContentAlignment.MiddleCenter;
            lblRun.Text = "Starting";
            Controls.Add(lblRun);
            Text = "Running " + sceneName;
            ClientSize = new Size(420, 80);
            StartPosition = FormStartPosition.CenterScreen;
            Show();
            Application.DoEvents();
        }

        public void iterationUpdate(int i)
        {
            lblRun.Text = "Iteration " + i.ToString();
            // The run holds the UI thread: pending messages are processed so that the window
            // maps and paints under Mono too, where Update() paints nothing outside the loop.
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the window, or leaves it open for the user with the run's result.
        /// </summary>
        public void runningEnd(Scenario scene, bool closeGraph)
        {
            if (closeGraph)
            {
                Close();
                return;
            }
            lblRun.Text = "Finished " + scene.nRuns.ToString() + " iterations; Pr.Extinction = " + scene.pe.ToString("0.00");
            Update();
        }
    }
}
