using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows an image at a readable size, for the firmware picture that the wizard shows small.
/// </summary>
internal sealed class ImageViewerForm : Form
{
    public ImageViewerForm(Image image)
    {
        PictureBox picture = new PictureBox();
        picture.Dock = DockStyle.Fill;
        picture.Image = image;
        picture.SizeMode = PictureBoxSizeMode.Zoom;
        picture.Click += (sender, e) => Close();
        Controls.Add(picture);
        ClientSize = new Size(800, 600);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }
}
