/*
 * Hands out plot colours and ZedGraph symbol types by cycling through two fixed ten-entry tables,
 * each with its own cursor. The static NextColor and NextSymbol calls all go through one shared
 * instance that is created on first use, so their cursors advance across every caller; separately
 * constructed instances keep their own cursors.
 */
using System.Drawing;

public sealed class ColorSymbolRotator
{
	public static readonly Color[] Colors = new Color[]
	{
		Color.Red,
		Color.Blue,
		Color.Green,
		Color.Purple,
		Color.Cyan,
		Color.Pink,
		Color.LightBlue,
		Color.PaleVioletRed,
		Color.SeaGreen,
		Color.Yellow
	};

	public static readonly ZedGraph.SymbolType[] Symbols = new ZedGraph.SymbolType[]
	{
		ZedGraph.SymbolType.Circle,
		ZedGraph.SymbolType.Diamond,
		ZedGraph.SymbolType.Plus,
		ZedGraph.SymbolType.Square,
		ZedGraph.SymbolType.Star,
		ZedGraph.SymbolType.Triangle,
		ZedGraph.SymbolType.TriangleDown,
		ZedGraph.SymbolType.XCross,
		ZedGraph.SymbolType.HDash,
		ZedGraph.SymbolType.VDash
	};

	private static ColorSymbolRotator instance;

	protected int colorIndex;

	protected int symbolIndex;

	public ColorSymbolRotator()
	{
	}

	public Color GetNextColor()
	{
		return ColorSymbolRotator.Colors[this.NextColorIndex()];
	}

	public int NextColorIndex()
	{
		// The wrap happens before reading rather than after: with colorIndex at 10 the call resets
		// it to 0 and returns 0, leaving 1 for the next call.
		if (this.colorIndex >= ColorSymbolRotator.Colors.Length)
		{
			this.colorIndex = 0;
		}
		return this.colorIndex++;
	}

	/// <summary>
	/// The value is stored unchecked, and any value at or past the table length restarts at 0 on
	/// the next call.
	/// </summary>
	public void SetColorIndex(int index)
	{
		this.colorIndex = index;
	}

	public ZedGraph.SymbolType GetNextSymbol()
	{
		return ColorSymbolRotator.Symbols[this.NextSymbolIndex()];
	}

	public int NextSymbolIndex()
	{
		if (this.symbolIndex >= ColorSymbolRotator.Symbols.Length)
		{
			this.symbolIndex = 0;
		}
		return this.symbolIndex++;
	}

	public void SetSymbolIndex(int index)
	{
		this.symbolIndex = index;
	}

	public static ColorSymbolRotator GetInstance()
	{
		if (ColorSymbolRotator.instance == null)
		{
			ColorSymbolRotator.instance = new ColorSymbolRotator();
		}
		return ColorSymbolRotator.instance;
	}

	public static Color NextColor()
	{
		return ColorSymbolRotator.GetInstance().GetNextColor();
	}

	public static ZedGraph.SymbolType NextSymbol()
	{
		return ColorSymbolRotator.GetInstance().GetNextSymbol();
	}
}
