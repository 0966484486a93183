/*
 * User control holding a TableLayoutPanel of 2 equal-width columns and 9 rows that fills the whole
 * control; the constructor builds that layout and then fills column 0 of rows 1 to 4 with labels
 * whose text and name come from ResourceStrings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// User control showing a grid of labels
/// </summary>
internal sealed class LabelGridPanel : UserControl
{
    private IContainer components;
    private TableLayoutPanel m_tableLayout;

    public LabelGridPanel()
    {
        InitializeComponent();
        // Every call uses column 0, so row 0 and column 1 stay empty until a caller uses AddLabel
        // for them.
        AddLabel(ResourceStrings.GetString(23384139), ResourceStrings.GetString(23384127), 0, 1);
        AddLabel(ResourceStrings.GetString(23384100), ResourceStrings.GetString(23384085), 0, 2);
        AddLabel(ResourceStrings.GetString(23384071), ResourceStrings.GetString(23384567), 0, 3);
        AddLabel(ResourceStrings.GetString(23384568), ResourceStrings.GetString(23384535), 0, 4);
    }

    /// <summary>
    /// Adds a new label into the grid cell specified
    /// </summary>
    public void AddLabel(string sText, string sName, int nColumn, int nRow)
    {
        Label objLabel = new Label();
        objLabel.AutoSize = true;
        objLabel.Location = new Point(3, 0);
        objLabel.Name = sName;
        objLabel.Size = new Size(35, 13);
        objLabel.TabIndex = 0;
        objLabel.Text = sText;
        objLabel.TextAlign = ContentAlignment.MiddleCenter;
        objLabel.BackColor = Color.Transparent;
        // Dock Fill together with MiddleCenter alignment centres the text within its cell.
        objLabel.Dock = DockStyle.Fill;
        m_tableLayout.Controls.Add(objLabel, nColumn, nRow);
    }

    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only on an explicit Dispose, not from the finalizer
        // path.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        m_tableLayout = new TableLayoutPanel();
        m_tableLayout.SuspendLayout();
        this.SuspendLayout();
        m_tableLayout.ColumnCount = 2;
        m_tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        m_tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        m_tableLayout.Dock = DockStyle.Fill;
        m_tableLayout.Location = new Point(0, 0);
        m_tableLayout.Name = ResourceStrings.GetString(23384536);
        m_tableLayout.RowCount = 9;
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.RowStyles.Add(new RowStyle());
        m_tableLayout.Size = new Size(324, 152);
        m_tableLayout.TabIndex = 0;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(m_tableLayout);
        this.Name = ResourceStrings.GetString(23384496);
        this.Size = new Size(324, 152);
        m_tableLayout.ResumeLayout(false);
        m_tableLayout.PerformLayout();
        this.ResumeLayout(false);
    }
}
