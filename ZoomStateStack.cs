using System;
using ZedGraph;

/// <summary>
/// List of elements used as a stack
/// </summary>
public sealed class ZoomStateStack : System.Collections.Generic.List<ZoomState>, System.ICloneable
{
	/// <summary>
	/// Default constructor of an empty list
	/// </summary>
	public ZoomStateStack()
	   : base()
	{
	}

	/// <summary>
	/// Copy constructor of a list of elements
	/// </summary>
	public ZoomStateStack(ZoomStateStack a) : base()
	{
		// Each element goes through ZoomState's constructor, so the new list does not hold the
		// same references as a.
		foreach (ZoomState x in a ) 
			Add(new ZoomState(x));
	}

	/// <summary>
	/// Clone function required to support serialization
	/// </summary>
	/// <returns>New copy of object</returns>
	Object System.ICloneable.Clone()
	{
		return DeepCopy();
	}

	/// <summary>
	/// Clone function required to support serialization
	/// </summary>
	/// <returns>New copy of object</returns>
	public ZoomStateStack DeepCopy()
	{
		return new ZoomStateStack(this);
	}

	/// <summary>
	/// Check if current list is empty 
	/// </summary>
	/// <returns>True if list has no elements</returns>
	public bool IsEmpty()
	{
		return (this.Count == 0);
	}

	/// <summary>
	/// Builds the element from the context and kind, then puts it on top.
	/// </summary>
	public ZoomState Push(GraphPane frequencyMHzA, ZoomState.StateType typeA)
	{
		ZoomState x = new ZoomState( frequencyMHzA, typeA );
		Add( x );
		return x;
	}

	/// <summary>
	/// Add a new element to this list
	/// </summary>
	/// <param name="a">New element object</param>
	public ZoomState Push(ZoomState a)
	{
		Add(a);
		return a;
	}

	/// <summary>
	/// Remove the last element in the list
	/// </summary>
	/// <param name="a">Context passed to the removed element</param>
	public ZoomState Pop(GraphPane a)
	{
		if (IsEmpty() == false)
		{
			// The end of the list is the top of the stack.
			ZoomState g = base[Count - 1];
			RemoveAt(Count - 1);
			// The context is handed to the element only after it has left the list.
			g.ApplyState(a);

			return g;
		}
		return null;
	}

	/// <summary>
	/// Clear the list, returning the element that was first
	/// </summary>
	/// <param name="frequencyMHzA">Context passed to the returned element</param>
	public ZoomState RemoveFirst( GraphPane frequencyMHzA )
	{
  	  // The whole list is cleared, but only the first element receives the context call.
  	  if( IsEmpty() == false )
      {
		ZoomState g = this[0];
		Clear();
		g.ApplyState( frequencyMHzA );
		
		return g;
      }
	  return null;
	}

	/// <summary>
	/// Return the last element in this list
	/// </summary>
	/// <returns>Last element, it returns null if list has no elements</returns>
	public ZoomState Peek()
	{
		if (IsEmpty() == false)
		{
			return base[Count - 1];
		}

		return null;
	}

}
