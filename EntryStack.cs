using System;

/// <summary>
/// List of elements used as a stack
/// </summary>
public sealed class EntryStack : System.Collections.Generic.List<ScaleState>, System.ICloneable
{
	/// <summary>
	/// Default constructor of an empty list
	/// </summary>
	public EntryStack()
	   : base()
	{
	}

	/// <summary>
	/// Copy constructor of a list of elements
	/// </summary>
	public EntryStack(EntryStack a) : base()
	{
		// Each element goes through ScaleState's constructor, so the new list does not hold the
		// same references as a.
		foreach (ScaleState x in a ) 
			Add(new ScaleState(x));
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
	public EntryStack DeepCopy()
	{
		return new EntryStack(this);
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
	public ScaleState Push(RenderContext frequencyMHzA, ScaleState.StateType typeA)
	{
		ScaleState x = new ScaleState( frequencyMHzA, typeA );
		Add( x );
		return x;
	}

	/// <summary>
	/// Add a new element to this list
	/// </summary>
	/// <param name="a">New element object</param>
	public ScaleState Push(ScaleState a)
	{
		Add(a);
		return a;
	}

	/// <summary>
	/// Remove the last element in the list
	/// </summary>
	/// <param name="a">Context passed to the removed element</param>
	public ScaleState Pop(RenderContext a)
	{
		if (IsEmpty() == false)
		{
			// The end of the list is the top of the stack.
			ScaleState g = base[Count - 1];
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
	public ScaleState RemoveFirst( RenderContext frequencyMHzA )
	{
  	  // The whole list is cleared, but only the first element receives the context call.
  	  if( IsEmpty() == false )
      {
		ScaleState g = this[0];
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
	public ScaleState Peek()
	{
		if (IsEmpty() == false)
		{
			return base[Count - 1];
		}

		return null;
	}

}
