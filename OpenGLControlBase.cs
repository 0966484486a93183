/*
 * A Windows Forms user control that hosts a SharpGL OpenGL context and renders it into the
 * control's surface. The context is created once, in ISupportInitialize.EndInit, and only after
 * that do resizes touch the GL viewport and timer ticks start invalidating. Each paint, or an
 * explicit Render call, runs RenderTo, which raises OpenGLDraw, blits the GL image to the device
 * context and then raises GdiDraw. The private rendering flag gates painting, timer-driven
 * invalidation and resize invalidation, but not Render.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SharpGL;
using Timer = System.Windows.Forms.Timer;

[ToolboxBitmap(typeof(OpenGLControl), "SharpGL.png")]
internal class OpenGLControl : UserControl, ISupportInitialize
{
    private bool rendering = true;

    private readonly Timer timer = new Timer();

    private readonly OpenGL gl = new OpenGL();

    protected SharpGL.RenderContextType renderContextType;

    protected double frameTime;

    private bool showDrawTime;

    protected Stopwatch frameWatch = new Stopwatch();

    private int frameRate = 10;

    private SharpGL.Version.OpenGLVersion glVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;

    private RenderMode renderTrigger;

    private IContainer components;

    public OpenGLControl()
    {
        InitializeComponent();
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        UpdateTimer();
    }

    /// <summary>
    /// Clamps a negative rate to 0, which stops the timer; otherwise the interval is whole
    /// milliseconds per frame, so 10 Hz gives 100 ms and 3 Hz gives 333 ms after truncation.
    /// </summary>
    private void UpdateTimer()
    {
        if (frameRate < 0)
        {
            frameRate = 0;
        }
        if (frameRate == 0)
        {
            timer.Enabled = false;
            return;
        }
        timer.Interval = (int)(1000.0 / (double)FrameRate);
        if (!timer.Enabled)
        {
            timer.Enabled = true;
        }
    }

    /// <summary>
    /// Must run once the control's handle exists and RenderContextType and GLVersion are set, which
    /// EndInit provides.
    /// </summary>
    protected void InitializeGL()
    {
        object parameter = null;
        // A native-window context renders into the control's own window handle, so the control's
        // double buffer is switched off and the handle is passed to Create.
        if (RenderContextType == SharpGL.RenderContextType.NativeWindow)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            parameter = Handle;
        }
        SharpGL.RenderContextType contextType = RenderContextType;
        // Create may change the context type through the ref argument, so the result is written
        // back into the property.
        gl.Create(glVersion, ref contextType, base.Width, base.Height, 32, parameter);
        RenderContextType = contextType;
        gl.ShadeModel(7425u);
        gl.ClearColor(0f, 0f, 0f, 0f);
        gl.ClearDepth(1.0);
        gl.Enable(2929u);
        gl.DepthFunc(515u);
        gl.Hint(3152u, 4354u);
        OnOpenGLInitialized();
        // The tick handler is attached only here, so ticks from the timer enabled in the
        // constructor do nothing before initialization.
        timer.Tick += delegate (object sender, EventArgs e)
        {
            if (RenderTrigger == RenderMode.OnDemand)
            {
                return;
            }
            if (rendering)
            {
                Invalidate();
            }
        };
    }

    /// <summary>
    /// Draws immediately through a fresh Graphics instead of waiting for a paint message, and
    /// ignores the rendering flag.
    /// </summary>
    public void Render()
    {
        using (Graphics graphics = CreateGraphics())
        {
            RenderTo(graphics);
        }
    }

    /// <summary>
    /// Times the whole frame, including the blit and GDI drawing, and stores it in frameTime for
    /// the next overlay.
    /// </summary>
    protected void RenderTo(Graphics graphics)
    {
        frameWatch.Restart();
        GL.MakeCurrent();
        OnOpenGLDraw(new GraphicsCanvas(graphics));
        if (ShowDrawTime)
        {
            // The overlay shows the previous frame's time, since frameTime is only updated at the
            // end; 20 ms would show as 50 frames per second.
            GL.DrawText(5, 5, 1f, 0f, 0f, ResourceStrings.GetString(23355258), 12f, string.Format(RenderContextType.ToString() + ResourceStrings.GetString(23512449), frameTime, 1000.0 / frameTime));
            GL.Flush();
        }
        // GdiDraw runs after the blit, so anything drawn there lands on top of the OpenGL image.
        IntPtr hdc = graphics.GetHdc();
        GL.Blit(hdc);
        graphics.ReleaseHdc(hdc);
        if (GL.RenderContextProvider != null && GL.RenderContextProvider.GDIDrawingEnabled)
        {
            OnGdiDraw(new GraphicsCanvas(graphics));
        }
        frameWatch.Stop();
        frameTime = frameWatch.Elapsed.TotalMilliseconds;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (rendering)
        {
            RenderTo(e.Graphics);
        }
    }

    /// <summary>
    /// Background erasing is skipped for a native-window context so GDI does not paint over the
    /// surface OpenGL draws into.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        if (RenderContextType == SharpGL.RenderContextType.NativeWindow)
        {
            return;
        }
        base.OnPaintBackground(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        // No provider means the context is not created yet, so there is nothing to resize.
        if (GL.RenderContextProvider == null)
        {
            return;
        }
        GL.SetDimensions(base.Width, base.Height);
        gl.Viewport(0, 0, base.Width, base.Height);
        if (base.Width != -1 && base.Height != -1)
        {
            // A Resized subscriber replaces the default projection; without one, an 800 by 600
            // control gets a 45 degree perspective with aspect 1.333, near 0.1 and far 100.
            EventHandler eventHandler = Resized;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            else
            {
                gl.MatrixMode(5889u);
                gl.LoadIdentity();
                gl.Perspective(45.0, (double)((float)base.Width / (float)base.Height), 0.10000000149011612, 100.0);
                gl.MatrixMode(5888u);
                gl.LoadIdentity();
            }
        }
        if (rendering)
        {
            Invalidate();
        }
    }

    protected virtual void OnOpenGLInitialized()
    {
        EventHandler eventHandler = OpenGLInitialized;
        if (eventHandler != null)
        {
            // Subscribers receive null rather than an EventArgs instance.
            eventHandler(this, null);
        }
    }

    protected virtual void OnOpenGLDraw(GraphicsCanvas canvas)
    {
        ObjectEventHandler handler = OpenGLDraw;
        if (handler != null)
        {
            handler(this, canvas);
        }
    }

    protected virtual void OnGdiDraw(GraphicsCanvas canvas)
    {
        ObjectEventHandler handler = GdiDraw;
        if (handler != null)
        {
            handler(this, canvas);
        }
    }

    void ISupportInitialize.BeginInit()
    {
    }

    /// <summary>
    /// Creates the context and then runs the resize logic once to set the initial viewport and
    /// projection; Resized handlers get a null argument on this call.
    /// </summary>
    void ISupportInitialize.EndInit()
    {
        InitializeGL();
        OnSizeChanged(null);
    }

    [Category("SharpGL")]
    [Description("Called when OpenGL has been initialized occur.")]
    public event EventHandler OpenGLInitialized;

    [Category("SharpGL")]
    [Description("Called whenever OpenGL drawing can should occur.")]
    public event ObjectEventHandler OpenGLDraw;

    [Category("SharpGL")]
    [Description("Called at the point in the render cycle when GDI drawing can occur.")]
    public event ObjectEventHandler GdiDraw;

    [Category("SharpGL")]
    [Description("Called when the control is resized - you can use this to do custom viewport projections.")]
    public event EventHandler Resized;

    /// <summary>
    /// Hidden from designer serialization so the OpenGL instance is not written into generated
    /// code.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpenGL GL
    {
        get
        {
            return gl;
        }
    }

    [Category("SharpGL")]
    [Description("Should the draw time be shown?")]
    public bool ShowDrawTime
    {
        get
        {
            return showDrawTime;
        }
        set
        {
            showDrawTime = value;
        }
    }

    [DefaultValue(20)]
    [Category("SharpGL")]
    [Description("The rate at which the control should be re-drawn, in Hertz.")]
    public int FrameRate
    {
        get
        {
            return frameRate;
        }
        set
        {
            frameRate = value;
            UpdateTimer();
        }
    }

    [Category("SharpGL")]
    [Description("The render context type.")]
    public SharpGL.RenderContextType RenderContextType
    {
        get
        {
            return renderContextType;
        }
        set
        {
            renderContextType = value;
        }
    }

    [Category("SharpGL")]
    [Description("The desired OpenGL version for the control.")]
    public SharpGL.Version.OpenGLVersion GLVersion
    {
        get
        {
            return glVersion;
        }
        set
        {
            glVersion = value;
        }
    }

    [Description("The render trigger - determines when rendering will occur.")]
    [Category("SharpGL")]
    public RenderMode RenderTrigger
    {
        get
        {
            return renderTrigger;
        }
        set
        {
            renderTrigger = value;
        }
    }

    /// <summary>
    /// While false, OnPaint, timer ticks and resizes no longer redraw; Render still does.
    /// </summary>
    public bool IsRendering()
    {
        return rendering;
    }

    public void SetRendering(bool value)
    {
        rendering = value;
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
        SuspendLayout();
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Name = ResourceStrings.GetString(23512403);
        ResumeLayout(false);
    }
}
