using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the device's screen as the analyzer sends it: the capture at the device's cursor index
/// from its capture store, 128 by 64 pixels, each drawn zoom by zoom, with an optional header
/// and status line, grid, highlight colours and overlay of the previous capture.
/// </summary>
internal sealed class CaptureView : Control
{
    private const int Columns = 128;
    private const int Rows = 64;
    private DeviceController device;
    private int zoom = 2;
    private bool showHeader;
    private bool showGrid;
    private bool showStatus;
    private bool overlay;
    private bool highlight;
    private bool showCursor;

    public CaptureView()
    {
        DoubleBuffered = true;
        BackColor = Color.White;
    }

    public DeviceController GetDevice()
    {
        return device;
    }

    public void SetSession(DeviceController value)
    {
        device = value;
        Invalidate();
    }

    public void SetZoom(int value)
    {
        zoom = value;
    }

    public void SetShowHeader(bool value)
    {
        showHeader = value;
    }

    public void SetShowGrid(bool value)
    {
        showGrid = value;
    }

    public void SetShowStatus(bool value)
    {
        showStatus = value;
    }

    public bool GetOverlay()
    {
        return overlay;
    }

    public void SetOverlay(bool value)
    {
        overlay = value;
    }

    public bool GetHighlight()
    {
        return highlight;
    }

    public void SetHighlight(bool value)
    {
        highlight = value;
    }

    public bool GetShowCursor()
    {
        return showCursor;
    }

    public void SetShowCursor(bool value)
    {
        showCursor = value;
    }

    /// <summary>
    /// Each byte of a capture holds eight rows of one column, lowest bit on top: byte
    /// y + 128 * x is column y of row band x.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        int top = showHeader ? 10 * zoom : 0;
        Color ink = highlight ? Color.DarkBlue : Color.Black;
        if (device != null && device.GetLimits().GetPageCount() > 0)
        {
            ushort index = device.GetCursorIndex();
            DrawPage(e.Graphics, device.GetLimits().GetPage(index), top, ink);
            if (overlay && index > 0)
                DrawPage(e.Graphics, device.GetLimits().GetPage((ushort)(index - 1)), top, Color.FromArgb(96, Color.Red));
            if (showStatus)
                e.Graphics.DrawString(index.ToString(), Font, Brushes.DarkGray, 2, top + Rows * zoom + 2);
        }
        if (showGrid)
        {
            using (Pen pen = new Pen(Color.LightGray))
                e.Graphics.DrawRectangle(pen, 0, top, Columns * zoom, Rows * zoom);
        }
    }

    private void DrawPage(Graphics g, Page page, int top, Color ink)
    {
        if (page == null)
            return;
        using (SolidBrush brush = new SolidBrush(ink))
        {
            for (int x = 0; x < Rows / 8; x++)
            {
                for (int y = 0; y < Columns; y++)
                {
                    byte bits = page.GetMemMapValue(y + Columns * x);
                    for (int bit = 0; bit < 8; bit++)
                    {
                        if ((bits & (1 << bit)) != 0)
                            g.FillRectangle(brush, 1 + y * zoom, top + 1 + (x * 8 + bit) * zoom, zoom, zoom);
                    }
                }
            }
        }
    }
}
