/*
 * Small prompt form with a combo box of earlier entries and OK and Cancel buttons. A caller stores
 * the pending text with SetEntry, and pressing OK adds that text to the combo's list if it is not
 * already there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class EntryPromptDialog : System.Windows.Forms.Form
{
    private string entry;
    private IContainer components;
    private Button okButton;
    private Button cancelButton;
    public ComboBox HistoryCombo;
    
    public EntryPromptDialog()
    {
        this.InitializeComponent();
    }

    public void SetEntry(string value)
    {
        this.entry = value;
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
        // An empty list or a missing entry both lead to an add, so only a duplicate is skipped.
        bool flag = this.HistoryCombo.Items.Count <= 0 || !this.HistoryCombo.Items.Contains((object)this.entry);
        if (this.HistoryCombo.Items.Count == 0)
            this.HistoryCombo.Items.Add((object)this.entry);
        else if (flag)
            this.HistoryCombo.Items.Add((object)this.entry);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryPromptDialog));
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.HistoryCombo = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // btnOK
        // 
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(206, 47);
        this.okButton.Name = "btnOK";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OkButtonClick);
        // 
        // btnCancel
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(295, 47);
        this.cancelButton.Name = "btnCancel";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "&Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(delegate(object sender, EventArgs e)
        {
            this.Close();
        });
        // 
        // cmbOptions
        // 
        this.HistoryCombo.FormattingEnabled = true;
        this.HistoryCombo.Location = new System.Drawing.Point(12, 12);
        this.HistoryCombo.Name = "cmbOptions";
        this.HistoryCombo.Size = new System.Drawing.Size(552, 21);
        this.HistoryCombo.TabIndex = 3;
        // 
        // frmInputBox
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(576, 76);
        this.Controls.Add(this.HistoryCombo);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "frmInputBox";
        this.SetEntry("Bookmarks");
        this.ResumeLayout(false);
    }
}
