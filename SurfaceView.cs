/*
 * Renders a rolling history of amplitude-versus-frequency sweeps as a lit OpenGL height surface
 * over a labelled floor grid, inside a WinForms control. LoadSamples takes up to 100 samples,
 * either from the session's secondary trace or from a max-hold history it builds. It feeds them to
 * a TimeSeriesBuffer and sets the frequency and amplitude window. The GL control's timer raises
 * OnOpenGLDraw, which draws the floor, grid, labels and surface from that buffer. UpdateProjection
 * loads one of four camera setups whenever the view mode changes or the control resizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharpGL;
using SharpGL.Enumerations;

/// <summary>
/// Draws the recent sweeps as a three dimensional waterfall surface.
/// </summary>
internal sealed partial class SurfaceView : UserControl
{
	private DeviceController _Session;
	private TimeSeriesBuffer _Buffer;
	private int _SampleCount;
	private float _AxisEnd;
	private float _AxisStep;
	private bool _Initialized;
	private bool _ImageVisible;
	private double _StartFrequency;
	private double _StopFrequency;
	private bool _HasView;
	private bool _Translucent;
	private PictureBox _LogoPicture;
	private ViewMode _ViewMode;
	private DeviceController.MeasurementSource _HoldMode;
	private float _Rotation;
	private IContainer components;
	private OpenGLControl _GlControl;
	private SampleHistory _HoldHistory = new SampleHistory(100u, false);
	private string _InitError = string.Empty;
	private bool _DarkTheme = true;
	private bool _ShowGrid = true;
	/// <summary>
	/// This amplitude window is the default until SetSession or SetView supplies the session's
	/// scaled values.
	/// </summary>
	private double _AmplitudeBottom = -140.0;
	private double _AmplitudeTop = 50.0;

	/// <summary>
	/// If any step fails, the GL control is removed and nulled and the exception text is kept in
	/// _InitError. _Initialized is set only after the canvas and logo are built, so callers can
	/// test IsInitialized.
	/// </summary>
	public SurfaceView()
	{
		try
		{
			_ViewMode = ViewMode.Perspective;
			InitializeComponent();

			_LogoPicture = new PictureBox();
			_LogoPicture.BackColor = Color.Transparent;
			_LogoPicture.BackgroundImageLayout = ImageLayout.Center;
			_LogoPicture.Image = ImageResources.GetLogo();
			_LogoPicture.Location = new Point(10, 10);
			_LogoPicture.Name = ResourceStrings.GetString(23382395);
			_LogoPicture.Size = new Size(_LogoPicture.Image.Width, _LogoPicture.Image.Height);
			_LogoPicture.SizeMode = PictureBoxSizeMode.StretchImage;
			_LogoPicture.TabIndex = 0;
			_LogoPicture.TabStop = false;
			_LogoPicture.Visible = false;
			_LogoPicture.Enabled = true;
			_LogoPicture.BorderStyle = BorderStyle.None;
			_GlControl.Controls.Add(_LogoPicture);

			_Translucent = true;
			_Initialized = true;
			_Buffer = new TimeSeriesBuffer(this);
		}
		catch (Exception exception)
		{
			_InitError = exception.ToString();
			Controls.Remove(_GlControl);
			_GlControl = null;
		}
	}

	public void SetSession(DeviceController session)
	{
		_Session = session;
		if (_Session != null)
		{
			_AmplitudeBottom = _Session.GetAdjustedWithScale();
			_AmplitudeTop = _Session.GetReferenceWithScale();
		}
	}

	public DeviceController GetSession()
	{
		return _Session;
	}

	internal ushort GetSurfaceSize()
	{
		return 100;
	}

	public void SetDarkTheme(bool value)
	{
		_DarkTheme = value;
		if (_LogoPicture != null)
		{
			_LogoPicture.BackColor = Color.Transparent;
			if (_DarkTheme)
			{
				_LogoPicture.Image = ImageResources.GetLogoDark();
				return;
			}
			_LogoPicture.Image = ImageResources.GetLogoLight();
		}
	}

	public bool GetShowGrid()
	{
		return _ShowGrid;
	}

	public void SetShowGrid(bool value)
	{
		_ShowGrid = value;
	}

	public bool GetImageVisible()
	{
		return _ImageVisible;
	}

	public void SetImageVisible(bool value)
	{
		_ImageVisible = value;
	}

	public bool GetTranslucent()
	{
		return _Translucent;
	}

	public void SetTranslucent(bool value)
	{
		_Translucent = value;
	}

	public OpenGLControl GetGlCanvas()
	{
		return _GlControl;
	}

	public bool IsInitialized()
	{
		return _Initialized;
	}

	public string GetInitError()
	{
		return _InitError;
	}

	public bool IsCanvasEnabled()
	{
		return _GlControl != null && _GlControl.ShowDrawTime;
	}

	public void SetCanvasEnabled(bool value)
	{
		if (_GlControl != null)
		{
			_GlControl.ShowDrawTime = value;
		}
	}

	public ViewMode GetViewMode()
	{
		return _ViewMode;
	}

	public void SetViewMode(ViewMode value)
	{
		_ViewMode = value;
		UpdateProjection();
	}

	internal int GetSampleCount()
	{
		return _SampleCount;
	}

	internal void SetSampleCount(int value)
	{
		// Axis values are recomputed only when the count changes: a step of 1/n and an end at -1 +
		// 1/n. So 100 samples give a step of 0.01 and an end of -0.99. The frequency axis runs
		// from x = 0 toward this negative end.
		if (_SampleCount != value)
		{
			_SampleCount = value;
			_AxisStep = (float)(1.0 / _SampleCount);
			_AxisEnd = (float)(-1.0 + _AxisStep);
		}
	}

	internal bool HasView()
	{
		return _HasView;
	}

	internal double GetRangeStart()
	{
		return _AmplitudeBottom;
	}

	internal double GetRangeEnd()
	{
		return _AmplitudeTop;
	}

	public DeviceController.MeasurementSource GetHoldMode()
	{
		return _HoldMode;
	}

	public void SetHoldMode(DeviceController.MeasurementSource value)
	{
		_HoldMode = value;
	}

	public void RefreshSurface()
	{
		if (_HasView && _Buffer != null)
		{
			_Buffer.Clear();
		}
	}

	private void SetView(double startFrequency, double stopFrequency, double amplitudeBottom, double amplitudeTop)
	{
		_StartFrequency = startFrequency;
		_StopFrequency = stopFrequency;
		_AmplitudeBottom = amplitudeBottom;
		_AmplitudeTop = amplitudeTop;
		_HasView = true;
	}

	private void OnOpenGLDraw(object sender, GraphicsCanvas args)
	{
		try
		{
			float axisEnd = _AxisEnd;
			// While no sample count is known, a fixed negative end still gives the grid its width.
			if (_SampleCount == 0)
			{
				axisEnd = -0.9910714f;
			}

			OpenGL gl = _GlControl.GL;
			if (_DarkTheme)
			{
				gl.ClearColor(0f, 0f, 0f, 1f);
			}
			else
			{
				gl.ClearColor(1f, 1f, 0.95f, 1f);
			}
			gl.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
			gl.LoadIdentity();
			gl.Rotate(_Rotation, 0f, 1f, 0f);

			float[] lineColor;
			float[] floorColor;
			if (_DarkTheme)
			{
				lineColor = new float[] { 1f, 1f, 1f, 1f };
				floorColor = new float[] { 0.4f, 0.4f, 0.4f, 1f };
			}
			else
			{
				lineColor = new float[] { 0f, 0f, 0f, 1f };
				floorColor = new float[] { 0.7f, 0.7f, 0.7f, 1f };
			}

			double startFrequency = _StartFrequency;
			double span = _StopFrequency - startFrequency;
			double frequencyStep = 1.0;
			// The grid spacing is chosen from the displayed span. Spans up to 1000 use fixed
			// steps. Above 1000 the step is a power of ten, or five or ten times it.
			if (span <= 1.0)
			{
				frequencyStep = 0.1;
			}
			else if (span <= 10.0)
			{
				frequencyStep = 1.0;
			}
			else if (span <= 100.0)
			{
				frequencyStep = 10.0;
			}
			else if (span <= 500.0)
			{
				frequencyStep = 50.0;
			}
			else if (span <= 1000.0)
			{
				frequencyStep = 100.0;
			}
			else
			{
				// magnitude is the power of ten at or below span/10. For a span of 2500, span/10 =
				// 250, so magnitude = 100; since 2500 ≤ 5000, the step is 500.
				double magnitude = Math.Pow(10.0, Math.Floor(Math.Log10(span / 10.0)));
				if (span <= 10.0 * magnitude)
				{
					frequencyStep = magnitude;
				}
				else if (span <= 50.0 * magnitude)
				{
					frequencyStep = 5.0 * magnitude;
				}
				else
				{
					frequencyStep = 10.0 * magnitude;
				}
			}

			// This is the distance from the start to the next multiple of the step. Start 102.3
			// with step 10 gives 110 - 102.3 = 7.7. Start 100 gives exactly 10, which is reset to
			// 0 below so the first line lands on the start.
			double offset = (int)((startFrequency + frequencyStep) / frequencyStep) * frequencyStep - startFrequency;
			// For negative starts, truncation toward zero can push the offset past one step: start
			// -25 with step 10 gives 15. The throw then ends the frame through the catch at the
			// bottom.
			if (offset > frequencyStep * 1.0001)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23453635));
			}
			if (offset == frequencyStep)
			{
				offset = 0.0;
			}

			double amplitudeMajor = 10.0;
			double amplitudeMinor = 1.0;
			// Minor amplitude ticks are 1 unit apart, or 5 once the window exceeds 30. Ticks are
			// fractions of the unit height, so the default -140..50 window gives a major tick
			// every 10/190 ≈ 0.053.
			if (_AmplitudeTop - _AmplitudeBottom > 30.0)
			{
				amplitudeMinor = 5.0;
			}
			double minorTick = amplitudeMinor / (_AmplitudeTop - _AmplitudeBottom);
			double majorTick = amplitudeMajor / (_AmplitudeTop - _AmplitudeBottom);
			double divisions = span / frequencyStep;

			if (_ShowGrid)
			{
				// Two triangles form the floor rectangle from x = 0 to axisEnd and z = 0 to 0.99,
				// at height 0.
				gl.Begin(OpenGL.GL_TRIANGLES);
				AddVertex(gl, floorColor, 0f, 0f, 0f);
				AddVertex(gl, floorColor, axisEnd, 0f, 0f);
				AddVertex(gl, floorColor, axisEnd, 0f, 0.99f);
				AddVertex(gl, floorColor, 0f, 0f, 0f);
				AddVertex(gl, floorColor, 0f, 0f, 0.99f);
				AddVertex(gl, floorColor, axisEnd, 0f, 0.99f);
				gl.End();
			}

			gl.Begin(OpenGL.GL_LINES);
			double gridHeight = 1.0;
			// Non-flat views draw the amplitude axis at the origin, with short minor and longer
			// major ticks, and lay the grid on the floor. The flat view puts the grid at height 1
			// instead.
			if (_ViewMode != ViewMode.Flat)
			{
				gridHeight = 0.0;
				AddVertex(gl, lineColor, 0f, 0f, 0f);
				AddVertex(gl, lineColor, 0f, 1f, 0f);
				for (double y = 0.0; y <= 1.0; y += minorTick)
				{
					AddVertex(gl, lineColor, 0.0, y, -0.005f);
					AddVertex(gl, lineColor, 0.0, y, 0.005f);
				}
				for (double y = 0.0; y <= 1.0; y += majorTick)
				{
					AddVertex(gl, lineColor, 0.0, y, -0.01f);
					AddVertex(gl, lineColor, 0.0, y, 0.01f);
				}
			}
			// Starts at the first multiple of the step and walks toward the negative axis end, one
			// frequency step per line. A span of 2500 with step 500 and axisEnd -0.99 places lines
			// every 0.198.
			for (double x = -(offset / span); x >= axisEnd; x += axisEnd / divisions)
			{
				AddVertex(gl, lineColor, x, gridHeight, 0.0);
				AddVertex(gl, lineColor, x, gridHeight, 0.99f);
			}
			AddVertex(gl, lineColor, axisEnd, gridHeight, 0.0);
			AddVertex(gl, lineColor, axisEnd, gridHeight, 0.99f);
			AddVertex(gl, lineColor, 0.0, gridHeight, 0.0);
			AddVertex(gl, lineColor, 0.0, gridHeight, 0.99f);
			for (double z = 0.0; z <= 0.99f; z += 0.099f)
			{
				AddVertex(gl, lineColor, 0.0, gridHeight, z);
				AddVertex(gl, lineColor, axisEnd, gridHeight, z);
			}
			AddVertex(gl, lineColor, 0.0, gridHeight, 0.99f);
			AddVertex(gl, lineColor, axisEnd, gridHeight, 0.99f);
			gl.End();

			// The font size is the larger of width/120 and height/60, so a 1200×600 control gives
			// 10 either way.
			float fontSize = Width / 120f;
			float heightFontSize = Height / 60f;
			if (heightFontSize > fontSize)
			{
				fontSize = heightFontSize;
			}
			string fontName = ResourceStrings.GetString(23453596);
			int windowX;
			int windowY;

			if (_ViewMode != ViewMode.Flat)
			{
				float labelX;
				float labelStart;
				if (_ViewMode == ViewMode.Perspective)
				{
					labelX = 0.15f;
					labelStart = 0f;
				}
				else if (_ViewMode == ViewMode.Side)
				{
					labelX = 0.07f;
					labelStart = -0.02f;
				}
				else
				{
					labelX = 0.12f;
					labelStart = -0.08f;
				}

				// The first amplitude label is the bottom rounded to a multiple of 10, so -137
				// becomes -140, and each major tick adds 10.
				double amplitudeLabel = Math.Round(_AmplitudeBottom / amplitudeMajor) * amplitudeMajor;
				for (double y = labelStart; y <= 1.0; y += majorTick)
				{
					ProjectToWindow(gl, labelX, y, -0.01f, out windowX, out windowY);
					string text = amplitudeLabel.ToString() + ResourceStrings.GetString(23453591);
					gl.DrawText(windowX, windowY, lineColor[0], lineColor[1], lineColor[2], fontName, fontSize, text);
					amplitudeLabel += amplitudeMajor;
				}
			}

			double frequencyFraction = frequencyStep / (_StopFrequency - _StartFrequency);
			double frequencyLabel = _StartFrequency + offset;
			float scale = 1f;
			// Perspective labels start at scale 0.7 and grow by 0.3 × step/span per label, so they
			// are close to full size at the other end of the axis.
			if (_ViewMode == ViewMode.Perspective)
			{
				scale = 0.7f;
			}
			else if (_ViewMode == ViewMode.Flat)
			{
				scale = 0.8f;
			}
			for (double x = -(offset / span); x >= axisEnd; x += axisEnd / divisions)
			{
				if (_ViewMode == ViewMode.Top)
				{
					ProjectToWindow(gl, x + 0.01, -0.05f, -0.07f, out windowX, out windowY);
				}
				else if (_ViewMode == ViewMode.Flat)
				{
					ProjectToWindow(gl, x + 0.01, -0.05f, -0.06, out windowX, out windowY);
				}
				else
				{
					ProjectToWindow(gl, x + 0.01, -0.05f, -0.02, out windowX, out windowY);
				}
				frequencyLabel = Math.Round(frequencyLabel, 1);
				string text = frequencyLabel.ToString() + ResourceStrings.GetString(23453568);
				gl.DrawText(windowX, windowY, lineColor[0], lineColor[1], lineColor[2], fontName, fontSize * scale, text);
				frequencyLabel += frequencyStep;
				if (_ViewMode == ViewMode.Perspective)
				{
					scale += 0.3f * (float)frequencyFraction;
				}
			}

			scale = 1f;
			// Depth positions in steps of 0.1 map to buffer rows 0, 10, 20 and so on, whose
			// timestamp text becomes the label.
			for (double z = 0.0; z <= 1.0; z += 0.1f)
			{
				if (_ViewMode == ViewMode.Flat)
				{
					ProjectToWindow(gl, -1.0, 0.0, z, out windowX, out windowY);
				}
				else
				{
					ProjectToWindow(gl, -1.03f, 0.0, z, out windowX, out windowY);
				}
				int row = (int)(z * 100.0);
				string text = _Buffer.GetTimestampText(row);
				if (_ViewMode == ViewMode.Flat)
				{
					// The flat view pins time labels 16 pixels from the left edge and uses only
					// the projected height.
					gl.DrawText(16, windowY + 4, lineColor[0], lineColor[1], lineColor[2], fontName, fontSize * 0.8f, text);
				}
				else
				{
					gl.DrawText(windowX, windowY, lineColor[0], lineColor[1], lineColor[2], fontName, fontSize * scale, text);
				}
				if (_ViewMode == ViewMode.Perspective || _ViewMode == ViewMode.Side)
				{
					scale -= 0.04f;
				}
			}

			// Drawn after the grid and labels, so translucent surface pixels blend over what is
			// already in the frame. Any exception above abandons the rest of the frame silently.
			DrawSurface(gl);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Colour is set as material rather than vertex colour because lighting is enabled in
	/// OnOpenGLInitialized.
	/// </summary>
	private static void AddVertex(OpenGL gl, float[] color, double x, double y, double z)
	{
		gl.Material(OpenGL.GL_FRONT, OpenGL.GL_AMBIENT_AND_DIFFUSE, color);
		gl.Vertex(x, y, z);
	}

	/// <summary>
	/// Reads the current model view, projection and viewport on every call, projects a scene point
	/// to window pixels and truncates the result to int. It must run after the rotation in
	/// OnOpenGLDraw so that labels follow the camera.
	/// </summary>
	private static void ProjectToWindow(OpenGL gl, double x, double y, double z, out int windowX, out int windowY)
	{
		double[] modelView = new double[16];
		double[] projection = new double[16];
		int[] viewport = new int[4];
		gl.GetDouble(OpenGL.GL_MODELVIEW_MATRIX, modelView);
		gl.GetDouble(OpenGL.GL_PROJECTION_MATRIX, projection);
		gl.GetInteger(OpenGL.GL_VIEWPORT, viewport);

		double[] resultX = new double[1];
		double[] resultY = new double[1];
		double[] resultZ = new double[1];
		gl.Project(x, y, z, modelView, projection, viewport, resultX, resultY, resultZ);
		windowX = (int)resultX[0];
		windowY = (int)resultY[0];
	}

	private void DrawSurface(OpenGL gl)
	{
		if (_SampleCount == 0)
		{
			return;
		}

		gl.Begin(OpenGL.GL_TRIANGLES);
		ushort rowWidth = _Buffer.GetRowWidth();
		// Rows 0 to 98 each pair with the next row, covering 100 rows in depth. Each cell becomes
		// two triangles that share the diagonal from (column, row+1) to (column+1, row).
		for (int row = 0; row < 99; row++)
		{
			for (int column = 0; column < rowWidth - 1; column++)
			{
				AddSurfaceVertex(gl, rowWidth, column, row);
				AddSurfaceVertex(gl, rowWidth, column, row + 1);
				AddSurfaceVertex(gl, rowWidth, column + 1, row);
				AddSurfaceVertex(gl, rowWidth, column, row + 1);
				AddSurfaceVertex(gl, rowWidth, column + 1, row);
				AddSurfaceVertex(gl, rowWidth, column + 1, row + 1);
			}
		}
		gl.End();
	}

	private void AddSurfaceVertex(OpenGL gl, ushort rowWidth, int column, int row)
	{
		// Buffer values are divided by 100, so a value of 100 reaches height 1. x runs from 0
		// toward -1 as the column grows, and z from 0 toward 1 as the row grows.
		float level = _Buffer.GetValue(column, row) / 100f;
		gl.Material(OpenGL.GL_FRONT, OpenGL.GL_AMBIENT_AND_DIFFUSE, GetSurfaceColor(level));
		gl.Vertex(-(float)column / rowWidth, level, row / 100f);
	}

	/// <summary>
	/// Colours by height band over a 0.2 grey base: 0.7 gives (0.7, 0.2, 0.2), 0.45 gives (0.3,
	/// 0.95, 0.2) and 0.1 gives (0.2, 0.2, 1.0). The 0.7 alpha in translucent mode relies on the
	/// blending enabled in OnOpenGLInitialized.
	/// </summary>
	private float[] GetSurfaceColor(float level)
	{
		float[] color = new float[4];
		color[0] = 0.2f;
		color[1] = 0.2f;
		color[2] = 0.2f;
		if (_Translucent)
		{
			color[3] = 0.7f;
		}
		else
		{
			color[3] = 1f;
		}

		if (level > 0.5f)
		{
			color[0] = level;
		}
		else if (level > 0.4f)
		{
			color[0] = 0.3f;
			color[1] = level + 0.5f;
		}
		else if (level > 0.3f)
		{
			color[1] = level + 0.6f;
		}
		else if (level > 0.2f)
		{
			color[1] = 0.3f;
			color[2] = level + 0.8f;
		}
		else
		{
			color[2] = level + 0.9f;
		}
		return color;
	}

	/// <summary>
	/// Runs once the GL context exists. It sets one white light, smooth shading, depth testing,
	/// smoothed lines and alpha blending, which the translucent surface colours need.
	/// </summary>
	private void OnOpenGLInitialized(object sender, EventArgs e)
	{
		OpenGL gl = _GlControl.GL;
		gl.ClearColor(0f, 0f, 0f, 0f);

		float[] lightColor = new float[] { 1f, 1f, 1f, 0.8f };
		float[] ambientColor = new float[] { 0.5f, 0.5f, 0.5f, 0.8f };
		gl.LightModel(LightModelParameter.Ambient, ambientColor);
		gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_POSITION, lightColor);
		gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_DIFFUSE, lightColor);
		gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_SPECULAR, lightColor);
		gl.ShadeModel(OpenGL.GL_SMOOTH);
		gl.Enable(OpenGL.GL_LIGHTING);
		gl.Enable(OpenGL.GL_LIGHT0);
		gl.Enable(OpenGL.GL_DEPTH_TEST);
		gl.Enable(OpenGL.GL_LINE_SMOOTH);
		gl.Hint(HintTarget.LineSmooth, HintMode.Nicest);
		gl.Enable(OpenGL.GL_BLEND);
		gl.BlendFunc(BlendingSourceFactor.SourceAlpha, BlendingDestinationFactor.OneMinusSourceAlpha);
	}

	private void OnResized(object sender, EventArgs e)
	{
		UpdateProjection();
	}

	/// <summary>
	/// Each view puts its camera in the projection matrix, so OnOpenGLDraw can reset the model view
	/// and apply only its rotation. The aspect stays 1, so the image stretches with the control.
	/// Returns early when the canvas failed to build.
	/// </summary>
	private void UpdateProjection()
	{
		if (_GlControl == null)
		{
			return;
		}

		double aspect = 1.0;
		OpenGL gl = _GlControl.GL;
		switch (_ViewMode)
		{
			case ViewMode.Perspective:
				gl.Viewport(0, 0, Width, Height);
				gl.MatrixMode(OpenGL.GL_PROJECTION);
				gl.LoadIdentity();
				gl.Perspective(60.0, aspect, 0.01, 100.0);
				gl.LookAt(-1.5, 0.44, -0.79, -0.48, 0.37, 0.48, 0.0, 1.0, 0.0);
				gl.MatrixMode(OpenGL.GL_MODELVIEW);
				break;
			case ViewMode.Side:
				gl.Viewport(0, 0, Width, Height);
				gl.MatrixMode(OpenGL.GL_PROJECTION);
				gl.LoadIdentity();
				gl.Perspective(60.0, aspect, 0.01, 100.0);
				gl.LookAt(-0.43, 0.74, -1.41, -0.55, -0.02, 3.4, 0.0, 1.0, 0.0);
				gl.MatrixMode(OpenGL.GL_MODELVIEW);
				break;
			case ViewMode.Top:
				gl.Viewport(0, 0, Width, Height);
				gl.MatrixMode(OpenGL.GL_PROJECTION);
				gl.LoadIdentity();
				gl.Ortho(0.0, -2.0, 0.0, 2.0, 0.0, -2.0);
				gl.Rotate(-35.264f, 1f, 0f, 0f);
				gl.Rotate(-45f, 0f, 1f, 0f);
				gl.Translate(0.59, 0.02, 1.1);
				gl.MatrixMode(OpenGL.GL_MODELVIEW);
				break;
			case ViewMode.Flat:
				gl.Viewport(-5, 0, Width, Height);
				gl.MatrixMode(OpenGL.GL_PROJECTION);
				gl.LoadIdentity();
				gl.Ortho(0.049f, -0.997f, -0.1f, 1.1f, 1.1f, -0.1f);
				gl.Rotate(-90f, 1f, 0f, 0f);
				gl.Translate(-0.0064, 0.0, 0.0);
				gl.MatrixMode(OpenGL.GL_MODELVIEW);
				break;
		}
		Invalidate();
	}

	public void SelectPerspectiveView()
	{
		_ViewMode = ViewMode.Perspective;
		UpdateProjection();
	}

	public void SelectSideView()
	{
		_ViewMode = ViewMode.Side;
		UpdateProjection();
	}

	public void SelectTopView()
	{
		_ViewMode = ViewMode.Top;
		UpdateProjection();
	}

	public void SelectFlatView()
	{
		_ViewMode = ViewMode.Flat;
		UpdateProjection();
	}

	private void OnPaint(object sender, PaintEventArgs e)
	{
		_LogoPicture.Visible = GetImageVisible();
		if (GetImageVisible())
		{
			if (_ViewMode == ViewMode.Flat)
			{
				_LogoPicture.Width = Width / 5;
				_LogoPicture.Location = new Point(2 * Width / 5, 0);
			}
			else
			{
				_LogoPicture.Width = Width / 3;
				_LogoPicture.Location = new Point(Width / 3, 0);
			}
			// Keeps the image's aspect ratio: a 300-pixel-wide logo from a 200×50 image gets a
			// height of 75.
			_LogoPicture.Height = (int)((double)_LogoPicture.Width * _LogoPicture.Image.Height / _LogoPicture.Image.Width);
		}
	}

	/// <summary>
	/// Does nothing until the secondary trace holds a sample. In max-hold mode it starts from the
	/// newest row of the hold history, building that history first when it is empty; in other modes
	/// it starts from index.
	/// </summary>
	public void LoadSamples(SampleHistory history, uint index, bool highlight)
	{
		if (_Session.GetSecondaryTrace().GetNextVersion() == 0u)
		{
			return;
		}

		_HoldHistory = history;
		uint position;
		SetSampleCount(_Session.GetSecondaryTrace().GetSample(0u).GetPointCount());
		if (GetHoldMode() == DeviceController.MeasurementSource.MaxHold)
		{
			if (_HoldHistory.GetNextVersion() == 0u && _Session.GetSecondaryTrace().GetMaximum() != null)
			{
				BuildMaxHold();
			}
			if (_HoldHistory.GetNextVersion() == 0u)
			{
				return;
			}
			position = _HoldHistory.GetNextVersion() - 1u;
		}
		else
		{
			position = index;
		}

		SetView(_Session.GetStartFrequency(), _Session.GetStopFrequency(), _Session.GetAdjustedWithScale(), _Session.GetReferenceWithScale());

		// Takes at most min(100, position) samples, walking downward from position. Position 250
		// adds samples 250 to 151, position 5 adds 5 to 1, and position 0 adds none.
		uint count = 100u;
		if (count > position)
		{
			count = position;
		}
		for (int remaining = (int)count; remaining > 0; remaining--)
		{
			Sample sample;
			if (GetHoldMode() == DeviceController.MeasurementSource.MaxHold)
			{
				sample = _HoldHistory.GetSample(position);
			}
			else
			{
				sample = _Session.GetSecondaryTrace().GetSample(position);
			}
			if (sample != null)
			{
				_Buffer.AddSample(sample, highlight);
			}
			position--;
		}
		_Buffer.CommitPending();
	}

	/// <summary>
	/// Row r gets each point's maximum over trace samples 0 up to a cutoff that grows by one per
	/// row. With 250 samples the cutoffs run from 150 to 249, and with 30 samples from 0 to 29.
	/// Fewer than 5 samples leave the history empty.
	/// </summary>
	private void BuildMaxHold()
	{
		_HoldHistory.Reset();
		SampleHistory trace = _Session.GetSecondaryTrace();
		if (trace == null || trace.GetNextVersion() < 5u)
		{
			return;
		}

		ushort pointCount = trace.GetSample(0u).GetPointCount();
		uint lastSource;
		uint total;
		if (trace.GetNextVersion() < 100u)
		{
			lastSource = 0u;
			total = trace.GetNextVersion();
		}
		else
		{
			lastSource = trace.GetNextVersion() - 100u;
			total = 100u;
		}

		for (ushort row = 0; row < total; row++)
		{
			Sample first = trace.GetSample(0u);
			_HoldHistory.Add(new Sample(first.GetStartFrequency(), first.GetStepFrequency(), first.GetPointCount()));
			for (ushort source = 0; source <= lastSource; source++)
			{
				for (ushort point = 0; point < pointCount; point++)
				{
					if (trace.GetSample(source).GetAmplitude(point, null, false) > _HoldHistory.GetSample(row).GetAmplitude(point, null, false))
					{
						_HoldHistory.GetSample(row).SetAmplitude(point, trace.GetSample(source).GetAmplitude(point, null, false));
					}
				}
			}
			lastSource++;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the GL canvas that fills the control, renders into a frame buffer object and is
	/// redrawn on a timer that raises OpenGLDraw. It also wires the canvas's initialise, draw and
	/// resize events and the control's Paint, so it must run before anything touches _GlControl.
	/// </summary>
	private void InitializeComponent()
	{
		_GlControl = new OpenGLControl();
		((ISupportInitialize)_GlControl).BeginInit();
		SuspendLayout();
		//
		// _GlControl
		//
		_GlControl.Dock = DockStyle.Fill;
		_GlControl.ShowDrawTime = false;
		_GlControl.Location = new Point(0, 0);
		_GlControl.Name = ResourceStrings.GetString(23453557);
		_GlControl.RenderContextType = SharpGL.RenderContextType.FBO;
		_GlControl.RenderTrigger = RenderMode.TimerBased;
		_GlControl.Size = new Size(624, 391);
		_GlControl.TabIndex = 0;
		_GlControl.OpenGLInitialized += new EventHandler(OnOpenGLInitialized);
		_GlControl.OpenGLDraw += new ObjectEventHandler(OnOpenGLDraw);
		_GlControl.Resized += new EventHandler(OnResized);
		//
		// SurfaceView
		//
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(_GlControl);
		Name = ResourceStrings.GetString(23453537);
		Size = new Size(624, 391);
		Paint += new PaintEventHandler(OnPaint);
		((ISupportInitialize)_GlControl).EndInit();
		ResumeLayout(false);
	}
}
