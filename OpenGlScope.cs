using System;
using SharpGL;

/// <summary>
/// Compiles the drawing of a renderable object into an OpenGL display list
/// so it can be drawn again later
/// </summary>
internal sealed class OpenGlScope
{
	#region Definitions and properties
	/// <summary>
	/// Display list holding the compiled drawing
	/// </summary>
	private GlHelper mfcDisplayList;

	/// <summary>
	/// Flag that indicates if the display list is currently initialized
	/// </summary>
	private bool mfvInitialized;
	#endregion

	#region Constructors
	/// <summary>
	/// Default constructor
	/// </summary>
	public OpenGlScope() : base()
	{
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Compiles the given renderable object into a new display list
	/// <param name="glContainer">OpenGL device on which to draw</param>
	/// <param name="aoRenderable">Object that draws the content to compile</param>
	/// </summary>
	public void Initialize(OpenGL glContainer, IGLRenderable aoRenderable)
	{
		// Nothing to do if already initialized
		if (mfvInitialized)
			return;

		// Release a previous display list if any
		if (mfcDisplayList != null)
			mfcDisplayList.Delete(glContainer);

		// A new helper is created for every compile, after any earlier list has been released
		// above.
		mfcDisplayList = new GlHelper();

		mfcDisplayList.Create(glContainer);
		// The renderable draws between this call and the one after it, so its commands go into the
		// list. The order of these calls must stay as it is.
		mfcDisplayList.NewList(glContainer, GlHelper.GlState.Compile);

		aoRenderable.Render(glContainer, DrawPhase.Default);

		mfcDisplayList.EndList(glContainer);
		// This is set only after the list is complete, so a throw while compiling leaves the scope
		// uninitialized and Draw does nothing.
		mfvInitialized = true;
	}

	/// <summary>
	/// Draws the compiled display list
	/// <param name="glContainer">OpenGL device on which to draw</param>
	/// </summary>
	public void Draw(OpenGL glContainer)
	{
		// Nothing to do if not initialized
		if (mfvInitialized)
		{
			mfcDisplayList.Call(glContainer);
		}
	}

	/// <summary>
	/// Releases the display list
	/// <param name="glContainer">OpenGL device on which to draw</param>
	/// </summary>
	public void Shutdown(OpenGL glContainer)
	{
		// Nothing to do if not initialized
		if (mfvInitialized)
		{
			mfcDisplayList.Delete(glContainer);
			// Clearing the flag lets a later Initialize compile again, since Initialize returns
			// early while it is true.
			mfvInitialized = false;
		}
	}
	
	/// <summary>
	/// Returns TRUE if the display list is currently initialized.
	/// </summary>
	public bool IsReady( )
	{
		return mfvInitialized;
	}
	#endregion

}
