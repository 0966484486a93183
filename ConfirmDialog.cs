using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Centres the next message box shown while it is alive over its owner window, instead of over
/// the screen. Callers wrap a MessageBox.Show in a using block with it.
/// </summary>
internal sealed class ConfirmDialog : IDisposable
{
    private Form owner;

    public ConfirmDialog(Form owner)
    {
        this.owner = owner;
        // The message box is not open yet: the centring runs from the owner's message queue,
        // which the message box's own loop keeps pumping.
        if (owner != null && owner.IsHandleCreated)
        {
            owner.BeginInvoke(new MethodInvoker(CenterMessageBox));
        }
    }

    /// <summary>
    /// The newest open form other than the owner is the message box. Where message boxes are not
    /// forms of this process, nothing is moved.
    /// </summary>
    private void CenterMessageBox()
    {
        if (owner == null || Application.OpenForms.Count == 0)
        {
            return;
        }
        Form box = Application.OpenForms[Application.OpenForms.Count - 1];
        if (box == owner)
        {
            return;
        }
        Rectangle frame = owner.Bounds;
        box.Location = new Point(frame.Left + (frame.Width - box.Width) / 2, frame.Top + (frame.Height - box.Height) / 2);
    }

    public void Dispose()
    {
        owner = null;
    }
}
