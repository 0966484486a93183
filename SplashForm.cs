/*
 * Splash window that shows either its background image alone or a bordered panel with a text label
 * over it. ShowSplash decides which, and HideSplash clears TopMost before hiding it. Layout and
 * resource text are set up in InitializeComponent.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;

sealed class SplashForm
    : Form
{
    private IContainer components;
    private Label label;
    private Panel panel;

    public SplashForm()
    {
        InitializeComponent();
        this.DoubleBuffered = true;
    }

    private void SplashForm_Load(object sender, EventArgs e)
    {
        this.Invalidate();
    }
    public void ShowSplash(IWin32Window owner, bool imageOnly)
    {
        // Any exception while showing is swallowed, so a failing splash does not stop the caller.
        try
        {
            Show(owner);
            panel.Visible = !imageOnly;

            CenterToParent();

            if (!imageOnly)
            {
                this.BackgroundImage = null;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
            }
            this.Refresh();
        }
        catch
        { }
    }
    public void HideSplash()
    {
        TopMost = false;
        Hide();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
        label = new Label();
        panel = new Panel();
        panel.SuspendLayout();
        this.SuspendLayout();
        // 
        // label
        // 
        label.AutoSize = true;
        label.Location = new Point(98, 18);
        label.Margin = new Padding(5, 0, 5, 0);
        label.Name = ResourceStrings.GetString(23437473);
        label.Size = new Size(166, 20);
        label.TabIndex = 0;
        label.Text = ResourceStrings.GetString(23437459);
        label.TextAlign = ContentAlignment.MiddleCenter;
        label.UseWaitCursor = true;
        // 
        // panel
        // 
        panel.BorderStyle = BorderStyle.FixedSingle;
        panel.Controls.Add(label);
        panel.Location = new Point(9, 9);
        panel.Margin = new Padding(2);
        panel.Name = ResourceStrings.GetString(23437429);
        panel.Size = new Size(363, 58);
        panel.TabIndex = 1;
        panel.UseWaitCursor = true;
        panel.Visible = false;
        // 
        // SplashForm
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.BackgroundImage = SplashImages.GetBackground();
        this.BackgroundImageLayout = ImageLayout.Zoom;
        ClientSize = new Size(380, 78);
        ControlBox = false;
        this.Controls.Add(panel);
        this.DoubleBuffered = true;
        this.Font = new Font(ResourceStrings.GetString(23383205), 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Icon = (Icon)resources.GetObject(ResourceStrings.GetString(23388186));
        this.Margin = new Padding(5, 4, 5, 4);
        this.MaximumSize = new Size(382, 80);
        this.Name = ResourceStrings.GetString(23437415);
        StartPosition = FormStartPosition.CenterParent;
        this.UseWaitCursor = true;
        Load += new EventHandler(SplashForm_Load);
        panel.ResumeLayout(false);
        panel.PerformLayout();
        this.ResumeLayout(false);
    }
}
