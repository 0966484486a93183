// Stand-in for the toggle-switch library's control (the library is not served). It keeps its
// checked state, toggles on click and paints through its renderer; only what the tree calls.
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A toggle switch: a button that sits at the right end when checked, showing the left field, and at
/// the left end when unchecked, showing the right field.
/// </summary>
public class AlignmentKinds : Control
{
	public enum ButtonShape { Custom1 }

	/// <summary>
	/// Placement of a field's text or image: Near is next to the button, Far away from it.
	/// </summary>
	public enum ContentAlignment2 { Near, Center, Far }

	public enum Alignment { Left, Center, Right }

	private RendererBase renderer;
	private bool isChecked;

	public AlignmentKinds()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		LeftFont = RightFont = DefaultFont;
		LeftForeColor = RightForeColor = Color.Black;
		GrayWhenDisabled = true;
	}

	public event EventHandler CheckedChanged;

	public bool Checked
	{
		get { return isChecked; }
		set
		{
			if (value == isChecked) { return; }
			isChecked = value;
			UpdateButtonPosition();
			CheckedChanged?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}
	}

	public ButtonShape ShapeStyle { get; set; }
	public bool ShowFocusRectangle { get; set; }
	public bool GrayWhenDisabled { get; set; }

	public Image LeftImage { get; set; }
	public string LeftText { get; set; }
	public Font LeftFont { get; set; }
	public Color LeftForeColor { get; set; }
	public ContentAlignment2 LeftAlignment { get; set; }
	public bool LeftImageResize { get; set; }

	public Image RightImage { get; set; }
	public string RightText { get; set; }
	public Font RightFont { get; set; }
	public Color RightForeColor { get; set; }
	public ContentAlignment2 RightAlignment { get; set; }
	public bool RightImageResize { get; set; }

	/// <summary>
	/// Drawn on the button in both states; otherwise OnButtonImage when checked, OffButtonImage when not.
	/// </summary>
	public Image ButtonImage { get; set; }
	public Alignment ButtonAlignment { get; set; }
	public bool ButtonScaleImage { get; set; }
	public Image OnButtonImage { get; set; }
	public Alignment OnButtonAlignment { get; set; }
	public bool OnButtonScaleImage { get; set; }
	public Image OffButtonImage { get; set; }
	public Alignment OffButtonAlignment { get; set; }
	public bool OffButtonScaleImage { get; set; }

	/// <summary>
	/// The X of the button's left edge.
	/// </summary>
	public int ButtonPosition { get; private set; }

	public bool IsPressed { get; private set; }
	public bool IsHovered { get; private set; }
	public bool IsLeftPressed { get; private set; }
	public bool IsLeftHovered { get; private set; }
	public bool IsRightPressed { get; private set; }
	public bool IsRightHovered { get; private set; }

	/// <summary>
	/// The button is at the left end.
	/// </summary>
	public bool FormRightToLeft { get { return ButtonPosition <= 0; } }

	/// <summary>
	/// The button is at the right end.
	/// </summary>
	public bool ShowButtonMaximum { get { return ButtonPosition >= GetButtonTravel(); } }

	public void ApplyRenderer(RendererBase value)
	{
		renderer = value;
		renderer.owner = this;
		UpdateButtonPosition();
		Invalidate();
	}

	private int GetButtonTravel()
	{
		return renderer == null ? 0 : Width - renderer.GetKnobDiameter();
	}

	private void UpdateButtonPosition()
	{
		ButtonPosition = isChecked ? GetButtonTravel() : 0;
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		UpdateButtonPosition();
		base.OnSizeChanged(e);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		if (renderer == null) { return; }
		Graphics g = e.Graphics;
		renderer.DrawBackground(g, ClientRectangle);
		Rectangle button = renderer.GetDefaultBounds();
		int fieldWidth = Width - button.Width;
		if (button.X > 0) { renderer.DrawLeftSide(g, new Rectangle(0, 0, button.X, Height), fieldWidth); }
		if (button.Right < Width) { renderer.DrawRightSide(g, new Rectangle(button.Right, 0, Width - button.Right, Height), fieldWidth); }
		renderer.DrawContent(g, button);
	}

	protected override void OnClick(EventArgs e)
	{
		Checked = !Checked;
		base.OnClick(e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		SetMouseState(e.Location, IsPressed || IsLeftPressed || IsRightPressed);
		base.OnMouseMove(e);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		SetMouseState(e.Location, true);
		base.OnMouseDown(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		SetMouseState(e.Location, false);
		base.OnMouseUp(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		IsHovered = IsLeftHovered = IsRightHovered = false;
		Invalidate();
		base.OnMouseLeave(e);
	}

	private void SetMouseState(Point p, bool down)
	{
		if (renderer == null) { return; }
		Rectangle button = renderer.GetDefaultBounds();
		IsHovered = button.Contains(p);
		IsLeftHovered = !IsHovered && p.X < button.X;
		IsRightHovered = !IsHovered && p.X >= button.Right;
		IsPressed = down && IsHovered;
		IsLeftPressed = down && IsLeftHovered;
		IsRightPressed = down && IsRightHovered;
		Invalidate();
	}
}
