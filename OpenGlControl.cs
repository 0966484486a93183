/*
 * Renders a SceneView through OpenGL inside a Windows Forms control. Each paint copies the
 * finished GL frame onto the GDI surface and then lets handlers draw with GDI on top. Resizing
 * keeps the GL buffer and the scene matched to the control size and triggers a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[ToolboxBitmap(typeof(OpenGlControl), "SharpGL.png")]
internal sealed class OpenGlControl : OpenGLControl
{
	private IContainer components;

	private SceneView scene = new SceneView();

	public OpenGlControl()
	{
		this.InitializeComponent();
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(ControlStyles.UserPaint, true);
		SceneSetup.ConfigureScene(this.Scene);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.Name = "OpenGLControl";
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		this.frameWatch.Restart();
		this.GL.MakeCurrent();
		this.scene.Draw(null);
		this.OnOpenGLDraw(new GraphicsCanvas(e.Graphics));
		if (this.ShowDrawTime)
		{
			// The overlay shows frameTime from the previous paint, because the current paint is
			// measured only at its end; 20 ms shows as 50.0 fps.
			this.GL.DrawText(5, 5, 1f, 0f, 0f, ResourceStrings.GetString(23355258), 12f, string.Format("Render Time: {0}ms {1:0.0#}fps", this.frameTime, 1000.0 / this.frameTime));
			this.GL.Flush();
		}
		IntPtr hdc = e.Graphics.GetHdc();
		this.GL.Blit(hdc);
		// The HDC must be released before e.Graphics can be used again, which is why GDI drawing
		// comes only after this line.
		e.Graphics.ReleaseHdc(hdc);
		this.OnGdiDraw(new GraphicsCanvas(e.Graphics));
		this.frameWatch.Stop();
		this.frameTime = this.frameWatch.Elapsed.TotalMilliseconds;
	}

	/// <summary>
	/// Left empty so no background erase happens before the blitted frame is drawn.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		this.GL.SetDimensions(this.Width, this.Height);
		this.scene.Resize(this.Width, this.Height);
		this.Invalidate();
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public SceneView Scene
	{
		get
		{
			return this.scene;
		}
		set
		{
			this.scene = value;
		}
	}
}
