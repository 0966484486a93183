/*
 * Draws a histogram as a ZedGraph bar item that keeps one LabeledBar per point, centered on the
 * point's X with a shared width and carrying header and suffix text. RebuildBars regenerates the
 * bars from a point list, and SetBarValue updates one bar in place. SelectBarsAt hit-tests an x
 * value, marks matching bars bold and outlined, and returns their descriptions. Draw passes each
 * bar a pixel width derived from the current x scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using ZedGraph;

public sealed class HistogramBar : BarItem, ICloneable, ISerializable
{
    /// <summary>
    /// Each point gets the series label as its header, and bars are built with combineLabels off,
    /// so each suffix shows the formatted Y value.
    /// </summary>
    public HistogramBar(string label, IPointList points, Color color, FillType fillStyle = FillType.None) : base(label, points, color)
    {
        this.bars = new List<LabeledBar>();
        List<string> list = new List<string>();
        this.SetCategory(string.Empty);
        for (int num = 0; num < points.Count; num += 1)
        {
            list.Add(label);
        }
        this.RebuildBars(list, points, color, fillStyle, false);
    }
    public string GetCategory()
    {
        return this.category;
    }
    public void SetCategory(string value)
    {
        this.category = value;
    }
    public double GetBarWidth()
    {
        return this.barWidth;
    }
    public void SetBarWidth(double value)
    {
        this.barWidth = value;
    }
    public FillType GetFillType()
    {
        return this.fillType;
    }
    public void SetFillType(FillType value)
    {
        this.fillType = value;
    }
    public double GetBarCount()
    {
        return (double)this.bars.Count;
    }
    /// <summary>
    /// Left edge of the first bar, so center 5 with width 2 gives 4, or zero with no bars; the
    /// result is also stored in minimumX.
    /// </summary>
    public double GetMinimumX()
    {
        if (this.GetBarCount() > 0.0)
        {
            this.minimumX = this.GetBar(0).GetStartValue() - this.GetBarWidth() / 2.0;
        }
        else
        {
            this.minimumX = 0.0;
        }
        return this.minimumX;
    }
    public double GetMaximumX()
    {
        if (this.GetBarCount() > 0.0)
        {
            try
            {
                // Right edge of the last bar; if the index conversion throws, the catch leaves the
                // previously stored maximumX in place.
                this.maximumX = this.GetBar(Convert.ToInt16(this.GetBarCount() - 1.0)).GetStartValue() + this.GetBarWidth() / 2.0;
            }
            catch
            {
            }
        }
        else
        {
            this.maximumX = 0.0;
        }
        return this.maximumX;
    }
    public void SetValueSeparator(string value)
    {
        this.valueSeparator = value;
    }
    public void SetValueSuffix(string value)
    {
        this.valueSuffix = value;
    }
    public LabeledBar GetBar(int index)
    {
        return this.bars[index];
    }
    /// <summary>
    /// Out-of-range indexes are ignored. The point, the bar value and the suffix change together,
    /// and the suffix is the given text plus valueSuffix, without the separator that RebuildBars
    /// adds.
    /// </summary>
    public void SetBarValue(int index, double value, string text)
    {
        if (index < 0 || index >= this.bars.Count)
        {
            return;
        }
        this.Points[index].Y = value;
        this.GetBar(index).SetBaseValue(value);
        this.GetBar(index).SetSuffixText(text + this.valueSuffix);
    }
    /// <summary>
    /// Out-of-range indexes yield all zeros; otherwise a bar at 5 with width 2 gives start 4, end 6
    /// and center 5.
    /// </summary>
    public void GetBarRange(int index, out double start, out double end, out double center)
    {
        if (index < 0 || index >= this.bars.Count)
        {
            start = 0.0;
            end = 0.0;
            center = 0.0;
            return;
        }
        center = this.GetBar(index).GetStartValue();
        start = this.GetBar(index).GetStartValue() - this.GetBarWidth() / 2.0;
        end = this.GetBar(index).GetStartValue() + this.GetBarWidth() / 2.0;
    }
    /// <summary>
    /// Replaces every bar and the point list, and a non-empty labels list is indexed once per
    /// point. Any exception, such as a labels list that is too short or a combined label without a
    /// space, is swallowed, which leaves only the bars built so far and leaves Label.IsVisible
    /// unchanged.
    /// </summary>
    public void RebuildBars(List<string> labels, IPointList points, Color color, FillType fillStyle, bool combineLabels)
    {
        try
        {
            this.bars.Clear();
            this.Points = points;
            this.SetFillType(fillStyle);
            int num = 0;
            while ((long)num < (long)((ulong)points.Count))
            {
                LabeledBar labeledBar = new LabeledBar();
                labeledBar.SetStartValue(points[num].X);
                labeledBar.SetBaseValue(points[num].Y);
                if (combineLabels)
                {
                    if (labels.Count > 0 && points.Count > 0)
                    {
                        // The label is split on spaces, and its first two words frame the
                        // formatted value in a header with a resource prefix; the suffix is
                        // emptied so only the header carries text.
                        string[] array = labels[num].Split(new char[]
                        {
                            ' '
                        });
                        string text = array[0] + ResourceStrings.GetString(23366184) + labeledBar.GetBaseValue().ToString(ResourceStrings.GetString(23384057)) + this.valueSeparator + ResourceStrings.GetString(23366184) + array[1];
                        labeledBar.SetHeaderText(ResourceStrings.GetString(23340961) + text);
                    }
                    labeledBar.SetSuffixText(string.Empty);
                }
                else
                {
                    if (labels.Count > 0)
                    {
                        labeledBar.SetHeaderText(labels[num]);
                    }
                    // Without combining, the suffix is the formatted Y value, then the separator,
                    // then valueSuffix.
                    labeledBar.SetSuffixText(points[num].Y.ToString(ResourceStrings.GetString(23383595)) + this.valueSeparator + this.valueSuffix);
                }
                labeledBar.Border.Color = color;
                labeledBar.Fill.Color = color;
                labeledBar.SetFill(fillStyle);
                labeledBar.Border.Width = 5f;
                this.bars.Add(labeledBar);
                num++;
            }
            this.Label.IsVisible = false;
        }
        catch
        {
        }
    }
    public void HighlightBar(int index, Color color)
    {
        // Sets bold text and the border color only; the outline, and with it the selection state,
        // is left as it is.
        if (this.bars != null && index >= 0)
        {
            this.bars[index].SetFontStyle(FontStyle.Bold);
            this.bars[index].Border.Color = color;
        }
    }
    /// <summary>
    /// Visits every bar: bars whose range holds x are selected, or toggled when toggle is set, and
    /// all others are deselected. Edges are inclusive, so with width 2, bars at 1 and 3 both match
    /// x = 2. The description joins the text of the selected bars, and newlySelected reports a
    /// toggle from unselected to selected.
    /// </summary>
    public bool SelectBarsAt(double x, out string description, out bool newlySelected, bool toggle)
    {
        bool result = false;
        description = string.Empty;
        result = false;
        newlySelected = false;
        if (this.bars != null)
        {
            int num = 0;
            foreach (LabeledBar labeledBar in this.bars)
            {
                string text;
                if (this.ContainsValue(x, num))
                {
                    if (toggle)
                    {
                        if (labeledBar.GetHasOutline())
                        {
                            this.FormatBarSelection(false, labeledBar, out text);
                        }
                        else
                        {
                            this.FormatBarSelection(true, labeledBar, out text);
                            newlySelected = true;
                        }
                    }
                    else
                    {
                        this.FormatBarSelection(true, labeledBar, out text);
                    }
                    result = true;
                }
                else
                {
                    this.FormatBarSelection(false, labeledBar, out text);
                }
                num++;
                description += text;
            }
        }
        return result;
    }
    private void FormatBarSelection(bool selected, LabeledBar bar, out string text)
    {
        text = string.Empty;
        if (selected)
        {
            bar.SetFontStyle(FontStyle.Bold);
            bar.SetHasOutline(true);
            // The text is the header, a newline, the formatted X with a resource suffix, a
            // newline, then the suffix text or a resource fallback when it is empty, and a final
            // newline.
            text = text + bar.GetHeaderText() + Environment.NewLine + bar.GetStartValue().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23453568) + Environment.NewLine;
            text += ((!string.IsNullOrEmpty(bar.GetSuffixText())) ? bar.GetSuffixText() : ResourceStrings.GetString(23340955));
            text += Environment.NewLine;
            return;
        }
        // Deselection clears bold and the outline and yields empty text.
        bar.SetFontStyle(FontStyle.Regular);
        bar.SetHasOutline(false);
    }
    private bool ContainsValue(double x, int index)
    {
        bool result = false;
        if (index < this.bars.Count)
        {
            double num = this.GetBar(index).GetStartValue() - this.GetBarWidth() / 2.0;
            double num2 = this.GetBar(index).GetStartValue() + this.GetBarWidth() / 2.0;
            if (x >= num && x <= num2)
            {
                result = true;
            }
        }
        return result;
    }
    /// <summary>
    /// Hides the item and resets the category; the point list is kept.
    /// </summary>
    public void ClearBars()
    {
        this.bars.Clear();
        this.IsVisible = false;
        this.SetCategory(string.Empty);
    }
    public override void Draw(Graphics graphics, GraphPane context, int position, float scaleFactor)
    {
        if (this.IsVisible)
        {
            for (int i = 0; i < this.bars.Count; i++)
            {
                this.bars[i].DrawBar(graphics, context, this, i, this.BaseAxis(context), this.ValueAxis(context), this.GetBarPixelWidth(context.XAxis.Scale), scaleFactor);
            }
        }
    }
    private float GetBarPixelWidth(Scale scale)
    {
        // Pixel width is the distance between the scale minimum and the minimum plus barWidth; a
        // zero result, as with barWidth 0, falls back to 1 pixel.
        float val = Math.Abs(scale.Transform(scale.Min + this.barWidth) - scale.Transform(scale.Min));
        if (val <= 0f)
        {
            return 1f;
        }
        return val;
    }
    private string category;
    private double barWidth;
    private FillType fillType;
    protected List<LabeledBar> bars;
    private double minimumX;
    private double maximumX;
    private string valueSeparator = ResourceStrings.GetString(23394342);
    private string valueSuffix = string.Empty;
}
