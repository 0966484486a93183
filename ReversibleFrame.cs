/*
 * Draws a dotted rectangle outline straight onto a Graphics surface through GDI, picking a raster
 * mix so the frame contrasts with the pixels beneath it. DrawContrastRectangle takes the device
 * context, creates a dotted pen, selects a hollow stock brush and the pen, and draws. It then
 * restores the previous mix mode, brush and pen, and deletes its pen. The context is handed back
 * in finally even if a call throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

internal sealed class ReversibleFrame
{
    /// <summary>
    /// Values go straight to SetROP2; they match the Win32 R2_XORPEN and R2_NOTXORPEN mix modes.
    /// </summary>
    internal enum RasterOperation
    {
        XorPen = 7,
        NotXorPen = 10
    }

    [DllImport("gdi32.dll", EntryPoint = "CreatePen", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr CreatePen(int penStyle, int penWidth, int penColor);

    [DllImport("gdi32.dll", EntryPoint = "DeleteObject", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool DeleteObject(HandleRef objectHandle);

    [DllImport("gdi32.dll", EntryPoint = "GetStockObject", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr GetStockObject(int objectType);

    [DllImport("gdi32.dll", EntryPoint = "Rectangle", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool Rectangle(HandleRef hDC, int x1, int y1, int x2, int y2);

    [DllImport("gdi32.dll", EntryPoint = "SelectObject", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr SelectObject(HandleRef hDC, HandleRef hObject);

    [DllImport("gdi32.dll", EntryPoint = "SetBkColor", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern int SetBkColor(HandleRef hDC, int crColor);

    [DllImport("gdi32.dll", EntryPoint = "SetROP2", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern int SetROP2(HandleRef hDC, int nDrawMode);

    public ReversibleFrame()
    {
    }

    public static void DrawContrastRectangle(Graphics graphics, Color color, Rectangle r)
    {
        RasterOperation mix;
        Color color2;
        // GetBrightness is HSL lightness in 0..1, so dark colors such as Color.Navy (about 0.25)
        // take the NotXor mix with a white background.
        if (color.GetBrightness() < 0.5)
        {
            mix = RasterOperation.NotXorPen;
            color2 = Color.White;
        }
        else
        {
            mix = RasterOperation.XorPen;
            color2 = Color.Black;
        }

        // While the HDC is held, the Graphics object must not be used for drawing until
        // ReleaseHdc.
        IntPtr hdc = graphics.GetHdc();

        try
        {
            // dotted pen (PS_DOT), width 1
            IntPtr hObject = CreatePen(2,
                                       1,
                                       ColorTranslator.ToWin32(color));

            // The returned mode is kept so it can be restored after drawing.
            int pev_mix = SetROP2(new HandleRef(null, hdc), (int)mix);
            // stock NULL_BRUSH
            IntPtr ptrObj_old = SelectObject(new HandleRef(null, hdc),
                                            new HandleRef(null, GetStockObject(5)));

            IntPtr ptrObject = SelectObject(new HandleRef(null, hdc), new HandleRef(null, hObject));

            // With an opaque background mode, GDI paints this color into the gaps of the dotted
            // pen.
            SetBkColor(new HandleRef(null, hdc), ColorTranslator.ToWin32(color2));

            // Right and Bottom are X+Width and Y+Height, so a rectangle at (10,10) sized 50×20 is
            // drawn from (10,10) to (60,30).
            Rectangle(new HandleRef(null, hdc),
                      r.X, r.Y,
                      r.Right, r.Bottom);

            SetROP2(new HandleRef(null, hdc), pev_mix);
            SelectObject(new HandleRef(null, hdc), new HandleRef(null, ptrObj_old));
            SelectObject(new HandleRef(null, hdc), new HandleRef(null, ptrObject));

            // CreatePen returns zero on failure, so only a real handle is deleted.
            if (hObject != IntPtr.Zero)
            {
                DeleteObject(new HandleRef(null, hObject));
            }
        }
        catch
        {
        }
        finally
        {
            graphics.ReleaseHdc();
        }
    }
}
