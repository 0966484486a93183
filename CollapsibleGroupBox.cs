using System;
using System.Drawing;
using System.Windows.Forms;

//------------------------------------------------------------------------------
#region CollapsibleGroupBox
/// <summary>
/// CollapsibleGroupBox class to handle collapsing and expanding of a group box.
/// </summary>
internal sealed class CollapsibleGroupBox : IDisposable
{

	#region Private Attributes
	//------------------------------------------------------------------------------

	/// <summary>
	/// Actual control associated with this instance.
	/// </summary>
	public GroupBox TargetBox = null;
	private string sExpandedTitle;
	private string sCollapsedTitle;
	private Button ExpCollBtn;
	private Panel OpCloseEventPanel;
	private EventHandler ClickEvent;
	private Size NormalSize;
	private Size NormalSizeMinSize;
	private Size NormalSizeMaxSize;
	private Size CollatpsedSize;
	private Color BackgroundColor = Color.Black;
	private Color ForegroundColor = Color.DarkBlue;
	/// <summary>
	/// When true the box uses the narrow layout with its children hidden (see InitGui); IsCollapsed
	/// returns this field as it stands.
	/// </summary>
	private bool bIsExpanded;
	private System.Drawing.Brush ButtonBrush;
	private System.Drawing.Pen ButtonPen;
	private StringFormat drawFormat = new StringFormat();
	private SolidBrush mTextBrush;
	private bool disposed = false;
	private event EventHandler StateChanged;
	#endregion //Private Attributes
	#region Constructor / Destructor
	//------------------------------------------------------------------------------
	/// <summary>
	/// Constructor for CollapsibleGroupBox.
	/// </summary>
	/// <param name="uiGroupBox">Group box control to manage expand/collapsing.</param>
	public CollapsibleGroupBox(GroupBox uiGroupBox)
	{
		TargetBox = uiGroupBox;
		sExpandedTitle = uiGroupBox.Text;
		sCollapsedTitle = uiGroupBox.Text;

		// Original size and size limits are captured once here and restored on every expand, so
		// limits set on the box later from outside are overwritten.
		NormalSize = uiGroupBox.Size;
		NormalSizeMinSize = uiGroupBox.MinimumSize;
		NormalSizeMaxSize = uiGroupBox.MaximumSize;
		// Collapsed size keeps the original height and a fixed width of 25 pixels, matching the
		// width set in InitGui.
		CollatpsedSize = new Size(25, uiGroupBox.Height);
		#region init events
		ClickEvent = new EventHandler(OnClick);
		OpCloseEventPanel = new Panel();
		OpCloseEventPanel.BackColor = Color.Transparent;
		OpCloseEventPanel.Visible = true; //always keep visible even if groupbox is closed, otherwise no more Event can be invoked
		// Docked to fill so a click anywhere on the narrow box reaches OnClick; its Click handler
		// is attached only while collapsed.
		OpCloseEventPanel.Dock = DockStyle.Fill;
		TargetBox.Controls.Add(OpCloseEventPanel);
		#endregion
		#region init expand/collapse button
		ExpCollBtn = new Button();
		ExpCollBtn.Size = new Size(12, 12);
		ExpCollBtn.FlatStyle = FlatStyle.Flat;
		ExpCollBtn.FlatAppearance.BorderSize = 0;
		ExpCollBtn.Text = String.Empty;
		ExpCollBtn.Visible = true;
		TargetBox.Controls.Add(ExpCollBtn);

		ExpCollBtn.Click += ClickEvent;
		ExpCollBtn.Paint += new PaintEventHandler(OnBtnPaint);
		#endregion

		// The title brush takes the box's ForeColor, replacing the Black default of the field.
		BackgroundColor = TargetBox.ForeColor;
		mTextBrush = new SolidBrush(BackgroundColor);

		// With bIsExpanded still false this applies the normal size, limits and title.
		InitGui();
	}
	#endregion //Constructor / Destructor
	#region Public Methods
	//------------------------------------------------------------------------------
	/// <summary>
	/// Returns the expand/collapse button instance.
	/// </summary>
	/// <returns>Button control instance.</returns>
	public Button GetToggleButton()
	{
		return ExpCollBtn;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Returns the title drawn on the collapsed group box.
	/// </summary>
	/// <returns>Title text string.</returns>
	public string GetTitle()
	{
		return sExpandedTitle;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Sets the title drawn on the collapsed group box.
	/// </summary>
	public void SetTitle(String sTitle)
	{
		sExpandedTitle = sTitle;
		// Only the narrow layout draws this title, so a repaint is needed only then.
		if(bIsExpanded)
			TargetBox.Invalidate();
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Indicates if the group box is collapsed or not.
	/// </summary>
	/// <returns>True if collapsed, false otherwise.</returns>
	public bool IsCollapsed()
	{
		return bIsExpanded;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Sets the collapsing state of the group box.
	/// Use this method rather than modifying the state of the control directly.
	/// </summary>
	/// <param name="bState">True to collapse, false otherwise</param>
	public void SetCollapsed(bool bState)
	{
		// No layout change and no event when the state is already the requested one.
		if(bState != bIsExpanded)
		{
			bIsExpanded = bState;

			InitGui();
			OnStateChanged(new EventArgs());
		}
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Returns the text color used for collapsed title.
	/// </summary>
	/// <returns>Color object.</returns>
	public Color GetTextColor()
	{
		return BackgroundColor;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Sets the foreground (fore) color to be used for the title on collapsed title.
	/// </summary>
	/// <param name="cFore">Color to use for the text.</param>
	public void SetTextColor(Color cFore)
	{
		if(BackgroundColor != cFore)
		{
			BackgroundColor = cFore;
			mTextBrush = new SolidBrush(BackgroundColor);
			
			if(bIsExpanded)
				TargetBox.Invalidate();
		}
	}

	//------------------------------------------------------------------------------
	/// <summary>
	/// Returns the color used for the arrow of the expand/collapse button.
	/// </summary>
	/// <returns>Color object.</returns>
	public Color GetArrowColor()
	{
		return ForegroundColor;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Sets the color to be used for the arrow of the expand/collapse button.
	/// </summary>
	/// <param name="cBack">Color object to use for expand/collapse button.</param>
	public void SetArrowColor(Color cBack)
	{
		if(ForegroundColor != cBack)
		{
			ForegroundColor = cBack;

			//Forces the button to redefine pen and brush
			//next time its Paint() event is called
			ButtonBrush = null;
			ButtonPen = null;
			ExpCollBtn.Invalidate();  
		}

	}
	//------------------------------------------------------------------------------
	#endregion  //Public Methods
	#region Events
	//------------------------------------------------------------------------------
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	public void Dispose()
	{
		DisposeResources(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Releases the drawing objects and child controls created by this instance.
	/// </summary>
	/// <param name="disposing">True when called from Dispose().</param>
	protected void DisposeResources(bool disposing)
	{
		// Calls after the first do nothing.
		if (!disposed)
		{
			if (disposing)
			{
				#region Dispose controls

				if (mTextBrush != null)
				{
					mTextBrush.Dispose();
				}

				if (ButtonPen != null)
				{
					ButtonPen.Dispose();
				}

				if (ButtonBrush != null)
				{
					ButtonBrush.Dispose();
				}

				if (drawFormat != null)
				{
					drawFormat.Dispose();
				}

				if (OpCloseEventPanel != null)
				{
					OpCloseEventPanel.Dispose();
				}

				if (ExpCollBtn != null)
				{
					ExpCollBtn.Dispose();
				}
				#endregion
			}
			// Note disposing has been done.
			disposed = true;
		}
	}
	//------------------------------------------------------------------------------
	/// <summary>
	///  Adds a handler called when collapsing/expanding group box.
	/// </summary>
	/// <param name="handler">Handler to add.</param>
	public void AddStateChanged(EventHandler handler)
	{
		StateChanged += handler;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	///  Removes a handler called when collapsing/expanding group box.
	/// </summary>
	/// <param name="handler">Handler to remove.</param>
	public void RemoveStateChanged(EventHandler handler)
	{
		StateChanged -= handler;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Raises the state changed event.
	/// </summary>
	/// <param name="e">Event arguments.</param>
	protected void OnStateChanged(EventArgs e)
	{
		if (StateChanged != null)
		{
			StateChanged(this, e);
		}
	}
	//------------------------------------------------------------------------------
	#endregion //Events
	#region OnXXX Events
	//------------------------------------------------------------------------------
	/// <summary>
	/// Called when clicking the button or the collapsed control. Generates state changed event.
	/// </summary>
	/// <param name="sender">Event sender.</param>
	/// <param name="e">Event arguments.</param>
	private void OnClick(object sender, EventArgs e)
	{
		// Toggles directly rather than through SetCollapsed, so every click raises the event.
		bIsExpanded = !bIsExpanded;
		InitGui();
		// Focus goes to the box itself, since the focused child may just have been hidden.
		TargetBox.Focus();
		OnStateChanged(new EventArgs());
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Handler for the painting event of the button. Ensures proper colors.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="p"></param>
	private void OnBtnPaint(object sender, PaintEventArgs p)
	{
		// Pen and brush are created together on first paint; SetArrowColor nulls them so they are
		// rebuilt with the new color.
		if(ButtonBrush == null)
		{
			ButtonBrush = new SolidBrush(ForegroundColor);
			ButtonPen = new Pen(ButtonBrush);
		}

		// For the 12x12 button the triangle points are (1,1), (11,6), (1,11) when bIsExpanded is
		// true, and the mirror image otherwise.
		int middlew = ExpCollBtn.Width-1;
		int middleh= ExpCollBtn.Height;

		if (bIsExpanded)
		{
			Point[] point3 = new Point[]{new Point(1,1),new Point(middlew,middleh/2),new Point(1,middleh-1)};
			p.Graphics.FillPolygon(ButtonBrush, point3);
		}
		else
		{
			Point[] myArray = new Point[]{new Point(middlew,1),new Point(1,middleh/2),new Point(middlew,middleh-1)};
			p.Graphics.FillPolygon(ButtonBrush, myArray);
		}
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Parameterless wrapper for method that sets collapsed/expanded state.
	/// </summary>
	private void InitGui()
	{
		if(bIsExpanded)
		{
			// Layout is suspended so size limits, width and child visibility change in one pass.
			TargetBox.SuspendLayout();
			// Min and max both equal the collapsed size, so docking or anchoring cannot stretch
			// the narrow box.
			TargetBox.MinimumSize = CollatpsedSize;
			TargetBox.MaximumSize = CollatpsedSize;
			// Text is cleared because DrawTitle draws the title vertically in this layout.
			TargetBox.Text = String.Empty;
			// Attached here and detached in the other branch; since state changes alternate the
			// two branches, it is never attached twice.
			OpCloseEventPanel.Click += ClickEvent;
			ExpCollBtn.Left = 6;
			ExpCollBtn.Top = 1 ;
			
			// This hides every child, the panel and button included; both are made visible again
			// below.
			for(int i=0 ; i<TargetBox.Controls.Count ; i++)
				TargetBox.Controls[i].Visible = false;
			TargetBox.Width = 25;
			OpCloseEventPanel.Visible = true;
			TargetBox.ResumeLayout(true);
		}
		else
		{
			TargetBox.SuspendLayout();
			TargetBox.MinimumSize = NormalSizeMinSize;
			TargetBox.MaximumSize = NormalSizeMaxSize;
			TargetBox.Text = sCollapsedTitle;
			TargetBox.Width = NormalSize.Width;
			// The button sits two button widths from the right edge: a 200-pixel box with the
			// 12-pixel button gives Left = 176.
			ExpCollBtn.Left = NormalSize.Width - 2 * ExpCollBtn.Width;
			ExpCollBtn.Top = 1 ;
			OpCloseEventPanel.Click -= ClickEvent;
			for(int i=0 ; i<TargetBox.Controls.Count ; i++)
			{
				bool bShow = true;
				Control ctlToShow = TargetBox.Controls[i];
				if(!ctlToShow.Enabled)
				{
					//HACK: A panel can contain several buttons. They are disabled by default, a panel can enable/disable its childs when collapsed.
					try
					{
						// A disabled child stays hidden only when its Tag is the boolean false; a
						// Tag of another type fails the cast, and the child is shown.
						if((ctlToShow.Tag != null) && !((Boolean)ctlToShow.Tag))
						{
							bShow = false;
						}
					}
					catch
					{}
				}
				if (bShow)
				{
					ctlToShow.Visible = true;
				}
			}
			TargetBox.ResumeLayout(true);
		}
		// Forced visible in both layouts, after the loops may have changed it.
		ExpCollBtn.Visible = true;
	}
	//------------------------------------------------------------------------------
	/// <summary>
	/// Paints the text vertically.
	/// </summary>
	/// <param name="g">Graphics object to paint to.</param>
	public void DrawTitle(Graphics g)
	{
		// Draws nothing in the normal layout, where the group box shows its own Text.
		if(bIsExpanded)
		{
			drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;
			// Text starts at x = 3, 8 pixels below the button, and runs down the 25-pixel strip.
			g.DrawString(sExpandedTitle, TargetBox.Font, mTextBrush, 3 ,ExpCollBtn.Bottom + 8, drawFormat);
		}
	}
	//------------------------------------------------------------------------------
	#endregion //OnXXX Events
}
//------------------------------------------------------------------------------
#endregion //CollapsibleGroupBox
//------------------------------------------------------------------------------
//end of file
//------------------------------------------------------------------------------
