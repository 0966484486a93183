/*
 * Shows one captured record from the bound device controller on a ZedGraph chart inside a user
 * control. The record's channel trace, its bit trace and, when it has a code type, its decoded
 * values and symbols are drawn as stacked rows. Redraw is the central path: it clears the pane,
 * computes the row offsets, adds the curves, info label and stored markers, then optionally resets
 * the zoom and sets up the time axis. BindSession and BindSelector supply the device and settings
 * panel that every drawing step reads, so they must run before any redraw while records exist. The
 * realTime flag switches X values from sample indices to seconds by dividing by the record's
 * sample rate. Status text, decoder choice and reset requests leave the control through three
 * events whose handler lists are updated lock-free.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZedGraph;

/// <summary>
/// Redraw, the theme, real-time and index-change handlers, and the context-menu actions all share
/// the pane, the bound device and settings, and the realTime and darkTheme flags held here.
/// </summary>
internal sealed class SignalPlotControl : UserControl{
	private ZedGraphControl graph = new ZedGraphControl();
	private DecoderList decoders = new DecoderList();
	private EntryPromptDialog markerDialog = new EntryPromptDialog();
	private TextObj infoLabel;
	/// <summary>
	/// Mouse position captured when the context menu opens, so a later "add marker" click places
	/// the marker where the menu was opened.
	/// </summary>
	private Point menuPoint = new Point(0, 0);
	/// <summary>
	/// Text of the last clicked decoder menu item; RunExternalDecoder uses it to look up the
	/// runner.
	/// </summary>
	private string selectedDecoder = string.Empty;
	private bool darkTheme;
	private bool realTime;
	/// <summary>
	/// Vertical baselines filled by ComputeRowOffsets: 0 symbol boxes, 1 value boxes, 2 value step
	/// line, 3 bit trace, 4 channel trace; -1 marks a row that is not drawn.
	/// </summary>
	private float[] rowOffsets = new float[5];
	private DeviceController device;
	private SnifferSettingsPanel settings;
	private string recordText = string.Empty;
	private string headerText = string.Empty;
	private EventHandler resetRequested;
	private EventHandler decoderSelected;
	private EventHandler statusRaised;
	private IContainer components;

	public SignalPlotControl(){
		InitializeComponent();
	}

	public void SetRealTimeFlag(bool value){
		realTime = value;
	}

	/// <summary>
	/// Stores the text and also writes it onto the currently selected record, so it follows that
	/// record; the title changes only when such a record exists.
	/// </summary>
	public void SetRecordText(string value){
		recordText = value;
		ushort channel = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(channel);
		if (record != null){
			record.SetDescription(recordText);
			UpdateTitle();
		}
	}

	public string GetDetailText(){
		return recordText;
	}

	public void SetHeaderText(string value){
		headerText = value;
		UpdateTitle();
	}

	private void UpdateTitle(){
		graph.GraphPane.Title.Text = headerText + Environment.NewLine + recordText;
	}

	/// <summary>
	/// Hold changes trigger a full redraw, and messages from the shared CodeRecord log are
	/// forwarded as status events.
	/// </summary>
	public void BindSession(DeviceController controller){
		device = controller;
		device.AddHoldChanged(OnHoldChanged);
		CodeRecord.GetLog().AddLogHandler(OnMessage);
	}

	public void BindSelector(SnifferSettingsPanel panel){
		settings = panel;
		settings.AddIndexChanged(OnIndexChanged);
	}

	/// <summary>
	/// Lock-free add: the combined list is written only if the field still holds the list it was
	/// built from, otherwise the loop rebuilds from the newer value, so concurrent adds are not
	/// lost.
	/// </summary>
	public void AddResetRequested(EventHandler handler){
		EventHandler current;
		EventHandler previous = resetRequested;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Combine(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref resetRequested, combined, current);
		}
		while (previous != current);
	}

	public void RemoveResetRequested(EventHandler handler){
		EventHandler current;
		EventHandler previous = resetRequested;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Remove(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref resetRequested, combined, current);
		}
		while (previous != current);
	}

	/// <summary>
	/// Copying to a local keeps a concurrent removal between the null check and the call from
	/// leaving nothing to invoke.
	/// </summary>
	private void OnResetRequested(EventArgs e){
		EventHandler handler = resetRequested;
		handler?.Invoke(this, e);
	}

	public void AddDecoderSelected(EventHandler handler){
		EventHandler current;
		EventHandler previous = decoderSelected;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Combine(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref decoderSelected, combined, current);
		}
		while (previous != current);
	}

	public void RemoveDecoderSelected(EventHandler handler){
		EventHandler current;
		EventHandler previous = decoderSelected;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Remove(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref decoderSelected, combined, current);
		}
		while (previous != current);
	}

	private void OnDecoderSelected(EventArgs e){
		EventHandler handler = decoderSelected;
		handler?.Invoke(this, e);
	}

	public void AddStatusRaised(EventHandler handler){
		EventHandler current;
		EventHandler previous = statusRaised;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Combine(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref statusRaised, combined, current);
		}
		while (previous != current);
	}

	public void RemoveStatusRaised(EventHandler handler){
		EventHandler current;
		EventHandler previous = statusRaised;
		do{
			current = previous;
			EventHandler combined = (EventHandler)Delegate.Remove(current, handler);
			previous = System.Threading.Interlocked.CompareExchange(ref statusRaised, combined, current);
		}
		while (previous != current);
	}

	/// <summary>
	/// Handlers receive the TextEventArgs typed as EventArgs and must cast it to read the text.
	/// </summary>
	private void OnStatusRaised(TextEventArgs e){
		EventHandler handler = statusRaised;
		handler?.Invoke(this, e);
	}

	/// <summary>
	/// Intended to run after binding; any exception is reported as a status event instead of being
	/// thrown.
	/// </summary>
	public void InitializeGraph(){
		try{
			GraphPane pane = graph.GraphPane;
			pane.Legend.IsVisible = false;
			pane.XAxis.Title.Text = ResourceStrings.GetString(23383669);
			pane.XAxis.Scale.Max = 32768.0;
			pane.XAxis.MajorGrid.IsVisible = true;
			pane.XAxis.MinorGrid.IsVisible = true;
			pane.XAxis.Type = ZedGraph.AxisType.Linear;
			pane.XAxis.MajorGrid.DashOff = 0f;
			pane.XAxis.MajorGrid.DashOn = 0f;
			pane.YAxis.Title.IsVisible = false;
			pane.YAxis.Type = ZedGraph.AxisType.Linear;
			pane.YAxis.Scale.Align = AlignP.Inside;
			pane.YAxis.MajorGrid.IsZeroLine = false;
			pane.YAxis.Scale.Min = 0.0;
			pane.YAxis.Scale.Max = 10.0;
			pane.XAxis.Scale.Min = 0.0;
			pane.XAxis.Scale.Max = 1000.0;
			graph.IsShowPointValues = true;
			graph.Dock = DockStyle.Fill;
			graph.ContextMenuBuilder += OnContextMenuBuilding;
			// Builds the hover text: the curve label's part before a tab, then the point's X,
			// then, when the label has a second tab-separated part, Y minus that reference. A
			// point at Y 2.6 on a curve whose label carries 1.6 shows 1.0, its level within the
			// row.
			graph.PointValueEvent += delegate (ZedGraphControl sender, GraphPane graphPane, CurveItem curve, int index){
				CurveItem curveItem = curve;
				int pointIndex = index;
				ZedGraph.PointPair point = curveItem[pointIndex];
				string text = string.Empty;
				float reference = -1f;
				if (!string.IsNullOrEmpty(curveItem.Label.Text)){
					string[] parts = curveItem.Label.Text.Split('\t');
					text = parts[0];
					if (parts.Length > 1){
						reference = (float)Convert.ToDouble(parts[1]);
					}
				}

				if (realTime){
					double time = point.X;
					string unit = ResourceStrings.GetString(23383640);
					string format = ResourceStrings.GetString(23383625);
					// Small times get a finer scale: 0.00025 s is multiplied by a million to 250,
					// 0.05 s by a thousand to 50, each with its own unit and format string.
					if (time < 0.001){
						time *= 1000000.0;
						unit = ResourceStrings.GetString(23383600);
						format = ResourceStrings.GetString(23383595);
					}
					else if (time < 0.1){
						time *= 1000.0;
						unit = ResourceStrings.GetString(23383570);
						format = ResourceStrings.GetString(23383565);
					}

					text = text + ResourceStrings.GetString(23384052) + time.ToString(format) + unit;
				}
				else{
					text = text + ResourceStrings.GetString(23384052) + point.X.ToString(ResourceStrings.GetString(23384057));
				}

				if (reference >= 0f){
					text = text + ResourceStrings.GetString(23384032) + (point.Y - (double)reference).ToString(ResourceStrings.GetString(23384057));
				}

				return text;
			};
			graph.IsAutoScrollRange = true;
			AddInfoLabel(ResourceStrings.GetString(23383651));
			// A real-time flag set before initialisation is applied now, so the axis starts in
			// seconds.
			if (realTime){
				SetRealTime(realTime);
			}

			Redraw(false);
		}
		catch (Exception ex){
			OnStatusRaised(new TextEventArgs(ex.ToString()));
		}
	}

	/// <summary>
	/// Rebuilds everything from the record: curves and graph objects, including markers, are
	/// cleared and re-added. When resetZoom is false the current axis range is kept.
	/// </summary>
	private void Redraw(bool resetZoom){
		graph.GraphPane.CurveList.Clear();
		graph.GraphPane.GraphObjList.Clear();
		// With records present, settings must already be bound, because the selected channel index
		// comes from it.
		if (device != null && device.GetFormatter().GetCount() > 0){
			ushort index = settings.GetChannel();
			CodeRecord record = device.GetFormatter().GetRecord(index);
			graph.GraphPane.Title.Text = headerText + Environment.NewLine + recordText;
			string text = ResourceStrings.GetString(23384021) + record.GetTimestamp().ToString(ResourceStrings.GetString(23384004)) + ResourceStrings.GetString(23383973) + record.GetSampleRate();
			if (record.HasBitData()){
				text = text + ResourceStrings.GetString(23383952) + record.GetStartFrequencyMHz().ToString(ResourceStrings.GetString(23383947), System.Globalization.CultureInfo.InvariantCulture)
				       + ResourceStrings.GetString(23383922) +
				       (record.GetStepFrequencyMHz() / 1000f).ToString(ResourceStrings.GetString(23383894), System.Globalization.CultureInfo.InvariantCulture)
				       + ResourceStrings.GetString(23383901);
			}

			// Must run before the curves are added, because AddSignalCurve and DrawDecodedValues
			// place their rows using rowOffsets.
			ComputeRowOffsets(record);
			// Bit trace in red, channel trace in blue; a record with no code type and no bit data
			// leaves row 3 at -1, so only the blue trace appears.
			AddSignalCurve(Color.Red, true, 2, rowOffsets[3], ResourceStrings.GetString(23383874));
			AddSignalCurve(Color.Blue, false, 1, rowOffsets[4], ResourceStrings.GetString(23383866));
			if (record.GetCodeType() != CodeRecord.CodeType.NONE){
				DrawDecodedValues();
			}

			AddInfoLabel(text);
			// Stored markers are replayed so that ones added through the context menu survive
			// every redraw.
			if (record.GetPointCount() > 0){
				for (int i = 0; i < record.GetPointCount(); i++){
					CodeRecord.Marker marker = record.Points[i];
					AddMarkerLabel(marker.GetLabel(), marker.GetX(), marker.GetY());
				}
			}
		}

		if (resetZoom){
			SetZoomFactors(graph.GraphPane, 1.0, 1.0, 1.1, 1.3);
		}
		graph.ScrollMinX = 0.0;
		// Allows scrolling 5% beyond the axis maximum.
		graph.ScrollMaxX = graph.GraphPane.XAxis.Scale.Max * 1.05;
		graph.IsAutoScrollRange = true;
		graph.ScrollGrace = 0.05;
		UpdateTimeAxis();
	}

	/// <summary>
	/// Draws one row as a square wave: on a level change an extra point at the previous X with the
	/// new level forms a vertical edge. Channel levels 0,0,1 at offset o give
	/// (0,o),(1,o),(1,1+o),(2,1+o).
	/// </summary>
	private void AddSignalCurve(Color color, bool useBits, int width, double offset, string name){
		if (offset < 0.0){
			return;
		}

		if (device.GetFormatter().GetCount() <= 0){
			return;
		}
		ushort index = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(index);
		// The channel trace is always drawn; the bit trace only when the record has bit data,
		// using bit positions from GetBit instead of indices.
		if (!useBits || record.HasBitData()){
			PointPairList pointPairList = new PointPairList();
			byte level = 0;
			byte previousLevel = 0;
			ushort count = record.GetChannelCount();
			ushort previousPosition = 0;
			if (useBits){
				count = record.GetBitCount();
			}

			for (ushort i = 0; i < count; i++){
				ushort position = 0;
				if (useBits){
					record.GetBit(i, out position, out level);
				}
				else{
					level = record.GetChannel(i);
				}

				if (level != previousLevel && i > 0){
					if (useBits){
						pointPairList.Add(previousPosition, level + offset);
					}
					else{
						pointPairList.Add(i - 1, level + offset);
					}
				}

				if (useBits){
					pointPairList.Add(position, level + offset);
				}
				else{
					pointPairList.Add(i, level + offset);
				}

				previousLevel = level;
				previousPosition = position;
			}

			LineItem curve = null;
			// The row offset goes into the label; the point-value handler treats a tab-separated
			// second part of a label as the offset to subtract.
			string text = name + ResourceStrings.GetString(23383831) + offset.ToString(ResourceStrings.GetString(23383595));
			if (realTime){
				// The clone is scaled so the unscaled list is not changed. At a sample rate of
				// 2,000,000 the period is 0.0000005, so index 1000 becomes 0.0005 s.
				PointPairList scaledList = pointPairList.Clone();
				double period = Math.Pow(record.GetSampleRate(), -1.0);
				scaledList.ScaleX(period);
				curve = graph.GraphPane.AddCurve(text, scaledList, color, SymbolType.None);
			}
			else{
				curve = graph.GraphPane.AddCurve(text, pointPairList, color, SymbolType.None);
			}

			curve.Line.Width = width;
		}
	}

	/// <summary>
	/// All rows start at -1, hidden. With a code type the baselines are 0.15, 0.65, 1.0, 2.3 and
	/// 3.6. With only bit data they are 0 and 1.5 for the bit and channel traces. Otherwise only
	/// the channel trace is drawn, at 0.
	/// </summary>
	private void ComputeRowOffsets(CodeRecord record){
		for (int i = 0; i < rowOffsets.Length; i++){
			rowOffsets[i] = -1f;
		}

		if (record.GetCodeType() != CodeRecord.CodeType.NONE){
			rowOffsets[0] = 0.15f;
			rowOffsets[1] = 0.5f + rowOffsets[0];
			rowOffsets[2] = 1f;
			rowOffsets[3] = rowOffsets[2] + 0.3f + 1f;
			rowOffsets[4] = rowOffsets[3] + 0.3f + 1f;
		}
		else if (record.HasBitData()){
			rowOffsets[3] = 0f;
			rowOffsets[4] = 1.5f;
		}
		else{
			rowOffsets[4] = 0f;
		}
	}

	/// <summary>
	/// Draws a closed six-sided outline centred on y with a label in its middle. In real time x,
	/// width and edge are converted from samples to seconds; in sample mode width is at least 1.
	/// For x=100, width=50, edge=25, y=0.65 and height 0.3 the corners are 100, 112.5, 137.5 and
	/// 150 on X and 0.5, 0.65 and 0.8 on Y.
	/// </summary>
	private void AddSymbolBox(float x, float y, float edge, float height, float width, string label, Color color, string curveName){
		PointPairList pointPairList = new PointPairList();
		CodeRecord record;
		if (realTime){
			record = device.GetFormatter().GetRecord(settings.GetChannel());
			x *= (float)Math.Pow(record.GetSampleRate(), -1.0);
			width *= (float)Math.Pow(record.GetSampleRate(), -1.0);
			edge /= (float)record.GetSampleRate();
		}
		else{
			if (width < 1f){
				width = 1f;
			}
		}

		pointPairList.Add(x, y);
		pointPairList.Add(x + 0.5 * edge, y + 0.5 * height);
		pointPairList.Add(x + (width - 0.5 * edge), y + 0.5 * height);
		pointPairList.Add(x + width, y);
		pointPairList.Add(x + (width - 0.5 * edge), y - 0.5 * height);
		pointPairList.Add(x + 0.5 * edge, y - 0.5 * height);
		pointPairList.Add(x, y);
		TextObj textObj = new TextObj(label, x + width / 2.0, y, CoordType.AxisXYScale, AlignH.Center, AlignV.Center);
		textObj.IsClippedToChartRect = true;
		textObj.ZOrder = ZOrder.D_BehindAxis;
		textObj.FontSpec.Size = 7f;
		textObj.FontSpec.Border.IsVisible = false;
		textObj.FontSpec.Fill.IsVisible = false;
		// Label colour is read from darkTheme when the box is built, so a theme change needs a
		// redraw to take effect.
		if (darkTheme){
			textObj.FontSpec.FontColor = Color.White;
		}
		else{
			textObj.FontSpec.FontColor = Color.Black;
		}

		graph.GraphPane.GraphObjList.Add(textObj);
		graph.GraphPane.AddCurve(curveName, pointPairList, color, SymbolType.None).Line.Width = 2f;
	}

	/// <summary>
	/// First pass: one violet box per decoded value plus a green step line. Second pass: one orange
	/// box per symbol. A box's width runs to the next position; when the next position is -1 it is
	/// 150 samples.
	/// </summary>
	private void DrawDecodedValues(){
		ushort index = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(index);
		PointPairList pointPairList = new PointPairList();
		int position = 0;
		int value = 0;
		int nextPosition = 0;
		int nextValue = 0;
		float width = 0f;
		byte rawValue = 0;
		string label = null;
		bool done = false;
		float period = (float)Math.Pow(record.GetSampleRate(), -1.0);
		for (ushort i = 0; i < record.GetValueCount() && !done; i++){
			position = record.GetValuePosition(i);
			nextPosition = record.GetValuePosition((ushort)(i + 1));
			if (nextPosition != -1){
				width = nextPosition - position;
			}
			else{
				width = 150f;
			}

			rawValue = record.GetValue(i);
			// Value 254 is labelled with the OK status name and 255 with FAIL; both are plotted at
			// level 0 on the step line.
			if (rawValue == 254){
				label = CodeRecord.DecodeStatus.OK.ToString();
			}
			else if (rawValue == 255){
				label = CodeRecord.DecodeStatus.FAIL.ToString();
			}
			else{
				label = rawValue.ToString();
			}

			// The box receives the position in samples, because AddSymbolBox does its own
			// real-time scaling; the step line below is scaled here.
			AddSymbolBox(position, rowOffsets[1], 25f, 0.3f, width, label, Color.Violet, ResourceStrings.GetString(23383839));
			float divisor = 1f;
			if (record.GetCodeType() == CodeRecord.CodeType.PT2264){
				divisor = 2f;
			}

			float xPosition;
			if (realTime){
				xPosition = position * period;
				width *= period;
			}
			else{
				xPosition = position;
			}

			value = record.GetValue(i);
			nextValue = record.GetValue((ushort)(i + 1));
			// A value that differs from the next one gets two points spanning its width, forming a
			// flat step. The int is divided by a float, so a PT2264 value of 3 plots at 1.5 + 1.0
			// = 2.5.
			if (value != 254 && value != 255){
				if (value != nextValue){
					pointPairList.Add(xPosition, (double)(value / divisor + rowOffsets[2]));
					pointPairList.Add(xPosition + width, (double)(value / divisor + rowOffsets[2]));
				}
				else{
					pointPairList.Add(xPosition, (double)(value / divisor + rowOffsets[2]));
				}
			}
			else{
				value = 0;
				pointPairList.Add(xPosition, (double)(value / divisor + rowOffsets[2]));
			}
		}

		int symbolPosition = 0;
		int nextSymbolPosition = 0;
		for (int i = 0; i < record.GetSymbolCount() && !done; i++){
			symbolPosition = record.GetSymbolPosition(i);
			nextSymbolPosition = record.GetSymbolPosition(i + 1);
			if (nextSymbolPosition != -1){
				width = nextSymbolPosition - symbolPosition;
			}
			else{
				width = 150f;
			}

			label = record.GetSymbolText(i);
			AddSymbolBox(symbolPosition, rowOffsets[0], 25f, 0.3f, width, label, Color.DarkOrange, ResourceStrings.GetString(23383293));
		}

		graph.GraphPane.AddCurve(ResourceStrings.GetString(23383256) + rowOffsets[2].ToString(ResourceStrings.GetString(23383595)), pointPairList, Color.DarkGreen, SymbolType.None)
			.Line.Width = 2f;
		// Recomputes axis scales from the curves just added.
		graph.GraphPane.AxisChange();
		graph.Refresh();
	}

	/// <summary>
	/// Placed in chart-fraction coordinates near the top left, so it stays put while the user zooms
	/// or scrolls; the field keeps only the latest label.
	/// </summary>
	private void AddInfoLabel(string text){
		infoLabel = new TextObj(text, 0.01, 0.02, CoordType.ChartFraction);
		infoLabel.IsClippedToChartRect = true;
		if (darkTheme){
			infoLabel.FontSpec.FontColor = Color.LightBlue;
			infoLabel.FontSpec.DropShadowColor = Color.DarkBlue;
		}
		else{
			infoLabel.FontSpec.FontColor = Color.DarkBlue;
			infoLabel.FontSpec.DropShadowColor = Color.LightBlue;
		}

		infoLabel.Location.AlignH = AlignH.Left;
		infoLabel.Location.AlignV = AlignV.Top;
		infoLabel.FontSpec.IsBold = false;
		infoLabel.FontSpec.Size = 10f;
		infoLabel.FontSpec.Border.IsVisible = false;
		infoLabel.FontSpec.Fill.IsVisible = false;
		infoLabel.FontSpec.StringAlignment = StringAlignment.Near;
		infoLabel.FontSpec.IsDropShadow = true;
		infoLabel.FontSpec.DropShadowOffset = 0.1f;
		infoLabel.FontSpec.Family = ResourceStrings.GetString(23383205);
		graph.GraphPane.GraphObjList.Add(infoLabel);
	}

	/// <summary>
	/// Uses axis coordinates, so the label moves with the data, and it is drawn in front of the
	/// curves.
	/// </summary>
	private void AddMarkerLabel(string text, float x, float y){
		TextObj textObj = new TextObj(text, x, y, CoordType.AxisXYScale, AlignH.Center, AlignV.Center);
		textObj.IsClippedToChartRect = true;
		textObj.ZOrder = ZOrder.A_InFront;
		if (darkTheme){
			textObj.FontSpec.FontColor = Color.White;
		}
		else{
			textObj.FontSpec.FontColor = Color.Black;
		}

		textObj.FontSpec.IsBold = false;
		textObj.FontSpec.Size = 8f;
		textObj.FontSpec.Border.IsVisible = false;
		textObj.FontSpec.Fill.IsVisible = false;
		textObj.FontSpec.StringAlignment = StringAlignment.Near;
		textObj.FontSpec.Family = ResourceStrings.GetString(23383205);
		textObj.FontSpec.StringAlignment = StringAlignment.Center;
		graph.GraphPane.GraphObjList.Add(textObj);
		graph.Refresh();
	}

	/// <summary>
	/// Turns the visible X range into sample indices for the settings filter and redraws. In real
	/// time seconds are divided by the period, so 0.0005 s at 2,000,000 samples per second gives
	/// 1000. In sample mode the maximum gets 0.5 added before rounding, so 999.2 gives 1000.
	/// </summary>
	public void ApplyZoomRange(){
		if (device.GetFormatter().GetCount() == 0){
			MessageBox.Show(ResourceStrings.GetString(23383208));
			return;
		}

		if (realTime){
			ushort index = settings.GetChannel();
			CodeRecord record = device.GetFormatter().GetRecord(index);
			ushort startStep =
				(ushort)Math.Truncate(graph.GraphPane.XAxis.Scale.Min / Math.Pow(record.GetSampleRate(), -1.0));
			ushort endStep =
				(ushort)Math.Round(graph.GraphPane.XAxis.Scale.Max / Math.Pow(record.GetSampleRate(), -1.0));
			settings.ApplyFilter(startStep, endStep);
		}
		else{
			settings.ApplyFilter((ushort)Math.Truncate(graph.GraphPane.XAxis.Scale.Min),
				(ushort)Math.Round(graph.GraphPane.XAxis.Scale.Max + 0.5));
		}

		Redraw(true);
	}

	/// <summary>
	/// Runs the decoder that matches the record's code type, then redraws whatever succeeds or
	/// fails. The HT12 result is not read, so that branch always counts as success.
	/// </summary>
	public void DecodeSelected(){
		bool success = true;
		ushort index = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(index);
		Cursor.Current = Cursors.WaitCursor;
		switch (record.GetCodeType()){
			case CodeRecord.CodeType.PT2264:
				success = record.DecodePT2264();
				break;
			case CodeRecord.CodeType.HT12:
				record.DecodeHT12();
				break;
			case CodeRecord.CodeType.EXTERNAL:
				success = RunExternalDecoder();
				break;
		}

		Redraw(true);
		Cursor.Current = Cursors.Default;
		if (!success){
			OnStatusRaised(new TextEventArgs(ResourceStrings.GetString(23383159)));
			MessageBox.Show(ResourceStrings.GetString(23383145));
		}
	}

	/// <summary>
	/// Derives an output file name by a substring replacement on the record's file name. The
	/// selected runner is run with input and output names, and the output is loaded into the record
	/// only when the run succeeds. Exceptions become a status message and a false result.
	/// </summary>
	private bool RunExternalDecoder(){
		bool success = true;
		try{
			ushort index = settings.GetChannel();
			CodeRecord record = device.GetFormatter().GetRecord(index);
			ExternalCommandRunner runner = decoders.GetRunner(selectedDecoder);
			runner.AddMessageHandler(OnMessage);
			string fileName = record.GetFileName();
			string text = fileName.Replace(ResourceStrings.GetString(23383084), ResourceStrings.GetString(23383057));
			OnStatusRaised(new TextEventArgs(ResourceStrings.GetString(23383055) + runner.GetLabel()));
			success = runner.RunCommand(record.GetFileName(), text);
			if (success){
				success = record.LoadDecoded(text);
			}
			else{
				OnStatusRaised(new TextEventArgs(ResourceStrings.GetString(23383500)));
			}
		}
		catch (Exception ex){
			OnStatusRaised(new TextEventArgs(ResourceStrings.GetString(23383442) + ex.ToString()));
			success = false;
		}

		return success;
	}

	/// <summary>
	/// Sets the empty-chart span only while no curves exist: 32768 samples, or 32768 periods at the
	/// rate parsed from settings. Major and minor steps are a tenth and a fiftieth of the maximum,
	/// e.g. 3276.8 and 655.36 for 32768.
	/// </summary>
	private void UpdateTimeAxis(){
		if (realTime){
			if (graph.GraphPane.CurveList.Count == 0){
				float period = (float)Math.Pow(settings.ParseRate(), -1.0);
				graph.GraphPane.XAxis.Scale.Max = 32768f * period;
			}

			graph.GraphPane.XAxis.Title.Text = ResourceStrings.GetString(23383424);
		}
		else{
			if (graph.GraphPane.CurveList.Count == 0){
				graph.GraphPane.XAxis.Scale.Max = 32768.0;
			}

			graph.GraphPane.XAxis.Title.Text = ResourceStrings.GetString(23383419);
		}

		graph.GraphPane.XAxis.Scale.MajorStep = graph.GraphPane.XAxis.Scale.Max / 10.0;
		graph.GraphPane.XAxis.Scale.MinorStep = graph.GraphPane.XAxis.Scale.Max / 50.0;
		graph.GraphPane.AxisChange();
		graph.Refresh();
	}

	/// <summary>
	/// With data present the plot is rebuilt in the new units with a zoom reset; otherwise only the
	/// axis changes.
	/// </summary>
	public void SetRealTime(bool value){
		realTime = value;
		int count = 0;
		if (device != null){
			count = device.GetFormatter().GetCount();
		}

		if (count > 0){
			Redraw(true);
		}
		else{
			UpdateTimeAxis();
		}
	}

	public void Reload(){
		Redraw(true);
	}

	/// <summary>
	/// Items are added only while the menu holds fewer items than there are decoders, so a repeat
	/// call with the same count adds none. An empty list disables the menu but returns true; a
	/// failed load disables it and raises a status message.
	/// </summary>
	public bool PopulateDecoderMenu(ToolStripMenuItem menu){
		ToolStripMenuItem toolStripMenuItem = null;
		ExternalCommandRunner runner = null;
		bool result = decoders.Load();
		if (result){
			int count = decoders.GetCount();
			if (menu.DropDownItems.Count < count){
				if (count != 0){
					decoders.AddMessageHandler(OnMessage);
					for (int i = 0; i < count; i++){
						runner = decoders.GetRunner(i);
						toolStripMenuItem = new ToolStripMenuItem(runner.GetWorkingFile());
						toolStripMenuItem.ToolTipText = runner.GetLabel();
						menu.DropDownItems.Add(toolStripMenuItem);
						// Disabled runners stay listed but cannot be clicked.
						if (!runner.IsEnabled()){
							toolStripMenuItem.Enabled = false;
						}

						toolStripMenuItem.Click += OnDecoderClick;
					}
				}
				else{
					menu.Enabled = false;
					result = true;
				}
			}
		}
		else{
			menu.Enabled = false;
			OnStatusRaised(new TextEventArgs(ResourceStrings.GetString(23383401)));
		}

		return result;
	}

	public void ApplyTheme(Fill fill, Color color, bool dark){
		// Must be set before Redraw, because text colours are chosen from it when the objects are
		// created.
		darkTheme = dark;
		GraphPane pane = graph.GraphPane;
		pane.Chart.Border.Color = Color.Gray;
		pane.Chart.Border.IsAntiAlias = true;
		pane.Fill = fill;
		pane.Chart.Fill = fill;
		pane.Title.FontSpec.FontColor = color;
		pane.YAxis.Title.FontSpec.FontColor = color;
		pane.XAxis.Title.FontSpec.FontColor = color;
		pane.YAxis.Scale.FontSpec.FontColor = color;
		pane.XAxis.Scale.FontSpec.FontColor = color;
		pane.Legend.FontSpec.FontColor = color;
		pane.Legend.Fill = fill;
		pane.YAxis.MajorGrid.Color = Color.Gray;
		pane.YAxis.MinorGrid.Color = Color.Gray;
		pane.XAxis.MajorGrid.Color = Color.Gray;
		pane.XAxis.MinorGrid.Color = Color.Gray;
		pane.YAxis.MajorTic.Color = Color.Gray;
		pane.YAxis.MinorTic.Color = Color.Gray;
		pane.XAxis.MajorTic.Color = Color.Gray;
		pane.XAxis.MinorTic.Color = Color.Gray;
		Redraw(true);
	}

	private void OnHoldChanged(object sender, EventArgs e){
		Redraw(true);
	}

	/// <summary>
	/// The new record's description is pushed through SetRecordText, which also writes it back onto
	/// that record.
	/// </summary>
	private void OnIndexChanged(object sender, EventArgs e){
		ushort index = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(index);
		SetRecordText(record.GetDescription());
		Redraw(true);
	}

	/// <summary>
	/// The chart joins the control tree on Load, not in the constructor.
	/// </summary>
	private void OnControlLoad(object sender, EventArgs e){
		Controls.Add(graph);
	}

	/// <summary>
	/// Adds an "add marker" item and a reset-zoom item, and attaches a reset-request raise to an
	/// existing menu item found by name.
	/// </summary>
	private void OnContextMenuBuilding(ZedGraphControl sender, ContextMenuStrip menu, Point mousePoint, ZedGraphControl.ContextMenuObjectState target){
		menuPoint = mousePoint;
		ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = ResourceStrings.GetString(23383323);
		toolStripMenuItem.Text = ResourceStrings.GetString(23382774);
		menu.Items.Add(toolStripMenuItem);
		toolStripMenuItem.Click += new EventHandler(OnAddMarkerClick);
		menu.Items[ResourceStrings.GetString(23382766)].Click += delegate (object itemSender, EventArgs itemArgs){
			OnResetRequested(new EventArgs());
		};
		ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem();
		toolStripMenuItem2.Name = ResourceStrings.GetString(23382736);
		toolStripMenuItem2.Text = ResourceStrings.GetString(23382735);
		menu.Items.Add(toolStripMenuItem2);
		toolStripMenuItem2.Click += OnResetZoomClick;
	}

	/// <summary>
	/// Unlike Redraw's reset, this keeps the automatic Y minimum unscaled (factor 1.0 instead of
	/// 1.1).
	/// </summary>
	private void OnResetZoomClick(object sender, EventArgs e){
		SetZoomFactors(graph.GraphPane, 1.0, 1.0, 1.0, 1.3);
		graph.Refresh();
	}

	/// <summary>
	/// Shows all plotted data again: both axes are scaled to the data, then each bound is
	/// multiplied by its factor, e.g. a Y maximum of 4.6 with factor 1.3 gives 5.98, which leaves
	/// room for the info label above the top row.
	/// </summary>
	private static void SetZoomFactors(GraphPane pane, double xMin, double xMax, double yMin, double yMax){
		pane.ZoomStack.Clear();
		pane.XAxis.Scale.MinAuto = true;
		pane.XAxis.Scale.MaxAuto = true;
		pane.YAxis.Scale.MinAuto = true;
		pane.YAxis.Scale.MaxAuto = true;
		pane.AxisChange();
		pane.XAxis.Scale.Min *= xMin;
		pane.XAxis.Scale.Max *= xMax;
		pane.YAxis.Scale.Min *= yMin;
		pane.YAxis.Scale.Max *= yMax;
	}

	private void OnAddMarkerClick(object sender, EventArgs e){
		ushort index = settings.GetChannel();
		CodeRecord record = device.GetFormatter().GetRecord(index);
		// Nothing happens without a selected record or when the dialog is not confirmed with OK.
		if (record != null && DialogResult.OK == markerDialog.ShowDialog(this)){
			string text = markerDialog.HistoryCombo.Text;
			markerDialog.SetEntry(text);
			double x = 0.0;
			double y = 0.0;
			// Converts the stored pixel position into axis values. The point is saved in the
			// record, so Redraw redraws the marker.
			graph.GraphPane.ReverseTransform(menuPoint, out x, out y);
			record.AddPoint((float)x, (float)y, text);
			AddMarkerLabel(text, (float)x, (float)y);
		}
	}

	/// <summary>
	/// Converts value and text message arguments into one status event; any other argument type
	/// produces an empty message.
	/// </summary>
	private void OnMessage(object sender, EventArgs e){
		string text = string.Empty;
		try{
			if (e is ValueEventArgs){
				text = ((ValueEventArgs)e).GetValue();
			}
			else if (e is TextEventArgs){
				text = ((TextEventArgs)e).GetText();
			}

			OnStatusRaised(new TextEventArgs(text));
		}
		catch (Exception ex){
			OnStatusRaised(new TextEventArgs(ex.ToString()));
		}
	}

	private void OnDecoderClick(object sender, EventArgs e){
		// A menu item's ToString returns its text, which PopulateDecoderMenu set to the runner's
		// working file.
		selectedDecoder = sender.ToString();
		OnDecoderSelected(new EventArgs());
	}

	protected override void Dispose(bool disposing){
		if (disposing && components != null){
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Turns on double buffering and font-based scaling and hooks Load, which adds the chart.
	/// </summary>
	private void InitializeComponent(){
		SuspendLayout();
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		AutoScroll = true;
		DoubleBuffered = true;
		Name = ResourceStrings.GetString(23382717);
		base.Size = new Size(1089, 497);
		Load += new EventHandler(OnControlLoad);
		ResumeLayout(false);
	}
}
