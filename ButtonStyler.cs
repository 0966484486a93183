/*
 * Gives every AlignmentKinds control in a set of controls the same look. StyleButtonsIn walks the
 * controls and calls ApplyStyle on each match. ApplyStyle sets size, shape, fonts and side texts,
 * then calls StyleButton, which builds a ButtonRenderer whose colors depend on Enabled. The four
 * colors and the shape are static and shared by all calls. Colors are taken from Enabled at the
 * moment of styling, so a button whose Enabled changes later keeps its old colors until
 * StyleButton runs again.
 */
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

internal sealed class ButtonStyler
{
    public ButtonStyler()
    {
    }
    private static Color enabledTopColor = Color.DodgerBlue;

    private static Color enabledBottomColor = Color.AliceBlue;

    private static Color disabledTopColor = Color.DarkGray;

    private static Color disabledBottomColor = Color.DarkGray;

    private static AlignmentKinds.ButtonShape buttonShape = AlignmentKinds.ButtonShape.Custom1;
    public static void StyleButtonsIn(Control.ControlCollection controls)
    {
        // An exception from any control ends the whole walk with no report, so buttons after the
        // failing one keep their previous style.
        try
        {
            AlignmentKinds button = null;
            // Only one level of nesting is searched: buttons directly in the collection, or
            // directly inside a GroupBox or Panel. A button in a Panel inside a GroupBox is not
            // reached.
            foreach (object obj in controls)
            {
                Control control = (Control)obj;
                if (control is GroupBox)
                {
                    foreach (object obj2 in ((GroupBox)control).Controls)
                    {
                        Control control2 = (Control)obj2;
                        if (control2 is AlignmentKinds)
                        {
                            button = (AlignmentKinds)control2;
                            ApplyStyle(button);
                        }
                    }
                }
                else if (control is Panel)
                {
                    foreach (object obj3 in ((Panel)control).Controls)
                    {
                        Control control3 = (Control)obj3;
                        if (control3 is AlignmentKinds)
                        {
                            button = (AlignmentKinds)control3;
                            ApplyStyle(button);
                        }
                    }
                }
                else if (control is AlignmentKinds)
                {
                    button = (AlignmentKinds)control;
                    ApplyStyle(button);
                }
            }
        }
        catch
        {
        }
    }

    public static void StyleButton(AlignmentKinds button)
    {
        ButtonRenderer renderer = new ButtonRenderer();
        try
        {
            if (button.Enabled)
            {
                // Each band's start and end get the same color, so each band is flat rather than a
                // gradient. Enabled buttons get the blue top band over the pale bottom band;
                // disabled ones are dark gray in both.
                renderer.SetMiddleGradientStart(enabledTopColor);
                renderer.SetMiddleGradientEnd(enabledTopColor);
                renderer.SetBottomGradientStart(enabledBottomColor);
                renderer.SetBottomGradientEnd(enabledBottomColor);
            }
            else
            {
                renderer.SetMiddleGradientStart(disabledTopColor);
                renderer.SetMiddleGradientEnd(disabledTopColor);
                renderer.SetBottomGradientStart(disabledBottomColor);
                renderer.SetBottomGradientEnd(disabledBottomColor);
            }
            button.ApplyRenderer(renderer);
        }
        finally
        {
            // Disposed after ApplyRenderer returns, and also if any setter throws first.
            renderer.Dispose();
        }
    }
    private static void ApplyStyle(AlignmentKinds button)
    {
        // Fixed 100 by 35 size, with AutoSize turned off so the size is kept as set.
        button.Size = new Size(100, 35);
        button.AutoSize = false;
        button.ShapeStyle = buttonShape;
        // Both sides use the same resource font name at 9.75 point bold, each with its own new
        // Font.
        button.RightFont = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        button.RightText = ResourceStrings.GetString(23384896);
        button.LeftFont = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        button.LeftForeColor = Color.White;
        button.LeftText = ResourceStrings.GetString(23384886);
        button.ShowFocusRectangle = false;
        StyleButton(button);
    }
}
