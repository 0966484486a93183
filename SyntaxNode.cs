using System;
using System.Windows.Forms;

/// <summary>
/// Node element carrying a kind, a rank and a tag text
/// </summary>
internal sealed class SyntaxNode : FileEventArgs
{
	/// <summary>
	/// Rank of this element
	/// </summary>
	private int rank;

	private String tag;

	/// <summary>
	/// Constructor of new element
	/// </summary>
	internal SyntaxNode(String a, bool b, int c, int d, ArchiveEntry g, String s)
		: base(a, b ? ErrorInfo2.SPECIFIC_FIN : ErrorInfo2.SPECIFIC_FPLL)
	{
		// In the base call, b chose the kind: true gives SPECIFIC_FIN and false gives
		// SPECIFIC_FPLL.
		SetErrorCode(c);
		SetMetadata(g);
		rank = d;
		tag = s;
	}

	/// <summary>
	/// Leaves rank at 0 and tag null.
	/// </summary>
	internal SyntaxNode(String text, ErrorInfo2 A) : base( text, A )
	{
	}

	/// <summary>
	/// Empty constructor
	/// </summary>
	internal SyntaxNode()
	   : base()
	{
	}

	/// <summary>
	/// Generate new element of FIN kind
	/// </summary>
	/// <param name="a">Path of the element</param>
	/// <param name="b">Metadata entry of the element</param>
	/// <param name="g">Tag text</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateTextNode(String a, ArchiveEntry b, String g)
	{		
		// The factories build from the empty constructor, so rank stays 0 and only path, source,
		// metadata and tag are set.
		SyntaxNode r = new SyntaxNode();

		r.SetPath(a);
		r.SetSource(ErrorInfo2.SPECIFIC_FIN);
		r.SetMetadata(b);

		// There is no setter for the tag, so the factory writes the private field directly.
		r.tag = g;

		return r;
	}

	/// <summary>
	/// Generate new element of FTI kind
	/// </summary>
	/// <param name="a">Path of the element</param>
	/// <param name="b">Metadata entry of the element</param>
	/// <param name="g">Tag text</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateSymbolNode(String a, ArchiveEntry b, String g)
	{
		SyntaxNode r = new SyntaxNode();

		r.SetPath(a);
		r.SetSource(ErrorInfo2.SPECIFIC_FTI);
		r.SetMetadata(b);

		r.tag = g;

		return r;
	}

	/// <summary>
	/// Generate new element of FPLL kind
	/// </summary>
	/// <param name="a">Path of the element</param>
	/// <param name="b">Metadata entry of the element</param>
	/// <param name="g">Tag text</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateLiteralNode(String a, ArchiveEntry b, String g)
	{		
		SyntaxNode r = new SyntaxNode();

		r.SetPath(a);
		r.SetSource(ErrorInfo2.SPECIFIC_FPLL);
		r.SetMetadata(b);

		r.tag = g;

		return r;
	}

	/// <summary>
	/// Generate new element of negative offset kind
	/// </summary>
	/// <param name="a">Text of the element</param>
	/// <param name="b">Tag text</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateAliasNode(String a, String b)
	{
		// Alias and ref nodes get only the base text and kind; they carry no path or metadata.
		SyntaxNode g = new SyntaxNode(a, ErrorInfo2.OFFSET_NEGATIVE );
		g.tag = b;
		return g;
	}

	/// <summary>
	/// Generate new element of positive offset kind
	/// </summary>
	/// <param name="a">Text of the element</param>
	/// <param name="b">Tag text</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateRefNode(String a, String b)
	{
		SyntaxNode g = new SyntaxNode(a, ErrorInfo2.OFFSET_POSITIVE);
		g.tag = b;
		return g;
	}

	/// <summary>
	/// Generate new element of custom offset kind
	/// </summary>
	/// <param name="a">Path of the element</param>
	/// <param name="b">Metadata entry of the element</param>
	/// <param name="c">Offset value</param>
	/// <param name="d">Length value</param>
	/// <returns>A new initialized element</returns>
	internal static SyntaxNode CreateRangeNode(String a, ArchiveEntry b, long c, long d)
	{		
		// Range nodes get no tag, so GetTag returns null for them.
		SyntaxNode g = new SyntaxNode(a, ErrorInfo2.SPECIFIC_OFFSET_CUSTOM);

		g.SetPath(a);
		g.SetMetadata(b);

		g.SetOffset(c);
		g.SetLength(d);

		return g;
	}

	/// <summary>
	/// Get rank of this element
	/// </summary>
	/// <returns>The rank for this object</returns>
	public int GetRank()
	{
		return rank;
	}

	/// <summary>
	/// Null for nodes built without a tag.
	/// </summary>
	public String GetTag()
	{
		return tag;
	}

}
