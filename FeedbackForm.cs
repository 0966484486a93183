/*
 * Dialog that collects a message, password and e-mail for a titled item. Send stays disabled until
 * all three boxes hold non-blank text, and clicking it runs ValidateFields, which marks the form
 * accepted and closes it only if every check passes. Callers fill the title and message through
 * the setters, show the form, then read IsAccepted and the getters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public sealed class FeedbackForm : Form
{
    /// <summary>
    /// Reset to false on every Load, so a cancelled or closed form reports false.
    /// </summary>
    private bool m_bAccepted;
    private IContainer components;
    private Label labelPassword;
    private TextBox textBoxPassword;
    private TextBox textBoxEmail;
    private Label labelEmail;
    private Label labelDate;
    private Label labelMessage;
    private Label labelTitle;
    private Button buttonCancel;
    private Button buttonSend;
    private TextBox textBoxMessage;
    private Label labelTitleValue;
    private Label labelDateValue;
    private ToolTip toolTip;

    public FeedbackForm()
    {
        InitializeComponent();
    }

    public void SetTitle(string sTitle)
    {
        labelTitleValue.Text = sTitle;
    }

    public string GetTitle()
    {
        return labelTitleValue.Text;
    }

    public void SetMessage(string sMessage)
    {
        textBoxMessage.Text = sMessage;
    }

    public string GetMessage()
    {
        return textBoxMessage.Text;
    }

    public string GetEmail()
    {
        return textBoxEmail.Text;
    }

    public string GetDate()
    {
        return labelDateValue.Text;
    }

    public string GetPassword()
    {
        return textBoxPassword.Text;
    }

    //! True when the user confirmed the dialog with valid data
    public bool IsAccepted()
    {
        return m_bAccepted;
    }

    //! True when message, password and e-mail all hold some text
    private bool AreFieldsFilled()
    {
        if (!string.IsNullOrWhiteSpace(textBoxMessage.Text) && !string.IsNullOrWhiteSpace(textBoxPassword.Text) && !string.IsNullOrWhiteSpace(textBoxEmail.Text))
        {
            return true;
        }
        return false;
    }

    private bool ValidateFields()
    {
        try
        {
            // Short-circuits in the order e-mail, message, password, so only the first failing
            // check shows its box; any exception counts as failure.
            if (ValidateEmail() && ValidateMessage() && ValidatePassword())
            {
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    private bool ValidateEmail()
    {
        // Any text matching the resource pattern passes; otherwise the box quotes the entered
        // address.
        string sPattern = ResourceStrings.GetString(23438280);
        if (Regex.IsMatch(textBoxEmail.Text, sPattern))
        {
            return true;
        }

        using (new ConfirmDialog(this))
        {
            MessageBox.Show(ResourceStrings.GetString(23438094) + textBoxEmail.Text + ResourceStrings.GetString(23437564), ResourceStrings.GetString(23437533), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        return false;
    }

    private bool ValidateMessage()
    {
        // A message of 20 or more characters passes, and its line breaks are then replaced, so
        // GetMessage returns the altered text after acceptance.
        if (textBoxMessage.Text.Length >= 20)
        {
            textBoxMessage.Text = textBoxMessage.Text.Replace(Environment.NewLine, ResourceStrings.GetString(23336715));
            return true;
        }

        using (new ConfirmDialog(this))
        {
            MessageBox.Show(ResourceStrings.GetString(23446622), ResourceStrings.GetString(23447030), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        return false;
    }

    private bool ValidatePassword()
    {
        // Four or more characters pass; nothing else about the password is checked.
        if (textBoxPassword.Text.Length >= 4)
        {
            return true;
        }

        using (new ConfirmDialog(this))
        {
            MessageBox.Show(ResourceStrings.GetString(23447019), ResourceStrings.GetString(23446957), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        return false;
    }

    private void FeedbackForm_Load(object sender, EventArgs e)
    {
        // Password and e-mail are blanked here, replacing the designer text, while a title and
        // message set before showing are kept.
        labelDateValue.Text = DateTime.Now.ToLocalTime().ToShortDateString();
        textBoxPassword.Text = string.Empty;
        textBoxEmail.Text = string.Empty;
        buttonSend.Enabled = false;
        m_bAccepted = false;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void buttonSend_Click(object sender, EventArgs e)
    {
        // On failure the form stays open with m_bAccepted still false.
        if (ValidateFields())
        {
            m_bAccepted = true;
            Close();
        }
    }

    /// <summary>
    /// Shared by all three text boxes, so any edit rechecks whether Send may be enabled.
    /// </summary>
    private void textBox_TextChanged(object sender, EventArgs e)
    {
        buttonSend.Enabled = AreFieldsFilled();
    }

    private void textBoxMessage_Leave(object sender, EventArgs e)
    {
        // Trimming may change Text and raise TextChanged; the explicit recheck runs either way.
        textBoxMessage.Text = textBoxMessage.Text.Trim();
        buttonSend.Enabled = AreFieldsFilled();
    }

    private void textBoxPassword_Leave(object sender, EventArgs e)
    {
        textBoxPassword.Text = textBoxPassword.Text.Trim();
        buttonSend.Enabled = AreFieldsFilled();
    }

    private void textBoxEmail_Leave(object sender, EventArgs e)
    {
        textBoxEmail.Text = textBoxEmail.Text.Trim();
        buttonSend.Enabled = AreFieldsFilled();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: Send starts disabled, and buttonCancel is the CancelButton, so Esc closes
    /// the form without acceptance.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FeedbackForm));
        labelPassword = new Label();
        textBoxPassword = new TextBox();
        textBoxEmail = new TextBox();
        labelEmail = new Label();
        labelDate = new Label();
        labelMessage = new Label();
        labelTitle = new Label();
        buttonCancel = new Button();
        buttonSend = new Button();
        textBoxMessage = new TextBox();
        labelTitleValue = new Label();
        labelDateValue = new Label();
        toolTip = new ToolTip(components);
        SuspendLayout();
        //
        // labelPassword
        //
        labelPassword.AutoSize = true;
        labelPassword.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelPassword.Location = new Point(17, 135);
        labelPassword.Name = ResourceStrings.GetString(23446919);
        labelPassword.Size = new Size(67, 13);
        labelPassword.TabIndex = 0;
        labelPassword.Text = ResourceStrings.GetString(23446901);
        //
        // textBoxPassword
        //
        textBoxPassword.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        textBoxPassword.Location = new Point(99, 132);
        textBoxPassword.Name = ResourceStrings.GetString(23446883);
        textBoxPassword.Size = new Size(219, 20);
        textBoxPassword.TabIndex = 1;
        textBoxPassword.Text = ResourceStrings.GetString(23446867);
        toolTip.SetToolTip(textBoxPassword, ResourceStrings.GetString(23446874));
        textBoxPassword.TextChanged += new EventHandler(textBox_TextChanged);
        textBoxPassword.Leave += new EventHandler(textBoxPassword_Leave);
        //
        // textBoxEmail
        //
        textBoxEmail.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        textBoxEmail.Location = new Point(99, 169);
        textBoxEmail.Name = ResourceStrings.GetString(23446798);
        textBoxEmail.Size = new Size(221, 20);
        textBoxEmail.TabIndex = 3;
        textBoxEmail.Text = ResourceStrings.GetString(23446867);
        toolTip.SetToolTip(textBoxEmail, resources.GetString(ResourceStrings.GetString(23446256)));
        textBoxEmail.TextChanged += new EventHandler(textBox_TextChanged);
        textBoxEmail.Leave += new EventHandler(textBoxEmail_Leave);
        //
        // labelEmail
        //
        labelEmail.AutoSize = true;
        labelEmail.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelEmail.Location = new Point(17, 172);
        labelEmail.Name = ResourceStrings.GetString(23446250);
        labelEmail.Size = new Size(74, 13);
        labelEmail.TabIndex = 2;
        labelEmail.Text = ResourceStrings.GetString(23446234);
        //
        // labelDate
        //
        labelDate.AutoSize = true;
        labelDate.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelDate.Location = new Point(17, 207);
        labelDate.Name = ResourceStrings.GetString(23446197);
        labelDate.Size = new Size(67, 13);
        labelDate.TabIndex = 4;
        labelDate.Text = ResourceStrings.GetString(23446181);
        //
        // labelMessage
        //
        labelMessage.AutoSize = true;
        labelMessage.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelMessage.Location = new Point(17, 44);
        labelMessage.Name = ResourceStrings.GetString(23446162);
        labelMessage.Size = new Size(60, 13);
        labelMessage.TabIndex = 6;
        labelMessage.Text = ResourceStrings.GetString(23451702);
        //
        // labelTitle
        //
        labelTitle.AutoSize = true;
        labelTitle.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelTitle.Location = new Point(17, 11);
        labelTitle.Name = ResourceStrings.GetString(23446155);
        labelTitle.Size = new Size(81, 13);
        labelTitle.TabIndex = 6;
        labelTitle.Text = ResourceStrings.GetString(23446139);
        //
        // buttonCancel
        //
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        buttonCancel.Location = new Point(174, 250);
        buttonCancel.Name = ResourceStrings.GetString(23345897);
        buttonCancel.Size = new Size(75, 23);
        buttonCancel.TabIndex = 16;
        buttonCancel.Text = ResourceStrings.GetString(23339617);
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new EventHandler(buttonCancel_Click);
        //
        // buttonSend
        //
        buttonSend.Enabled = false;
        buttonSend.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        buttonSend.Location = new Point(86, 250);
        buttonSend.Name = ResourceStrings.GetString(23446102);
        buttonSend.Size = new Size(75, 23);
        buttonSend.TabIndex = 15;
        buttonSend.Text = ResourceStrings.GetString(23446085);
        toolTip.SetToolTip(buttonSend, ResourceStrings.GetString(23446089));
        buttonSend.UseVisualStyleBackColor = true;
        buttonSend.Click += new EventHandler(buttonSend_Click);
        //
        // textBoxMessage
        //
        textBoxMessage.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        textBoxMessage.Location = new Point(99, 41);
        textBoxMessage.Multiline = true;
        textBoxMessage.Name = ResourceStrings.GetString(23446418);
        textBoxMessage.Size = new Size(219, 82);
        textBoxMessage.TabIndex = 17;
        textBoxMessage.Text = ResourceStrings.GetString(23446867);
        toolTip.SetToolTip(textBoxMessage, ResourceStrings.GetString(23446413));
        textBoxMessage.TextChanged += new EventHandler(textBox_TextChanged);
        textBoxMessage.Leave += new EventHandler(textBoxMessage_Leave);
        //
        // labelTitleValue
        //
        labelTitleValue.AutoSize = true;
        labelTitleValue.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelTitleValue.Location = new Point(99, 11);
        labelTitleValue.Name = ResourceStrings.GetString(23446299);
        labelTitleValue.Size = new Size(21, 13);
        labelTitleValue.TabIndex = 18;
        labelTitleValue.Text = ResourceStrings.GetString(23446867);
        toolTip.SetToolTip(labelTitleValue, ResourceStrings.GetString(23445744));
        //
        // labelDateValue
        //
        labelDateValue.AutoSize = true;
        labelDateValue.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelDateValue.Location = new Point(99, 207);
        labelDateValue.Name = ResourceStrings.GetString(23445596);
        labelDateValue.Size = new Size(21, 13);
        labelDateValue.TabIndex = 19;
        labelDateValue.Text = ResourceStrings.GetString(23446867);
        //
        // toolTip
        //
        toolTip.AutoPopDelay = 15000;
        toolTip.InitialDelay = 100;
        toolTip.ReshowDelay = 100;
        //
        // FeedbackForm
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        CancelButton = buttonCancel;
        ClientSize = new Size(334, 286);
        Controls.Add(labelDateValue);
        Controls.Add(labelTitleValue);
        Controls.Add(textBoxMessage);
        Controls.Add(buttonCancel);
        Controls.Add(buttonSend);
        Controls.Add(labelTitle);
        Controls.Add(labelMessage);
        Controls.Add(labelDate);
        Controls.Add(textBoxEmail);
        Controls.Add(labelEmail);
        Controls.Add(textBoxPassword);
        Controls.Add(labelPassword);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.GetString(23445582);
        StartPosition = FormStartPosition.CenterScreen;
        Text = ResourceStrings.GetString(23445537);
        Load += new EventHandler(FeedbackForm_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
