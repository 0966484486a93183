using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Small borderless window with a progress bar, shown while the upgrade wizard waits for the web
/// service or the device.
/// </summary>
internal sealed class ProgressForm : Form
{
    private ProgressBar progressBar;

    public ProgressForm()
    {
        progressBar = new ProgressBar();
        progressBar.Dock = DockStyle.Fill;
        Controls.Add(progressBar);
        ClientSize = new Size(300, 30);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
    }

    /// <summary>
    /// Sets the bar's style, as a ProgressBarStyle value: 0 blocks, 1 continuous, 2 marquee.
    /// </summary>
    public void SetStyle(int style)
    {
        progressBar.Style = (ProgressBarStyle)style;
    }
}
