/*
 * Edits one vertex through three text boxes for X, Y and Z. Assigning Vertex copies its values
 * into the boxes. Each box's TextChanged handler parses its text back into the matching coordinate
 * and raises VertexChanged. Because setting a box's Text fires TextChanged, assigning a vertex
 * whose values differ from the shown text also writes those values back and raises VertexChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SharpGL.SceneGraph;

/// <summary>
/// This control allows the editing of a vertex. It's a very standard
/// x/y/z control strip that's useful for creating editors.
/// </summary>
internal sealed class VertexEditorControl : System.Windows.Forms.UserControl {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;
    private System.Windows.Forms.TextBox textBoxX;
    private System.Windows.Forms.TextBox textBoxY;
    private System.Windows.Forms.TextBox textBoxZ;

    /// <summary>
    /// The vertex.
    /// </summary>
    protected SharpGL.SceneGraph.Vertex vertex = null;

    /// <summary>
    /// Creates a new Vertex control.
    /// </summary>
    public VertexEditorControl() {
        // At construction the vertex is null, so this only enables the boxes and leaves them
        // empty.
        InitializeComponent();

        RefreshFromVertex();
    }

    /// <summary>
    /// Disposes this vertex control.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the three boxes, 40 pixels wide at x = 0, 48 and 96, tinted red, green and blue. It
    /// also wires each box's TextChanged to its handler.
    /// </summary>
    private void InitializeComponent() {
        this.textBoxX = new System.Windows.Forms.TextBox();
        this.textBoxY = new System.Windows.Forms.TextBox();
        this.textBoxZ = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // textBoxX
        // 
        this.textBoxX.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
        this.textBoxX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.textBoxX.ForeColor = System.Drawing.Color.Red;
        this.textBoxX.Location = new System.Drawing.Point(0, 8);
        this.textBoxX.Name = ResourceStrings.GetString(23512559);
        this.textBoxX.Size = new System.Drawing.Size(40, 20);
        this.textBoxX.TabIndex = 3;
        this.textBoxX.Text = "";
        this.textBoxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxX.TextChanged += new System.EventHandler(this.x_TextChanged);
        // 
        // textBoxY
        // 
        this.textBoxY.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
        this.textBoxY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.textBoxY.ForeColor = System.Drawing.Color.Green;
        this.textBoxY.Location = new System.Drawing.Point(48, 8);
        this.textBoxY.Name = ResourceStrings.GetString(23512528);
        this.textBoxY.Size = new System.Drawing.Size(40, 20);
        this.textBoxY.TabIndex = 4;
        this.textBoxY.Text = "";
        this.textBoxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxY.TextChanged += new System.EventHandler(this.y_TextChanged);
        // 
        // textBoxZ
        // 
        this.textBoxZ.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
        this.textBoxZ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.textBoxZ.ForeColor = System.Drawing.Color.Blue;
        this.textBoxZ.Location = new System.Drawing.Point(96, 8);
        this.textBoxZ.Name = ResourceStrings.GetString(23512513);
        this.textBoxZ.Size = new System.Drawing.Size(40, 20);
        this.textBoxZ.TabIndex = 5;
        this.textBoxZ.Text = "";
        this.textBoxZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxZ.TextChanged += new System.EventHandler(this.z_TextChanged);
        // 
        // VertexEditorControl
        // 
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.textBoxZ,
                                                                      this.textBoxY,
                                                                      this.textBoxX});
        this.Name = ResourceStrings.GetString(23512498);
        this.Size = new System.Drawing.Size(136, 32);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Notify the world that the vertex has changed.
    /// </summary>
    protected void OnVertexChanged() {
        // The event fires only when a handler is attached.
        if (VertexChanged != null) {
            VertexChanged(this, new EventArgs());
        }
    }

    /// <summary>
    /// Reflects the vertex information in the textboxes.
    /// </summary>
    public void RefreshFromVertex() {
        textBoxX.Enabled = true;
        textBoxY.Enabled = true;
        textBoxZ.Enabled = true;

        // With no vertex, the boxes stay enabled but keep whatever text they already hold.
        if (vertex == null) {
            return;
        }

        // Each assignment here can fire that box's TextChanged handler, which parses the text back
        // into the same vertex.
        textBoxX.Text = vertex.X.ToString();
        textBoxY.Text = vertex.Y.ToString();
        textBoxZ.Text = vertex.Z.ToString();
    }

    private void x_TextChanged(object sender, System.EventArgs e) {
        if (vertex == null) {
            return;
        }
        try {
            // Parsing uses the current culture. Empty text, such as a box cleared before typing a
            // new number, throws FormatException and shows the message.
            vertex.X = float.Parse(textBoxX.Text);
        }
        catch (FormatException) {
            MessageBox.Show(this, ResourceStrings.GetString(23512494));
        }

        // This runs even after a failed parse, so listeners are notified while the coordinate
        // keeps its previous value.
        OnVertexChanged();
    }

    private void y_TextChanged(object sender, System.EventArgs e) {
        if (vertex == null) {
            return;
        }
        try {
            vertex.Y = float.Parse(textBoxY.Text);
        }
        catch (FormatException) {
            MessageBox.Show(this, ResourceStrings.GetString(23512494));
        }

        OnVertexChanged();
    }

    private void z_TextChanged(object sender, System.EventArgs e) {
        if (vertex == null) {
            return;
        }
        try {
            vertex.Z = float.Parse(textBoxZ.Text);
        }
        catch (FormatException) {
            MessageBox.Show(this, ResourceStrings.GetString(23512494));
        }

        OnVertexChanged();
    }


    /// <summary>
    /// The vertex this control manipulates.
    /// </summary>
    [Description("This is the vertex associated with the control."),
    Category("Vertex Control")]
    public SharpGL.SceneGraph.Vertex Vertex {
        get {
            return vertex;
        }
        // Assigning the property refreshes the boxes at once. Assigning null leaves the old text
        // in place.
        set {
            vertex = value;
            RefreshFromVertex();
        }
    }

    /// <summary>
    /// This is called whenever the vertex has changed.
    /// </summary>
    [Description("Called whenever the vertex has changed."),
    Category("Behaviour")]
    public event EventHandler VertexChanged;
}
