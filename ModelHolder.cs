/*
 * Holds one RendererBase reference, set at construction and replaceable later; the field is hidden
 * from the debugger's variable views.
 */
using System.Diagnostics;

internal sealed class ModelHolder
{
	public ModelHolder(RendererBase PRct)
	{
		this.SetModel(PRct);
	}

	public RendererBase GetModel()
	{
		return this.model;
	}

	public void SetModel(RendererBase PRct)
	{
		this.model = PRct;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RendererBase model;
}
