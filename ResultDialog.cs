using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

sealed class ResultDialog : Form
{
	private bool yellowStyle;
	private IContainer components;

	private PictureBox pictureBox;

	private Label lblDescription;

	private Label lblDetails;

	private Button buttonWebPage;

	private Button buttonOk;

	/// <summary>
	/// Lays out the controls in one column with a 10 px margin on each side, so each is the client
	/// width minus 20 (464 gives 444). Each control is placed from the bottom of the one above it.
	/// </summary>
	public ResultDialog(bool yellowStyle)
	{
		this.InitializeComponent();
		this.yellowStyle = yellowStyle;
		this.lblDescription.Location = new Point(10, 10);
		this.lblDescription.Size = new Size(base.ClientSize.Width - 20, this.lblDescription.Height);
		this.pictureBox.Location = new Point(this.lblDescription.Location.X, this.lblDescription.Bottom + 5);
		this.pictureBox.Size = new Size(this.lblDescription.Width, 145);
		this.lblDetails.Location = new Point(this.lblDescription.Location.X, this.pictureBox.Bottom + 10);
		this.lblDetails.Size = new Size(this.lblDescription.Width, this.lblDetails.Height);
	}

	/// <summary>
	/// Swaps button text for images and places both buttons under the details label. Only the style
	/// flag changes the background, the picture and the word put into the description.
	/// </summary>
	private void ResultDialog_Load(object sender, EventArgs e)
	{
		this.buttonOk.Size = new Size(122, 56);
		this.buttonOk.Image = Resources2.GetBitmapResource7();
		this.buttonOk.Text = string.Empty;
		this.buttonOk.FlatStyle = FlatStyle.Flat;
		this.buttonOk.FlatAppearance.BorderSize = 0;
		this.buttonOk.Location = new Point(10, this.lblDetails.Bottom + 10);
		this.buttonWebPage.Size = new Size(122, 56);
		this.buttonWebPage.Image = Resources2.GetBitmapResource13();
		this.buttonWebPage.Text = string.Empty;
		this.buttonWebPage.FlatStyle = FlatStyle.Flat;
		this.buttonWebPage.FlatAppearance.BorderSize = 0;
		// Right-aligns this button against the 10 px right margin, while OK sits at the left
		// margin.
		this.buttonWebPage.Location = new Point(base.ClientSize.Width - 10 - this.buttonWebPage.Width, this.lblDetails.Bottom + 10);
		if (this.yellowStyle)
		{
			base.BackColor = Color.LightYellow;
			// If the placeholder string is not in the description, Replace leaves the text
			// unchanged.
			this.lblDescription.Text = this.lblDescription.Text.Replace(ResourceStrings.GetString(23388623), ResourceStrings.GetString(23388597).ToUpper());
			this.pictureBox.Image = Resources2.GetBitmapResource29();
		}
		else
		{
			base.BackColor = Color.PowderBlue;
			this.lblDescription.Text = this.lblDescription.Text.Replace(ResourceStrings.GetString(23388623), ResourceStrings.GetString(23394787).ToUpper());
			this.pictureBox.Image = Resources2.GetBitmapResource30();
		}
		// Fits the window to the laid-out controls, so it must run after the buttons are placed.
		base.ClientSize = new Size(this.pictureBox.Right + 10, this.buttonWebPage.Bottom + 10);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.pictureBox = new PictureBox();
		this.lblDescription = new Label();
		this.lblDetails = new Label();
		this.buttonWebPage = new Button();
		this.buttonOk = new Button();
		((ISupportInitialize)this.pictureBox).BeginInit();
		base.SuspendLayout();
		this.pictureBox.BorderStyle = BorderStyle.FixedSingle;
		this.pictureBox.Image = Resources2.GetBitmapResource29();
		this.pictureBox.InitialImage = Resources2.GetBitmapResource29();
		this.pictureBox.Location = new Point(15, 119);
		this.pictureBox.Name = "m_pictureBox";
		this.pictureBox.Size = new Size(433, 145);
		this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		this.pictureBox.TabIndex = 0;
		this.pictureBox.TabStop = false;
		this.lblDescription.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblDescription.Location = new Point(12, 9);
		this.lblDescription.Name = "m_lblDescription";
		this.lblDescription.Size = new Size(436, 98);
		this.lblDescription.TabIndex = 1;
		this.lblDescription.Text = "Data Recording is active. Data received on your RF Explorer during this session will be stored on local files. You can review them later processing .CSV files, or replay them as they were received.";
		this.lblDetails.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblDetails.Location = new Point(15, 274);
		this.lblDetails.Name = "label2";
		this.lblDetails.Size = new Size(436, 74);
		this.lblDetails.TabIndex = 2;
		this.lblDetails.Text = "You can select where to save this data and how to organize the output using the menu Tools->Options, but the most important thing to keep in mind is that once this dialog is closed, the data recording has already started";
		this.buttonWebPage.DialogResult = DialogResult.Cancel;
		this.buttonWebPage.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.buttonWebPage.Location = new Point(326, 358);
		this.buttonWebPage.Name = "m_buttonWebPage";
		this.buttonWebPage.Size = new Size(122, 56);
		this.buttonWebPage.TabIndex = 3;
		this.buttonWebPage.Text = "&More info";
		this.buttonWebPage.UseVisualStyleBackColor = true;
		this.buttonOk.DialogResult = DialogResult.OK;
		this.buttonOk.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.buttonOk.Location = new Point(15, 358);
		this.buttonOk.Name = "m_buttonOk";
		this.buttonOk.Size = new Size(122, 56);
		this.buttonOk.TabIndex = 3;
		this.buttonOk.Text = "OK";
		this.buttonOk.UseVisualStyleBackColor = true;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = Color.FromArgb(255, 255, 192);
		base.ClientSize = new Size(464, 426);
		base.ControlBox = false;
		base.Controls.Add(this.buttonOk);
		base.Controls.Add(this.buttonWebPage);
		base.Controls.Add(this.lblDetails);
		base.Controls.Add(this.lblDescription);
		base.Controls.Add(this.pictureBox);
		base.DoubleBuffered = true;
		base.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "FormRecordNotification";
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Data recording notification";
		base.Load += ResultDialog_Load;
		((ISupportInitialize)this.pictureBox).EndInit();
		base.ResumeLayout(false);
	}
}
