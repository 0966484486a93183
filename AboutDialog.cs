using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

public sealed class AboutDialog: Form
{
	private IContainer components;
	private Label productLabel;
	private Label copyrightLabel;
	public Button cancelButton;
	private Label versionLabel;
	private LinkLabel websiteLink;
	private PictureBox sideImage;
	private PictureBox bannerImage;
	private TableLayoutPanel tableLayout;

	public AboutDialog()
	{
		InitializeComponent();
	}

	public string GetAssemblyTitle()
	{
		// Passing false reads only attributes declared on the assembly itself. When there is no
		// title, or the title is empty, the file name of CodeBase is used without its extension,
		// so a code base ending in Tool.exe gives Tool.
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
		if (attributes.Length>0)
		{
			AssemblyTitleAttribute assemblyTitleAttribute=(AssemblyTitleAttribute)attributes[0];
			if (!string.IsNullOrEmpty(assemblyTitleAttribute.Title))
				return (assemblyTitleAttribute.Title);
		}
		return (Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase));
	}

	public string GetVersionText()
	{
		// Version.ToString with no argument prints every component the version defines, for
		// example 1.2.3.4.
		return ( Assembly.GetExecutingAssembly().GetName().Version.ToString());
	}

	public string GetDescription()
	{
		// This getter and the three below follow the same pattern: they return the first matching
		// attribute's value, or an empty string when the assembly has no such attribute.
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
		if (attributes.Length == 0)
		{
			return (string.Empty);
		}
		return (((AssemblyDescriptionAttribute)attributes[0]).Description);
	}

	public string GetProduct()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
		if (attributes.Length == 0)
		{
			return (string.Empty);
		}
		return (((AssemblyProductAttribute)attributes[0]).Product);
	}

	public string GetCopyright()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
		if (attributes.Length == 0)
		{
			return (string.Empty);
		}
		return (((AssemblyCopyrightAttribute)attributes[0]).Copyright);
	}

	public string GetCompany()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
		if (attributes.Length == 0)
		{
			return (string.Empty);
		}
		return (((AssemblyCompanyAttribute)attributes[0]).Company);
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The link is marked visited before the process starts, so it changes colour even if the
		// launch throws.
		websiteLink.LinkVisited=true;
		System.Diagnostics.Process.Start(ResourceStrings.GetString(23453453) );
	}

	private void AboutDialog_Load(object sender, EventArgs e)
	{
		// This runs on Load, after InitializeComponent, so it overwrites the designer texts. The
		// title and version are inserted into format strings taken from resources.
		Text=string.Format(ResourceStrings.GetString(23452908) , GetAssemblyTitle());
		productLabel.Text=GetProduct();
		versionLabel.Text=string.Format(ResourceStrings.GetString(23452892) , GetVersionText());
		copyrightLabel.Text=GetCopyright();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.productLabel=new Label();
		this.copyrightLabel=new Label();
		this.cancelButton=new Button();
		this.versionLabel=new Label();
		this.websiteLink=new LinkLabel();
		this.bannerImage=new PictureBox();
		this.sideImage=new PictureBox();
		this.tableLayout=new TableLayoutPanel();
		((System.ComponentModel.ISupportInitialize)this.bannerImage).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.sideImage).BeginInit();
		this.tableLayout.SuspendLayout();
		this.SuspendLayout();
		
		this.productLabel.AutoSize=true;
		this.productLabel.BackColor=System.Drawing.SystemColors.Control;
		this.productLabel.Dock=DockStyle.Fill;
		this.productLabel.Font=new Font(ResourceStrings.GetString(23383205) , 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		this.productLabel.Location=new Point(6, 164);
		this.productLabel.Margin=new Padding(6, 0, 3, 0);
		this.productLabel.Name=ResourceStrings.GetString(23452874) ;
		this.productLabel.Padding=new Padding(0, 5, 0, 5);
		this.productLabel.Size=new Size(491, 28);
		this.productLabel.TabIndex=1;
		this.productLabel.Text=ResourceStrings.GetString(23452835) ;
		this.productLabel.TextAlign=ContentAlignment.MiddleCenter;
		
		this.copyrightLabel.AutoSize=true;
		this.copyrightLabel.Dock=DockStyle.Fill;
		this.copyrightLabel.Font=new Font(ResourceStrings.GetString(23383205) , 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		this.copyrightLabel.Location=new Point(6, 220);
		this.copyrightLabel.Margin=new Padding(6, 0, 3, 0);
		this.copyrightLabel.Name=ResourceStrings.GetString(23452816) ;
		this.copyrightLabel.Padding=new Padding(0, 5, 0, 5);
		this.copyrightLabel.Size=new Size(491, 28);
		this.copyrightLabel.TabIndex=3;
		this.copyrightLabel.Text=ResourceStrings.GetString(23452811) ;
		this.copyrightLabel.TextAlign=ContentAlignment.MiddleCenter;
		
		this.cancelButton.Anchor = AnchorStyles.None;
		this.cancelButton.DialogResult=DialogResult.Cancel;
		this.cancelButton.Location=new Point(494, 291);
		this.cancelButton.Name=ResourceStrings.GetString(23452795) ;
		this.cancelButton.Size=new Size(107, 37);
		this.cancelButton.TabIndex=0;
		this.cancelButton.Text=ResourceStrings.GetString(23452780) ;
		this.versionLabel.AutoSize=true;
		this.versionLabel.Dock=DockStyle.Fill;
		this.versionLabel.Font=new Font(ResourceStrings.GetString(23383205) , 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		this.versionLabel.Location=new Point(6, 192);
		this.versionLabel.Margin=new Padding(6, 0, 3, 0);
		this.versionLabel.Name=ResourceStrings.GetString(23452754) ;
		this.versionLabel.Padding=new Padding(0, 5, 0, 5);
		this.versionLabel.Size=new Size(491, 28);
		this.versionLabel.TabIndex=2;
		this.versionLabel.Text=ResourceStrings.GetString(23452751) ;
		this.versionLabel.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
		
		this.websiteLink.AutoSize=true;
		this.websiteLink.Dock=DockStyle.Fill;
		this.websiteLink.Location=new Point(3, 248);
		this.websiteLink.Name=ResourceStrings.GetString(23452721) ;
		this.websiteLink.Padding=new Padding(0, 5, 0, 0);
		this.websiteLink.Size=new Size(494, 28);
		this.websiteLink.TabIndex=5;
		this.websiteLink.TabStop=true;
		this.websiteLink.Text=ResourceStrings.GetString(23452715) ;
		this.websiteLink.TextAlign=ContentAlignment.MiddleCenter;
		this.websiteLink.LinkClicked+=new LinkLabelLinkClickedEventHandler(OnWebsiteLinkClicked);
		
		this.bannerImage.Image = ResourceImages.GetBitmap5();
		this.bannerImage.Location=new Point(3, 11);
		this.bannerImage.Name=ResourceStrings.GetString(23453179) ;
		this.bannerImage.Size=new Size(494, 150);
		this.bannerImage.SizeMode=PictureBoxSizeMode.StretchImage;
		this.bannerImage.TabIndex=7;
		this.bannerImage.TabStop=false;
		
		this.sideImage.BackColor=Color.Transparent;
		this.sideImage.Image = ResourceImages.GetBitmap1();
		this.sideImage.Location=new Point(12, 12);
		this.sideImage.Name=ResourceStrings.GetString(23453161) ;
		this.sideImage.Size=new Size(83, 350);
		this.sideImage.SizeMode=PictureBoxSizeMode.StretchImage;
		this.sideImage.TabIndex=6;
		this.sideImage.TabStop=false;
		
		this.tableLayout.ColumnCount=1;
		this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 500F));
		this.tableLayout.Controls.Add(this.bannerImage, 0, 0);
		this.tableLayout.Controls.Add(this.websiteLink, 0, 4);
		this.tableLayout.Controls.Add(this.versionLabel, 0, 2);
		this.tableLayout.Controls.Add(this.copyrightLabel, 0, 3);
		this.tableLayout.Controls.Add(this.productLabel, 0, 1);
		this.tableLayout.Location=new Point(101, 12);
		this.tableLayout.Name=ResourceStrings.GetString(23384536) ;
		this.tableLayout.Padding=new Padding(0, 8, 0, 8);
		this.tableLayout.RowCount=5;
		this.tableLayout.RowStyles.Add(new RowStyle());
		this.tableLayout.RowStyles.Add(new RowStyle());
		this.tableLayout.RowStyles.Add(new RowStyle());
		this.tableLayout.RowStyles.Add(new RowStyle());
		this.tableLayout.RowStyles.Add(new RowStyle());
		this.tableLayout.Size=new Size(500, 284);
		this.tableLayout.TabIndex=8;
		
		this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode=AutoScaleMode.Font;
		this.AutoSize=true;
		this.ClientSize=new System.Drawing.Size(624, 347);
		this.ControlBox=false;
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.tableLayout);
		this.Controls.Add(this.sideImage);
		this.FormBorderStyle=FormBorderStyle.FixedDialog;
		this.MaximizeBox=false;
		this.MinimizeBox=false;
		this.Name=ResourceStrings.GetString(23453127) ;
		this.Padding=new Padding(9);
		this.ShowIcon=false;
		this.ShowInTaskbar=false;
		this.StartPosition=FormStartPosition.CenterScreen;
		this.Text=ResourceStrings.GetString(23453104) ;
		this.Load+=new EventHandler(AboutDialog_Load);
		((System.ComponentModel.ISupportInitialize)(this.bannerImage)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.sideImage)).EndInit();
		this.tableLayout.ResumeLayout(false);
		this.tableLayout.PerformLayout();
		this.ResumeLayout(false);
	}
}
