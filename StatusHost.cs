using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Small window that shows the progress of a long job: a progress line and a message line.
/// </summary>
internal sealed class StatusHost : Form
{
    public Label ProgressLabel;
    public Label MessageLabel;

    public StatusHost()
    {
        ProgressLabel = new Label();
        ProgressLabel.AutoSize = false;
        ProgressLabel.Dock = DockStyle.Top;
        ProgressLabel.Height = 24;
        MessageLabel = new Label();
        MessageLabel.AutoSize = false;
        MessageLabel.Dock = DockStyle.Fill;
        Controls.Add(MessageLabel);
        Controls.Add(ProgressLabel);
        ClientSize = new Size(360, 60);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }
}
