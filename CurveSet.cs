using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;

/// <summary>
/// Holds 10 rows of 5 markers, one per colour. Rows must be 0–9 and sources 0–4. Every member
/// except the null-checked getters needs CreateCurves to have run first.
/// </summary>
sealed class CurveSet
{
	public Color[] Colors = new Color[5]
	{
		Color.Blue,
		Color.Red,
		Color.Brown,
		Color.DarkGreen,
		Color.Salmon
	};

	public TextMarker[][] Curves;

	public void CreateCurves()
	{
		this.Curves = new TextMarker[10][];
		for (ushort num = 0; num < 10; num = (ushort)(num + 1))
		{
			this.Curves[num] = new TextMarker[5];
			for (int i = 0; i < 5; i++)
			{
				// Markers start disabled, and each label is the 1-based row number, so row 0 shows
				// "1".
				this.Curves[num][i] = new TextMarker(this.Colors[i], 17f, 0.0, 0.0);
				this.Curves[num][i].ZOrder = ZOrder.A_InFront;
				this.Curves[num][i].IsClippedToChartRect = true;
				this.Curves[num][i].GetLine().Style = DashStyle.Solid;
				this.Curves[num][i].IsVisible = false;
				this.Curves[num][i].SetLabel((num + 1).ToString("G"));
				this.Curves[num][i].Location.X = 1000.0;
			}
		}
	}

	/// <summary>
	/// Adds all 50 markers, row by row, including disabled ones.
	/// </summary>
	public void AddCurvesTo(GraphPane context)
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				context.GraphObjList.Add(this.Curves[i][j]);
			}
		}
	}

	public void SetRowValue(ushort row, double value)
	{
		if (this.Curves == null)
		{
			return;
		}
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.Location.X = value;
		}
	}

	public double GetFirstValue(ushort row)
	{
		if (this.Curves != null)
		{
			return this.Curves[(int)row][0].Location.X;
		}
		return 0.0;
	}

	public double GetValueAt(ushort row, DeviceController.MeasurementSource source)
	{
		if (this.Curves != null)
		{
			return this.Curves[(int)row][(int)source].Location.Y;
		}
		return 0.0;
	}

	public void SetValueAt(ushort row, DeviceController.MeasurementSource source, double value)
	{
		// Aligns the target marker with the row's value as read by GetFirstValue before setting
		// its own value and enabling it.
		this.Curves[(int)row][(int)source].Location.X = this.Curves[(int)row][0].Location.X;
		this.Curves[(int)row][(int)source].Location.Y = value;
		this.Curves[(int)row][(int)source].IsVisible = true;
	}

	public void ClearLabels(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetSubLabel(string.Empty);
		}
	}

	public void SetLabelAt(ushort row, DeviceController.MeasurementSource source, string text)
	{
		this.Curves[(int)row][(int)source].SetSubLabel(text);
	}

	public void HideRow(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.IsVisible = false;
		}
	}

	public bool IsAnySelected(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			if (marker.IsVisible)
			{
				return true;
			}
		}
		return false;
	}

	public void ShowRow(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.IsVisible = true;
		}
	}

	/// <summary>
	/// Tests the inverted flag, which only SetRowStyle sets.
	/// </summary>
	public bool HasAnyLabel(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			if (marker.GetIsInverted())
			{
				return true;
			}
		}
		return false;
	}

	public void SetRowStyle(ushort row, ushort order)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetIsInverted(true);
			marker.SetOrder(order);
		}
	}

	public void ClearRowStyle(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetIsInverted(false);
		}
	}

	/// <summary>
	/// Reads marker 0 only, which relies on SetRowStyle giving every marker in the row the same
	/// order.
	/// </summary>
	public ushort GetRowStep(ushort row)
	{
		if (this.Curves != null)
		{
			return this.Curves[(int)row][0].GetOrder();
		}
		return 0;
	}

	/// <summary>
	/// Tests the visible flag, which EnableRowLine and DisableRowLine control.
	/// </summary>
	public bool HasRowStyle(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			if (marker.GetIsVisible())
			{
				return true;
			}
		}
		return false;
	}

	public void EnableRowLine(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetIsVisible(true);
		}
	}

	public void DisableRowLine(ushort row)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetIsVisible(false);
		}
	}

	public void SetRowSpacing(ushort row, double angle)
	{
		TextMarker[] array = this.Curves[(int)row];
		foreach (TextMarker marker in array)
		{
			marker.SetAngle(angle);
		}
	}

	public double GetRowSpacing(ushort row)
	{
		if (this.Curves != null)
		{
			return this.Curves[(int)row][0].GetAngle();
		}
		return 0.0;
	}

	/// <summary>
	/// Only disables the markers; labels, styles, angles and positions stay.
	/// </summary>
	public void ResetAllRows()
	{
		for (ushort num = 0; num < 10; num = (ushort)(num + 1))
		{
			this.HideRow(num);
		}
	}
}
