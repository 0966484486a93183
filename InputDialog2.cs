using System;
using System.Drawing;
using System.Windows.Forms;

// Dialog asking the user for a non negative numeric value
public sealed class InputDialog2 : System.Windows.Forms.Form
{
    #region Private members
    private System.ComponentModel.IContainer components;	// Mandatory member for former Designer interface since the destructor must dispose it
    private System.Windows.Forms.Button buttonPalCancel;
    private System.Windows.Forms.Button buttonPalOK;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.TextBox ValueTextBox;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor that initializes the form fully
    /// </summary>
    public InputDialog2()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }
    #endregion

    /// <summary>
    /// Triggers enabling/disabling the Ok button based on valid input
    /// </summary>
    private void OnValueChanged(object sender, System.EventArgs e)
    {
        double lfValue;
        // This runs on both TextChanged and Leave, so the OK button follows every edit.
        if (string.IsNullOrEmpty(ValueTextBox.Text) == false)
        {
            // TryParse uses the current culture, so the decimal separator follows the user's
            // settings. Negative values and text that is not a number keep OK disabled.
            buttonPalOK.Enabled = double.TryParse(ValueTextBox.Text, out lfValue) && (lfValue >= 0);
        }
        else
        {
            // Empty text never enables OK.
            buttonPalOK.Enabled = false;
        }
    }

    #region Windows Form Designer supporting code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Generated Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputDialog2));
        this.buttonPalCancel = new System.Windows.Forms.Button();
        this.buttonPalOK = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.ValueTextBox = new System.Windows.Forms.TextBox( );
        this.SuspendLayout( );
        // 
        // buttonPalCancel
        // 
        this.buttonPalCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonPalCancel.Location = new System.Drawing.Point( 154, 65 );
        this.buttonPalCancel.Name = ResourceStrings.GetString(23388233);
        this.buttonPalCancel.Size = new System.Drawing.Size( 75, 23 );
        this.buttonPalCancel.TabIndex = 0;
        this.buttonPalCancel.Text = ResourceStrings.GetString(23345880);
        this.buttonPalCancel.UseVisualStyleBackColor = true;
        // 
        // buttonPalOK
        // 
        this.buttonPalOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonPalOK.Location = new System.Drawing.Point( 73, 65 );
        this.buttonPalOK.Name = ResourceStrings.GetString(23388254);
        this.buttonPalOK.Size = new System.Drawing.Size( 75, 23 );
        this.buttonPalOK.TabIndex = 0;
        this.buttonPalOK.Text = ResourceStrings.GetString(23452780);
        this.buttonPalOK.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point( 12, 28 );
        this.label1.Name = ResourceStrings.GetString(23347129);
        this.label1.Size = new System.Drawing.Size( 214, 13 );
        this.label1.TabIndex = 1;
        this.label1.Text = ResourceStrings.GetString(23452315);
        // 
        // ValueTextBox
        // 
        this.ValueTextBox.Location = new System.Drawing.Point( 232, 25 );
        this.ValueTextBox.Name = ResourceStrings.GetString(23452247);
        this.ValueTextBox.Size = new System.Drawing.Size( 55, 20 );
        this.ValueTextBox.TabIndex = 2;
        this.ValueTextBox.Text = ResourceStrings.GetString(23371428);
        this.ValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.ValueTextBox.TextChanged += new System.EventHandler(OnValueChanged);
        this.ValueTextBox.Leave += new System.EventHandler(OnValueChanged);
        // 
        // Form1
        // 
        this.AcceptButton = this.buttonPalOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonPalCancel;
        this.ClientSize = new System.Drawing.Size( 303, 100 );
        this.Controls.Add( this.ValueTextBox );
        this.Controls.Add( this.label1 );
        this.Controls.Add( this.buttonPalOK );
        this.Controls.Add( this.buttonPalCancel );
        this.Icon = ((System.Drawing.Icon)(resources.GetObject( ResourceStrings.GetString(23388186) )));
        this.Name = ResourceStrings.GetString(23452228);
        this.Text = ResourceStrings.GetString(23452222);
        this.ResumeLayout( false );
        this.PerformLayout( );
    }
    #endregion
    #endregion
}
