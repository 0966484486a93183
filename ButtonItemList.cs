using System;
using System.Collections.Generic;

/// <summary>
/// A list of Measurement items. Copying builds a new Measurement from each item instead of adding
/// the same references.
/// </summary>
internal sealed class ButtonItemList : List<Measurement>, ICloneable
{
    public ButtonItemList()
    {
    }

    public ButtonItemList(ButtonItemList rhs)
    {
        foreach (var itemPos in rhs)
        {
            this.Add(new Measurement(itemPos));
        }
    }

    /// <summary>
    /// Explicit, so callers get the typed Copy unless they go through ICloneable.
    /// </summary>
    object ICloneable.Clone()
    {
        return Copy();
    }

    public ButtonItemList Copy()
    {
        return new ButtonItemList(this);
    }

    /// <summary>
    /// IndexerName gives this indexer the emitted name SafeItem. It hides the List indexer only
    /// when the list is typed as ButtonItemList; access through List&lt;Measurement&gt; or IList
    /// still uses the base indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("SafeItem")]
    public Measurement this[int index]
    {
        get
        {
            // A read outside 0 to Count - 1, including any read on an empty list, returns new
            // Measurement(false) instead of throwing. Writes still go to the base indexer.
            if ((index < 0) || (index >= this.Count))
            {
                return new Measurement(false);
            }
            else
            {
                return base[index];
            }
        }
        set
        {
            base[index] = value;
        }
    }
}
