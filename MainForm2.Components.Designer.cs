using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

public sealed partial class MainForm2 : System.Windows.Forms.Form
{
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
		this.MainMenu = new System.Windows.Forms.MenuStrip();
		this.FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.EditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.autoSaveItem = new System.Windows.Forms.ToolStripMenuItem();
		this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.ViewZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.LogCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.DataExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.ReportPublishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportArchiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportRestoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DetailSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.CellsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.RowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataSeparatorThree = new System.Windows.Forms.ToolStripSeparator();
		this.ContextSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.ViewPrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartTitleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSeparatorFive = new System.Windows.Forms.ToolStripSeparator();
		this.LogSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ExportSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.ViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.PrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SettingsSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SettingsResetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SortAscendingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SortDescendingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DbuVMenu = new System.Windows.Forms.ToolStripMenuItem();
		this.GroupByMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.HistoryBackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.HistoryForwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.FilterAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.FilterRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.BookmarkAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.BookmarkRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigateFirstMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.BookmarkListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.BookmarkClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigateStepMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigateNextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigatePreviousMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.UngroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SummaryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.DataClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.TrayExitSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.trayShowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolbarSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SettingsSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.DetailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.PrintPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsCalibrateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportShareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.NavigateSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.ReportEmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.FilterClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsColorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.LogSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.ToolsUserMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsThemeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsRoleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsLanguageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsConnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsDisconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsUpdateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsDiagnosticsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.LogClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartLegendMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSeparatorThree = new System.Windows.Forms.ToolStripSeparator();
		this.ChartExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartPrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.notesNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesCloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.notesCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSeparatorFour = new System.Windows.Forms.ToolStripSeparator();
		this.ReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportPrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.ChartAxisMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ReportSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayPauseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayResumeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayRestartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.toolbarOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolbarHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.trayMenuSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.trayMenuSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.trayMenuSeparatorThree = new System.Windows.Forms.ToolStripSeparator();
		this.ChartPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartPageSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.HelpContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartZoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
		this.HelpSupportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartZoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartResetZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ChartSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.toolbarRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolbarComboBox = new System.Windows.Forms.ToolStripComboBox();
		this.ToolsAlertsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsSnapshotMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
		this.mainTabs = new System.Windows.Forms.TabControl();
		this.graphTab = new System.Windows.Forms.TabPage();
		this.ReportGroup = new System.Windows.Forms.GroupBox();
		this.OptionButtonLayout = new System.Windows.Forms.TableLayoutPanel();
		this.AlertPasteButton = new System.Windows.Forms.Button();
		this.AlertDisableButton = new System.Windows.Forms.Button();
		this.AlertHelpButton = new System.Windows.Forms.Button();
		this.AlertCopyButton = new System.Windows.Forms.Button();
		this.AlertSnoozeButton = new System.Windows.Forms.Button();
		this.AlertEnableButton = new System.Windows.Forms.Button();
		this.AlertCancelButton = new System.Windows.Forms.Button();
		this.AlertResetButton = new System.Windows.Forms.Button();
		this.AlertAddButton = new System.Windows.Forms.Button();
		this.AlertRemoveButton = new System.Windows.Forms.Button();
		this.AlertEditButton = new System.Windows.Forms.Button();
		this.AlertUpButton = new System.Windows.Forms.Button();
		this.AlertApplyButton = new System.Windows.Forms.Button();
		this.AlertDownButton = new System.Windows.Forms.Button();
		this.AlertTestButton = new System.Windows.Forms.Button();
		this.PageContextTab = new System.Windows.Forms.TabPage();
		this.PowerChannelTab = new System.Windows.Forms.TabPage();
		this.HistoryPanel = new System.Windows.Forms.Panel();
		this.PageDataTab = new System.Windows.Forms.TabPage();
		this.DataPanel = new System.Windows.Forms.Panel();
		this.deviceConnection = new CaptureView();
		this.PageSettingsTab = new System.Windows.Forms.TabPage();
		this.AlertPanel = new System.Windows.Forms.Panel();
		this.ToolLayout = new System.Windows.Forms.TableLayoutPanel();
		this.NotesGroup = new System.Windows.Forms.GroupBox();
		this.NotesLayout = new System.Windows.Forms.TableLayoutPanel();
		this.NotesSearchBox = new System.Windows.Forms.TextBox();
		this.NotesSearchLabel = new System.Windows.Forms.Label();
		this.NotesTextBox = new System.Windows.Forms.TextBox();
		this.NotesLabel = new System.Windows.Forms.Label();
		this.notesPinCheck = new System.Windows.Forms.CheckBox();
		this.notesWrapCheck = new System.Windows.Forms.CheckBox();
		this.FilterGroup = new System.Windows.Forms.GroupBox();
		this.FooterLayout = new System.Windows.Forms.TableLayoutPanel();
		this.FilterApplyButton = new System.Windows.Forms.Button();
		this.FilterWidthBox = new System.Windows.Forms.TextBox();
		this.FilterWidthLabel = new System.Windows.Forms.Label();
		this.ZoomGroup = new System.Windows.Forms.GroupBox();
		this.ChartLayout = new System.Windows.Forms.TableLayoutPanel();
		this.FilterHeightLabel = new System.Windows.Forms.Label();
		this.ChartTypeComboBox = new System.Windows.Forms.ComboBox();
		this.FilterHeightBox = new System.Windows.Forms.TextBox();
		this.ChartTypeLabel = new System.Windows.Forms.Label();
		this.ZoomLabel = new System.Windows.Forms.Label();
		this.ZoomResetButton = new System.Windows.Forms.Button();
		this.ChartPanel = new System.Windows.Forms.Panel();
		this.recordList = new RecordList();
		this.OptionsGroup = new System.Windows.Forms.GroupBox();
		this.OptionsLayout = new System.Windows.Forms.TableLayoutPanel();
		this.OptionStepLabel = new System.Windows.Forms.Label();
		this.OptionShowGridCheck = new System.Windows.Forms.CheckBox();
		this.OptionShowLegendCheck = new System.Windows.Forms.CheckBox();
		this.OptionLabel = new System.Windows.Forms.Label();
		this.OptionComboBox = new System.Windows.Forms.ComboBox();
		this.OptionAutoScaleCheck = new System.Windows.Forms.CheckBox();
		this.OptionStepUpDown = new System.Windows.Forms.NumericUpDown();
		this.OptionHintLabel = new System.Windows.Forms.Label();
		this.OptionNoteLabel = new System.Windows.Forms.Label();
		this.OptionOkButton = new System.Windows.Forms.Button();
		this.OptionCancelButton = new System.Windows.Forms.Button();
		this.PageLogTab = new System.Windows.Forms.TabPage();
		this.LogTextBox = new System.Windows.Forms.TextBox();
		this.PanelContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.ToolsExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsResetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsSeparatorFour = new System.Windows.Forms.ToolStripSeparator();
		this.ContextCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ContextDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
		this.ToolsRestoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.ToolsSeparatorThree = new System.Windows.Forms.ToolStripSeparator();
		this.ToolsBackupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.StatusBar = new System.Windows.Forms.StatusStrip();
		this.StatusMessageLabel = new System.Windows.Forms.ToolStripStatusLabel();
		this.StatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
		this.ChartStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
		this.StatusTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
		this.PageAlertsTab = new System.Windows.Forms.TabPage();
		this.AlertMessageBox = new System.Windows.Forms.TextBox();
		this.AlertUnitLabel = new System.Windows.Forms.Label();
		this.AlertMessageLabel = new System.Windows.Forms.Label();
		this.AlertStatusLabel = new System.Windows.Forms.Label();
		this.AlertGroup = new System.Windows.Forms.GroupBox();
		this.AlertThresholdUpDown = new System.Windows.Forms.NumericUpDown();
		this.AlertThresholdLabel = new System.Windows.Forms.Label();
		this.AlertIntervalUpDown = new System.Windows.Forms.NumericUpDown();
		this.AlertIntervalLabel = new System.Windows.Forms.Label();
		this.HintTooltip = new System.Windows.Forms.ToolTip(this.components);
		this.ZoomInButton = new System.Windows.Forms.Button();
		this.ZoomOutButton = new System.Windows.Forms.Button();
		this.ChartTypeApplyButton = new System.Windows.Forms.Button();
		this.StartButton = new System.Windows.Forms.Button();
		this.ChartPrintDocument = new System.Drawing.Printing.PrintDocument();
		this.ChartPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
		this.ChartPrintDialog = new System.Windows.Forms.PrintDialog();
		this.alertView = new ZedGraphControl();
		this.MainMenu.SuspendLayout();
		this.mainTabs.SuspendLayout();
		this.graphTab.SuspendLayout();
		this.PowerChannelTab.SuspendLayout();
		this.PageDataTab.SuspendLayout();
		this.DataPanel.SuspendLayout();
		this.PageSettingsTab.SuspendLayout();
		this.AlertPanel.SuspendLayout();
		this.ToolLayout.SuspendLayout();
		this.NotesGroup.SuspendLayout();
		this.NotesLayout.SuspendLayout();
		this.FilterGroup.SuspendLayout();
		this.FooterLayout.SuspendLayout();
		this.ZoomGroup.SuspendLayout();
		this.ChartLayout.SuspendLayout();
		this.ChartPanel.SuspendLayout();
		this.OptionsGroup.SuspendLayout();
		this.OptionsLayout.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.OptionStepUpDown)).BeginInit();
		this.PageLogTab.SuspendLayout();
		this.PanelContextMenu.SuspendLayout();
		this.StatusBar.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.AlertThresholdUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AlertIntervalUpDown)).BeginInit();
		this.SuspendLayout();
		// 
		// MainMenu
		// 
		this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FileMenuItem,
			this.PrintMenuItem,
			this.ChartCopyMenuItem,
			this.ChartPreviewMenuItem,
			this.ToolbarComboBox,
			this.ToolsAlertsMenuItem
		});
		this.MainMenu.Location = new System.Drawing.Point(0, 0);
		this.MainMenu.Name = ResourceStrings.GetString(23412205);
		this.MainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
		this.MainMenu.Size = new System.Drawing.Size(1092, 31);
		this.MainMenu.TabIndex = 46;
		this.MainMenu.Text = ResourceStrings.GetString(23412190);
		// 
		// FileMenuItem
		// 
		this.FileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ExitMenuItem,
			this.ToolsMenuItem,
			this.EditMenuItem,
			this.autoSaveItem,
			this.OpenMenuItem,
			this.DataSeparatorOne,
			this.ViewZoomMenuItem,
			this.LogCopyMenuItem,
			this.DataSeparatorTwo,
			this.DataExportMenuItem,
			this.DataImportMenuItem,
			this.DataRefreshMenuItem,
			this.ReportSeparatorTwo,
			this.ReportPublishMenuItem,
			this.ReportArchiveMenuItem,
			this.ReportDeleteMenuItem,
			this.ReportRestoreMenuItem,
			this.DetailSeparator,
			this.CellsMenuItem,
			this.RowsMenuItem,
			this.ColumnsMenuItem,
			this.DataSeparatorThree,
			this.ContextSelectAllMenuItem,
			this.ContextSeparatorOne,
			this.ViewPrintMenuItem,
			this.ChartTitleMenuItem,
			this.ChartSaveMenuItem,
			this.ChartSeparatorFive,
			this.LogSaveMenuItem,
			this.ExportSeparator,
			this.ViewMenuItem
		});
		this.FileMenuItem.Name = ResourceStrings.GetString(23412163);
		this.FileMenuItem.Size = new System.Drawing.Size(37, 27);
		this.FileMenuItem.Text = ResourceStrings.GetString(23412144);
		this.FileMenuItem.DropDownOpening += new System.EventHandler(this.OnFileMenuOpening);
		// 
		// ExitMenuItem
		// 
		this.ExitMenuItem.Name = ResourceStrings.GetString(23412132);
		this.ExitMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ExitMenuItem.Text = ResourceStrings.GetString(23412114);
		this.ExitMenuItem.Click += new System.EventHandler(this.OnLoadRfeClick);
		// 
		// ToolsMenuItem
		// 
		this.ToolsMenuItem.Name = ResourceStrings.GetString(23412085);
		this.ToolsMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ToolsMenuItem.Text = ResourceStrings.GetString(23412071);
		this.ToolsMenuItem.DropDownOpening += new System.EventHandler(this.RebuildRecentFilesMenu);
		// EditMenuItem
		// 
		this.EditMenuItem.Name = ResourceStrings.GetString(23412058);
		this.EditMenuItem.Size = new System.Drawing.Size(300, 22);
		this.EditMenuItem.Text = ResourceStrings.GetString(23412022);
		this.EditMenuItem.Click += new System.EventHandler(this.OnSaveRfeClick);
		// 
		// autoSaveItem
		// 
		this.autoSaveItem.CheckOnClick = true;
		this.autoSaveItem.Name = ResourceStrings.GetString(23412011);
		this.autoSaveItem.Size = new System.Drawing.Size(300, 22);
		this.autoSaveItem.Text = ResourceStrings.GetString(23411971);
		// 
		// OpenMenuItem
		// 
		this.OpenMenuItem.CheckOnClick = true;
		this.OpenMenuItem.Name = ResourceStrings.GetString(23411436);
		this.OpenMenuItem.Size = new System.Drawing.Size(300, 22);
		this.OpenMenuItem.Text = ResourceStrings.GetString(23411398);
		// 
		// DataSeparatorOne
		// 
		this.DataSeparatorOne.Name = ResourceStrings.GetString(23411384);
		this.DataSeparatorOne.Size = new System.Drawing.Size(297, 6);
		// 
		// ViewZoomMenuItem
		// 
		this.ViewZoomMenuItem.Name = ResourceStrings.GetString(23411358);
		this.ViewZoomMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ViewZoomMenuItem.Text = ResourceStrings.GetString(23411317);
		this.ViewZoomMenuItem.Click += new System.EventHandler(this.OnExportCumulativeCsvClick);
		// 
		// LogCopyMenuItem
		// 
		this.LogCopyMenuItem.Name = ResourceStrings.GetString(23411295);
		this.LogCopyMenuItem.Size = new System.Drawing.Size(300, 22);
		this.LogCopyMenuItem.Text = ResourceStrings.GetString(23411277);
		this.LogCopyMenuItem.Click += new System.EventHandler(this.OnExportStepCsvClick);
		// 
		// DataSeparatorTwo
		// 
		this.DataSeparatorTwo.Name = ResourceStrings.GetString(23411242);
		this.DataSeparatorTwo.Size = new System.Drawing.Size(297, 6);
		// 
		// DataExportMenuItem
		// 
		this.DataExportMenuItem.Name = ResourceStrings.GetString(23411200);
		this.DataExportMenuItem.Size = new System.Drawing.Size(300, 22);
		this.DataExportMenuItem.Text = ResourceStrings.GetString(23411710);
		this.DataExportMenuItem.Click += new System.EventHandler(this.OnSaveCaptureClick);
		// 
		// DataImportMenuItem
		// 
		this.DataImportMenuItem.Name = ResourceStrings.GetString(23411675);
		this.DataImportMenuItem.Size = new System.Drawing.Size(300, 22);
		this.DataImportMenuItem.Text = ResourceStrings.GetString(23411657);
		this.DataImportMenuItem.Click += new System.EventHandler(this.OnLoadCaptureClick);
		// 
		// DataRefreshMenuItem
		// 
		this.DataRefreshMenuItem.Name = ResourceStrings.GetString(23411607);
		this.DataRefreshMenuItem.Size = new System.Drawing.Size(300, 22);
		this.DataRefreshMenuItem.Text = ResourceStrings.GetString(23411597);
		this.DataRefreshMenuItem.Click += new System.EventHandler(this.OnSaveScreenshotClick);
		// 
		// ReportSeparatorTwo
		// 
		this.ReportSeparatorTwo.Name = ResourceStrings.GetString(23411566);
		this.ReportSeparatorTwo.Size = new System.Drawing.Size(297, 6);
		// 
		// ReportPublishMenuItem
		// 
		this.ReportPublishMenuItem.Name = ResourceStrings.GetString(23411523);
		this.ReportPublishMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ReportPublishMenuItem.Text = ResourceStrings.GetString(23411492);
		this.ReportPublishMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			try
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = ResourceStrings.GetString(23411907);
					dialog.FilterIndex = 1;
					dialog.RestoreDirectory = false;
					dialog.InitialDirectory = exportFolder;
					dialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.tHistory);
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						LogMessage(ResourceStrings.GetString(23411825) + dialog.FileName + ResourceStrings.GetString(23366184) + analyzer.GetActiveInfo().Dump(), false);
						analyzer.SaveCurrentSweep(dialog.FileName);
						exportFolder = System.IO.Path.GetDirectoryName(dialog.FileName);
						FilterHeightBox.Text = exportFolder;
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		});
		// 
		// ReportArchiveMenuItem
		// 
		this.ReportArchiveMenuItem.Name = ResourceStrings.GetString(23411457);
		this.ReportArchiveMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ReportArchiveMenuItem.Text = ResourceStrings.GetString(23410914);
		this.ReportArchiveMenuItem.Click += new System.EventHandler(this.OnOpenFileClick);
		// ReportDeleteMenuItem
		// 
		this.ReportDeleteMenuItem.Name = ResourceStrings.GetString(23410882);
		this.ReportDeleteMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ReportDeleteMenuItem.Text = ResourceStrings.GetString(23410864);
		this.ReportDeleteMenuItem.Click += new System.EventHandler(this.OnSaveReportAs);
		// 
		// ReportRestoreMenuItem
		// 
		this.ReportRestoreMenuItem.Name = ResourceStrings.GetString(23410834);
		this.ReportRestoreMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ReportRestoreMenuItem.Text = ResourceStrings.GetString(23410829);
		this.ReportRestoreMenuItem.Click += new System.EventHandler(this.OnSaveDataAs);
		// 
		// DetailSeparator
		// 
		this.DetailSeparator.Name = ResourceStrings.GetString(23410799);
		this.DetailSeparator.Size = new System.Drawing.Size(297, 6);
		// 
		// CellsMenuItem
		// 
		this.CellsMenuItem.CheckOnClick = true;
		this.CellsMenuItem.Name = ResourceStrings.GetString(23410756);
		this.CellsMenuItem.Size = new System.Drawing.Size(300, 22);
		this.CellsMenuItem.Text = ResourceStrings.GetString(23410724);
		this.CellsMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			UpdateCellsView();
		});
		// 
		// RowsMenuItem
		// 
		this.RowsMenuItem.Name = ResourceStrings.GetString(23411189);
		this.RowsMenuItem.Size = new System.Drawing.Size(300, 22);
		this.RowsMenuItem.Text = ResourceStrings.GetString(23411177);
		this.RowsMenuItem.Click += new System.EventHandler(this.OnRunSweepClick);
		// 
		// ColumnsMenuItem
		// 
		this.ColumnsMenuItem.Name = ResourceStrings.GetString(23411121);
		this.ColumnsMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ColumnsMenuItem.Text = ResourceStrings.GetString(23411088);
		this.ColumnsMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			this.ColumnsMenuItem.Checked = !this.ColumnsMenuItem.Checked;
			UpdateInfoPanel(leftPanel, analyzer);
			RefreshGraphs();
		});
		// DataSeparatorThree
		// 
		this.DataSeparatorThree.Name = ResourceStrings.GetString(23411068);
		this.DataSeparatorThree.Size = new System.Drawing.Size(297, 6);
		// 
		// ContextSelectAllMenuItem
		// 
		this.ContextSelectAllMenuItem.Name = ResourceStrings.GetString(23411026);
		this.ContextSelectAllMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ContextSelectAllMenuItem.Text = ResourceStrings.GetString(23411021);
		this.ContextSelectAllMenuItem.Click += new System.EventHandler(this.OnSaveScreenshotClick);
		// ContextSeparatorOne
		// 
		this.ContextSeparatorOne.Name = ResourceStrings.GetString(23410966);
		this.ContextSeparatorOne.Size = new System.Drawing.Size(297, 6);
		// ViewPrintMenuItem
		// 
		this.ViewPrintMenuItem.Name = ResourceStrings.GetString(23410955);
		this.ViewPrintMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ViewPrintMenuItem.Text = ResourceStrings.GetString(23410407);
		this.ViewPrintMenuItem.Click += new System.EventHandler(this.OnViewPrintMenuItemClick);
		// 
		// ChartTitleMenuItem
		// 
		this.ChartTitleMenuItem.Name = ResourceStrings.GetString(23410386);
		this.ChartTitleMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ChartTitleMenuItem.Text = ResourceStrings.GetString(23410379);
		this.ChartTitleMenuItem.Click += new System.EventHandler(this.OnChartTitleMenuItemClick);
		// 
		// ChartSaveMenuItem
		// 
		this.ChartSaveMenuItem.Name = ResourceStrings.GetString(23410339);
		this.ChartSaveMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ChartSaveMenuItem.Text = ResourceStrings.GetString(23410323);
		this.ChartSaveMenuItem.Click += new System.EventHandler(this.OnSaveScreenshotClick);
		// 
		// ChartSeparatorFive
		// 
		this.ChartSeparatorFive.Name = ResourceStrings.GetString(23410307);
		this.ChartSeparatorFive.Size = new System.Drawing.Size(297, 6);
		// 
		// LogSaveMenuItem
		// 
		this.LogSaveMenuItem.Name = ResourceStrings.GetString(23410296);
		this.LogSaveMenuItem.Size = new System.Drawing.Size(300, 22);
		this.LogSaveMenuItem.Text = ResourceStrings.GetString(23410269);
		this.LogSaveMenuItem.Click += new System.EventHandler(this.OnResetBufferClick);
		// 
		// ExportSeparator
		// 
		this.ExportSeparator.Name = ResourceStrings.GetString(23410234);
		this.ExportSeparator.Size = new System.Drawing.Size(297, 6);
		// 
		// ViewMenuItem
		// 
		this.ViewMenuItem.Name = ResourceStrings.GetString(23410192);
		this.ViewMenuItem.Size = new System.Drawing.Size(300, 22);
		this.ViewMenuItem.Text = ResourceStrings.GetString(23410190);
		this.ViewMenuItem.Click += new System.EventHandler(this.OnExitClick);
		// 
		// PrintMenuItem
		// 
		this.PrintMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.SettingsSaveMenuItem,
			this.SettingsResetMenuItem,
			this.SortAscendingMenuItem,
			this.ToolsSeparatorOne,
			this.HistoryBackMenuItem,
			this.SummaryMenuItem,
			this.DataClearMenuItem,
			this.TrayExitSeparator,
			this.trayShowMenuItem,
			this.SettingsSeparator,
			this.DetailMenuItem,
			this.ToolsCalibrateMenuItem,
			this.ToolsOptionsMenuItem,
			this.ReportShareMenuItem,
			this.NavigateSeparator,
			this.ReportEmailMenuItem,
			this.FilterClearMenuItem,
			this.ToolsColorMenuItem,
			this.LogSeparator,
			this.ToolsUserMenuItem,
			this.ToolsConnectMenuItem,
			this.ContextPropertiesMenuItem,
			this.ToolsDiagnosticsMenuItem,
			this.ContextSeparatorTwo,
			this.LogClearMenuItem
		});
		this.PrintMenuItem.Name = ResourceStrings.GetString(23410674);
		this.PrintMenuItem.Size = new System.Drawing.Size(44, 27);
		this.PrintMenuItem.Text = ResourceStrings.GetString(23410671);
		this.PrintMenuItem.DropDownOpening += new System.EventHandler(this.OnPrintMenuOpening);
		// 
		// SettingsSaveMenuItem
		// 
		this.SettingsSaveMenuItem.CheckOnClick = true;
		this.SettingsSaveMenuItem.Name = ResourceStrings.GetString(23410643);
		this.SettingsSaveMenuItem.Size = new System.Drawing.Size(243, 22);
		this.SettingsSaveMenuItem.Text = ResourceStrings.GetString(23410624);
		this.SettingsSaveMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			ApplyColorTheme();
			this.Invalidate();
			if (this.mainTabs.SelectedTab == this.PageContextTab || IsWaterfallChecked())
			{
				UpdateGraphSettings();
			}
			TraceLog.AppendResponse(this.SettingsSaveMenuItem.Checked ? AnalyticsEvent.DARK_THEME_ON : AnalyticsEvent.DARK_THEME_OFF, string.Empty);
		});
		// 
		// SettingsResetMenuItem
		// 
		this.SettingsResetMenuItem.CheckOnClick = true;
		this.SettingsResetMenuItem.Name = ResourceStrings.GetString(23410617);
		this.SettingsResetMenuItem.Size = new System.Drawing.Size(243, 22);
		this.SettingsResetMenuItem.Text = ResourceStrings.GetString(23410591);
		this.SettingsResetMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			UpdateLayout();
		});
		// 
		// SortAscendingMenuItem
		// 
		this.SortAscendingMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.SortDescendingMenuItem,
			this.DbuVMenu,
			this.GroupByMenuItem
		});
		this.SortAscendingMenuItem.Name = ResourceStrings.GetString(23410547);
		this.SortAscendingMenuItem.Size = new System.Drawing.Size(243, 22);
		this.SortAscendingMenuItem.Text = ResourceStrings.GetString(23410538);
		// 
		// SortDescendingMenuItem
		// 
		this.SortDescendingMenuItem.AutoToolTip = true;
		this.SortDescendingMenuItem.Name = ResourceStrings.GetString(23410499);
		this.SortDescendingMenuItem.Size = new System.Drawing.Size(102, 22);
		this.SortDescendingMenuItem.Text = ResourceStrings.GetString(23410481);
		this.SortDescendingMenuItem.ToolTipText = ResourceStrings.GetString(23410470);
		this.SortDescendingMenuItem.Click += new System.EventHandler(this.OnAmplitudeUnitChanged);
		// 
		// DbuVMenu
		// 
		this.DbuVMenu.AutoToolTip = true;
		this.DbuVMenu.Name = ResourceStrings.GetString(23410436);
		this.DbuVMenu.Size = new System.Drawing.Size(102, 22);
		this.DbuVMenu.Text = ResourceStrings.GetString(23409905);
		this.DbuVMenu.ToolTipText = ResourceStrings.GetString(23409893);
		this.DbuVMenu.Click += new System.EventHandler(this.OnAmplitudeUnitChanged);
		// 
		// GroupByMenuItem
		// 
		this.GroupByMenuItem.Name = ResourceStrings.GetString(23409859);
		this.GroupByMenuItem.Size = new System.Drawing.Size(102, 22);
		this.GroupByMenuItem.Text = ResourceStrings.GetString(23409840);
		this.GroupByMenuItem.Click += new System.EventHandler(this.OnAmplitudeUnitChanged);
		// 
		// ToolsSeparatorOne
		// 
		this.ToolsSeparatorOne.Name = ResourceStrings.GetString(23409828);
		this.ToolsSeparatorOne.Size = new System.Drawing.Size(240, 6);
		// 
		// HistoryBackMenuItem
		// 
		this.HistoryBackMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.HistoryForwardMenuItem,
			this.NavigateMenuItem,
			this.NavigateFirstMenuItem,
			this.NavigateStepMenuItem,
			this.UngroupMenuItem
		});
		this.HistoryBackMenuItem.Name = ResourceStrings.GetString(23409817);
		this.HistoryBackMenuItem.Size = new System.Drawing.Size(243, 22);
		this.HistoryBackMenuItem.Text = ResourceStrings.GetString(23409780);
		// 
		// HistoryForwardMenuItem
		// 
		this.HistoryForwardMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FilterAddMenuItem,
			this.FilterRemoveMenuItem
		});
		this.HistoryForwardMenuItem.Name = ResourceStrings.GetString(23409761);
		this.HistoryForwardMenuItem.Size = new System.Drawing.Size(165, 22);
		this.HistoryForwardMenuItem.Text = ResourceStrings.GetString(23409742);
		// 
		// FilterAddMenuItem
		// 
		this.FilterAddMenuItem.Name = ResourceStrings.GetString(23409701);
		this.FilterAddMenuItem.Size = new System.Drawing.Size(106, 22);
		this.FilterAddMenuItem.Text = ResourceStrings.GetString(23409679);
		this.FilterAddMenuItem.Click += new System.EventHandler(this.OnHistoryForwardOptionClick);
		// 
		// FilterRemoveMenuItem
		// 
		this.FilterRemoveMenuItem.Name = ResourceStrings.GetString(23410161);
		this.FilterRemoveMenuItem.Size = new System.Drawing.Size(106, 22);
		this.FilterRemoveMenuItem.Text = ResourceStrings.GetString(23410139);
		this.FilterRemoveMenuItem.Click += new System.EventHandler(this.OnHistoryForwardOptionClick);
		// 
		// NavigateMenuItem
		// 
		this.NavigateMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BookmarkAddMenuItem,
			this.BookmarkRemoveMenuItem
		});
		this.NavigateMenuItem.Name = ResourceStrings.GetString(23410125);
		this.NavigateMenuItem.Size = new System.Drawing.Size(165, 22);
		this.NavigateMenuItem.Text = ResourceStrings.GetString(23410095);
		// 
		// BookmarkAddMenuItem
		// 
		this.BookmarkAddMenuItem.Name = ResourceStrings.GetString(23410075);
		this.BookmarkAddMenuItem.Size = new System.Drawing.Size(106, 22);
		this.BookmarkAddMenuItem.Text = ResourceStrings.GetString(23409679);
		this.BookmarkAddMenuItem.Click += new System.EventHandler(this.OnNavigateOptionClick);
		// 
		// BookmarkRemoveMenuItem
		// 
		this.BookmarkRemoveMenuItem.Name = ResourceStrings.GetString(23410042);
		this.BookmarkRemoveMenuItem.Size = new System.Drawing.Size(106, 22);
		this.BookmarkRemoveMenuItem.Text = ResourceStrings.GetString(23410139);
		this.BookmarkRemoveMenuItem.Click += new System.EventHandler(this.OnNavigateOptionClick);
		// 
		// NavigateFirstMenuItem
		// 
		this.NavigateFirstMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BookmarkListMenuItem,
			this.BookmarkClearMenuItem
		});
		this.NavigateFirstMenuItem.Name = ResourceStrings.GetString(23410009);
		this.NavigateFirstMenuItem.Size = new System.Drawing.Size(165, 22);
		this.NavigateFirstMenuItem.Text = ResourceStrings.GetString(23409977);
		// 
		// BookmarkListMenuItem
		// 
		this.BookmarkListMenuItem.Name = ResourceStrings.GetString(23409939);
		this.BookmarkListMenuItem.Size = new System.Drawing.Size(106, 22);
		this.BookmarkListMenuItem.Text = ResourceStrings.GetString(23409679);
		this.BookmarkListMenuItem.Click += new System.EventHandler(this.OnNavigateFirstOptionClick);
		// 
		// BookmarkClearMenuItem
		// 
		this.BookmarkClearMenuItem.Name = ResourceStrings.GetString(23409392);
		this.BookmarkClearMenuItem.Size = new System.Drawing.Size(106, 22);
		this.BookmarkClearMenuItem.Text = ResourceStrings.GetString(23410139);
		this.BookmarkClearMenuItem.Click += new System.EventHandler(this.OnNavigateFirstOptionClick);
		// 
		// NavigateStepMenuItem
		// 
		this.NavigateStepMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.NavigateNextMenuItem,
			this.NavigatePreviousMenuItem
		});
		this.NavigateStepMenuItem.Name = ResourceStrings.GetString(23409373);
		this.NavigateStepMenuItem.Size = new System.Drawing.Size(165, 22);
		this.NavigateStepMenuItem.Text = ResourceStrings.GetString(23409331);
		// 
		// NavigateNextMenuItem
		// 
		this.NavigateNextMenuItem.Name = ResourceStrings.GetString(23409317);
		this.NavigateNextMenuItem.Size = new System.Drawing.Size(97, 22);
		this.NavigateNextMenuItem.Text = ResourceStrings.GetString(23409304);
		this.NavigateNextMenuItem.Click += new System.EventHandler(this.OnStepRightClick);
		// 
		// NavigatePreviousMenuItem
		// 
		this.NavigatePreviousMenuItem.Name = ResourceStrings.GetString(23409293);
		this.NavigatePreviousMenuItem.Size = new System.Drawing.Size(97, 22);
		this.NavigatePreviousMenuItem.Text = ResourceStrings.GetString(23409248);
		this.NavigatePreviousMenuItem.Click += new System.EventHandler(this.OnStepLeftClick);
		// 
		// UngroupMenuItem
		// 
		this.UngroupMenuItem.CheckOnClick = true;
		this.UngroupMenuItem.Name = ResourceStrings.GetString(23409237);
		this.UngroupMenuItem.Size = new System.Drawing.Size(165, 22);
		this.UngroupMenuItem.Text = ResourceStrings.GetString(23409203);
		this.UngroupMenuItem.Click += new System.EventHandler(this.OnUngroupClick);
		// 
		// SummaryMenuItem
		// 
		this.SummaryMenuItem.Name = ResourceStrings.GetString(23409184);
		this.SummaryMenuItem.Size = new System.Drawing.Size(243, 22);
		this.SummaryMenuItem.Text = ResourceStrings.GetString(23409182);
		// 
		// DataClearMenuItem
		// 
		this.DataClearMenuItem.CheckOnClick = true;
		this.DataClearMenuItem.Name = ResourceStrings.GetString(23409167);
		this.DataClearMenuItem.Size = new System.Drawing.Size(243, 22);
		this.DataClearMenuItem.Text = ResourceStrings.GetString(23409660);
		this.DataClearMenuItem.CheckedChanged += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// TrayExitSeparator
		// 
		this.TrayExitSeparator.Name = ResourceStrings.GetString(23409631);
		this.TrayExitSeparator.Size = new System.Drawing.Size(240, 6);
		// 
		// trayShowMenuItem
		// 
		this.trayShowMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.trayHideMenuItem,
			this.toolbarSaveMenuItem
		});
		this.trayShowMenuItem.Name = ResourceStrings.GetString(23409588);
		this.trayShowMenuItem.Size = new System.Drawing.Size(243, 22);
		this.trayShowMenuItem.Text = ResourceStrings.GetString(23409580);
		// 
		// trayHideMenuItem
		// 
		this.trayHideMenuItem.Name = ResourceStrings.GetString(23409542);
		this.trayHideMenuItem.Size = new System.Drawing.Size(224, 22);
		this.trayHideMenuItem.Text = ResourceStrings.GetString(23409509);
		this.trayHideMenuItem.Click += new System.EventHandler(this.OpenAddEntryDialog);
		// 
		// toolbarSaveMenuItem
		// 
		this.toolbarSaveMenuItem.Name = ResourceStrings.GetString(23409474);
		this.toolbarSaveMenuItem.Size = new System.Drawing.Size(224, 22);
		this.toolbarSaveMenuItem.Text = ResourceStrings.GetString(23409470);
		this.toolbarSaveMenuItem.Click += new System.EventHandler(this.OpenOptionsDialog);
		// 
		// SettingsSeparator
		// 
		this.SettingsSeparator.Name = ResourceStrings.GetString(23409429);
		this.SettingsSeparator.Size = new System.Drawing.Size(240, 6);
		// 
		// DetailMenuItem
		// 
		this.DetailMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PrintPreviewMenuItem,
			this.SettingsMenuItem,
			this.HelpMenuItem,
			this.AboutMenuItem,
			this.ChartGridMenuItem
		});
		this.DetailMenuItem.Name = ResourceStrings.GetString(23409419);
		this.DetailMenuItem.Size = new System.Drawing.Size(243, 22);
		this.DetailMenuItem.Text = ResourceStrings.GetString(23408875);
		// 
		// PrintPreviewMenuItem
		// 
		this.PrintPreviewMenuItem.CheckOnClick = true;
		this.PrintPreviewMenuItem.Name = ResourceStrings.GetString(23408857);
		this.PrintPreviewMenuItem.Size = new System.Drawing.Size(153, 22);
		this.PrintPreviewMenuItem.Text = ResourceStrings.GetString(23408817);
		this.PrintPreviewMenuItem.Click += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// SettingsMenuItem
		// 
		this.SettingsMenuItem.CheckOnClick = true;
		this.SettingsMenuItem.Name = ResourceStrings.GetString(23408812);
		this.SettingsMenuItem.Size = new System.Drawing.Size(153, 22);
		this.SettingsMenuItem.Text = ResourceStrings.GetString(23408772);
		this.SettingsMenuItem.Click += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// HelpMenuItem
		// 
		this.HelpMenuItem.CheckOnClick = true;
		this.HelpMenuItem.Name = ResourceStrings.GetString(23408767);
		this.HelpMenuItem.Size = new System.Drawing.Size(153, 22);
		this.HelpMenuItem.Text = ResourceStrings.GetString(23408748);
		this.HelpMenuItem.Click += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// AboutMenuItem
		// 
		this.AboutMenuItem.CheckOnClick = true;
		this.AboutMenuItem.Name = ResourceStrings.GetString(23408711);
		this.AboutMenuItem.Size = new System.Drawing.Size(153, 22);
		this.AboutMenuItem.Text = ResourceStrings.GetString(23408692);
		this.AboutMenuItem.Click += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// ChartGridMenuItem
		// 
		this.ChartGridMenuItem.CheckOnClick = true;
		this.ChartGridMenuItem.Name = ResourceStrings.GetString(23408672);
		this.ChartGridMenuItem.Size = new System.Drawing.Size(153, 22);
		this.ChartGridMenuItem.Text = ResourceStrings.GetString(23408665);
		this.ChartGridMenuItem.Click += new System.EventHandler(this.OnDisplayOptionChanged);
		// 
		// ToolsCalibrateMenuItem
		// 
		this.ToolsCalibrateMenuItem.CheckOnClick = true;
		this.ToolsCalibrateMenuItem.Name = ResourceStrings.GetString(23409140);
		this.ToolsCalibrateMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsCalibrateMenuItem.Text = ResourceStrings.GetString(23409135);
		this.ToolsCalibrateMenuItem.Click += new System.EventHandler(this.OnSweepStopRequested);
		// 
		// ToolsOptionsMenuItem
		// 
		this.ToolsOptionsMenuItem.CheckOnClick = true;
		this.ToolsOptionsMenuItem.Name = ResourceStrings.GetString(23409117);
		this.ToolsOptionsMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsOptionsMenuItem.Text = ResourceStrings.GetString(23409077);
		this.ToolsOptionsMenuItem.Click += new System.EventHandler(this.OnSweepStateChanged);
		// 
		// ReportShareMenuItem
		// 
		this.ReportShareMenuItem.Checked = true;
		this.ReportShareMenuItem.CheckOnClick = true;
		this.ReportShareMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
		this.ReportShareMenuItem.Name = ResourceStrings.GetString(23409057);
		this.ReportShareMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ReportShareMenuItem.Text = ResourceStrings.GetString(23409052);
		this.ReportShareMenuItem.Click += new System.EventHandler(this.OnDeviceStateChanged);
		// 
		// NavigateSeparator
		// 
		this.NavigateSeparator.Name = ResourceStrings.GetString(23409033);
		this.NavigateSeparator.Size = new System.Drawing.Size(240, 6);
		// 
		// ReportEmailMenuItem
		// 
		this.ReportEmailMenuItem.Checked = true;
		this.ReportEmailMenuItem.CheckOnClick = true;
		this.ReportEmailMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
		this.ReportEmailMenuItem.Name = ResourceStrings.GetString(23409006);
		this.ReportEmailMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ReportEmailMenuItem.Text = ResourceStrings.GetString(23408987);
		this.ReportEmailMenuItem.Click += new System.EventHandler(this.OnDeviceModeChanged);
		// 
		// FilterClearMenuItem
		// 
		this.FilterClearMenuItem.CheckOnClick = true;
		this.FilterClearMenuItem.Name = ResourceStrings.GetString(23408970);
		this.FilterClearMenuItem.Size = new System.Drawing.Size(243, 22);
		this.FilterClearMenuItem.Text = ResourceStrings.GetString(23408929);
		this.FilterClearMenuItem.Click += new System.EventHandler(this.OnTraceOptionChanged);
		// 
		// ToolsColorMenuItem
		// 
		this.ToolsColorMenuItem.Name = ResourceStrings.GetString(23408921);
		this.ToolsColorMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsColorMenuItem.Text = ResourceStrings.GetString(23408383);
		this.ToolsColorMenuItem.Click += new System.EventHandler(this.PromptAndRenamePreset);
		// 
		// LogSeparator
		// 
		this.LogSeparator.Name = ResourceStrings.GetString(23408340);
		this.LogSeparator.Size = new System.Drawing.Size(240, 6);
		// 
		// ToolsUserMenuItem
		// 
		this.ToolsUserMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolsThemeMenuItem,
			this.ToolsRoleMenuItem,
			this.ToolsLanguageMenuItem
		});
		this.ToolsUserMenuItem.Name = ResourceStrings.GetString(23408330);
		this.ToolsUserMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsUserMenuItem.Text = ResourceStrings.GetString(23408290);
		// 
		// ToolsThemeMenuItem
		// 
		this.ToolsThemeMenuItem.Name = ResourceStrings.GetString(23408266);
		this.ToolsThemeMenuItem.Size = new System.Drawing.Size(171, 22);
		this.ToolsThemeMenuItem.Text = ResourceStrings.GetString(23449325);
		this.ToolsThemeMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			this.ToolsLanguageMenuItem.Checked = false;
			this.ToolsRoleMenuItem.Checked = false;
			this.ToolsThemeMenuItem.Checked = true;
			if (this.mainTabs.SelectedTab == this.graphTab)
			{
				UpdateLayout();
			}
		});
		// 
		// ToolsRoleMenuItem
		// 
		this.ToolsRoleMenuItem.Name = ResourceStrings.GetString(23408237);
		this.ToolsRoleMenuItem.Size = new System.Drawing.Size(171, 22);
		this.ToolsRoleMenuItem.Text = ResourceStrings.GetString(23408204);
		this.ToolsRoleMenuItem.Click += new System.EventHandler(this.OnWaterfallClick);
		// 
		// ToolsLanguageMenuItem
		// 
		this.ToolsLanguageMenuItem.Name = ResourceStrings.GetString(23408165);
		this.ToolsLanguageMenuItem.Size = new System.Drawing.Size(171, 22);
		this.ToolsLanguageMenuItem.Text = ResourceStrings.GetString(23408130);
		this.ToolsLanguageMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			TraceLog.AppendRequest(AnalyticsEvent.INCLUDE_WATERFALL, string.Empty);
			this.ToolsThemeMenuItem.Checked = false;
			this.ToolsRoleMenuItem.Checked = false;
			this.ToolsLanguageMenuItem.Checked = true;
			if (this.mainTabs.SelectedTab == this.graphTab)
			{
				UpdateLayout();
				UpdateGraphSettings();
			}
		});
		// 
		// ToolsConnectMenuItem
		// 
		this.ToolsConnectMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolsDisconnectMenuItem,
			this.ToolsScanMenuItem,
			this.ToolsUpdateMenuItem,
			this.ToolsLogMenuItem
		});
		this.ToolsConnectMenuItem.Name = ResourceStrings.GetString(23408636);
		this.ToolsConnectMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsConnectMenuItem.Text = ResourceStrings.GetString(23408605);
		// 
		// ToolsDisconnectMenuItem
		// 
		this.ToolsDisconnectMenuItem.CheckOnClick = true;
		this.ToolsDisconnectMenuItem.Name = ResourceStrings.GetString(23408571);
		this.ToolsDisconnectMenuItem.Size = new System.Drawing.Size(143, 22);
		this.ToolsDisconnectMenuItem.Text = ResourceStrings.GetString(23408539);
		this.ToolsDisconnectMenuItem.Click += new System.EventHandler(this.OnTraceAction1Click);
		// 
		// ToolsScanMenuItem
		// 
		this.ToolsScanMenuItem.CheckOnClick = true;
		this.ToolsScanMenuItem.Name = ResourceStrings.GetString(23408502);
		this.ToolsScanMenuItem.Size = new System.Drawing.Size(143, 22);
		this.ToolsScanMenuItem.Text = ResourceStrings.GetString(23408470);
		this.ToolsScanMenuItem.Click += new System.EventHandler(this.OnTraceAction2Click);
		// 
		// ToolsUpdateMenuItem
		// 
		this.ToolsUpdateMenuItem.CheckOnClick = true;
		this.ToolsUpdateMenuItem.Name = ResourceStrings.GetString(23408449);
		this.ToolsUpdateMenuItem.Size = new System.Drawing.Size(143, 22);
		this.ToolsUpdateMenuItem.Text = ResourceStrings.GetString(23408431);
		this.ToolsUpdateMenuItem.Click += new System.EventHandler(this.OnTraceAction3Click);
		// 
		// ToolsLogMenuItem
		// 
		this.ToolsLogMenuItem.CheckOnClick = true;
		this.ToolsLogMenuItem.Name = ResourceStrings.GetString(23408414);
		this.ToolsLogMenuItem.Size = new System.Drawing.Size(143, 22);
		this.ToolsLogMenuItem.Text = ResourceStrings.GetString(23407869);
		this.ToolsLogMenuItem.Click += new System.EventHandler(this.OnTraceAction4Click);
		// 
		// ContextPropertiesMenuItem
		// 
		this.ContextPropertiesMenuItem.CheckOnClick = true;
		this.ContextPropertiesMenuItem.Name = ResourceStrings.GetString(23407843);
		this.ContextPropertiesMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ContextPropertiesMenuItem.Text = ResourceStrings.GetString(23407812);
		this.ContextPropertiesMenuItem.Click += new System.EventHandler(this.OnSmoothingToggled);
		// 
		// ToolsDiagnosticsMenuItem
		// 
		this.ToolsDiagnosticsMenuItem.CheckOnClick = true;
		this.ToolsDiagnosticsMenuItem.Name = ResourceStrings.GetString(23407783);
		this.ToolsDiagnosticsMenuItem.Size = new System.Drawing.Size(243, 22);
		this.ToolsDiagnosticsMenuItem.Text = ResourceStrings.GetString(23407774);
		this.ToolsDiagnosticsMenuItem.Click += new System.EventHandler(this.OnAverageToggled);
		// 
		// ContextSeparatorTwo
		// 
		this.ContextSeparatorTwo.Name = ResourceStrings.GetString(23407743);
		this.ContextSeparatorTwo.Size = new System.Drawing.Size(240, 6);
		// 
		// LogClearMenuItem
		// 
		this.LogClearMenuItem.Name = ResourceStrings.GetString(23407700);
		this.LogClearMenuItem.Size = new System.Drawing.Size(243, 22);
		this.LogClearMenuItem.Text = ResourceStrings.GetString(23407694);
		this.LogClearMenuItem.Click += new System.EventHandler(this.OnClearConsoleClick);
		// 
		// ChartCopyMenuItem
		// 
		this.ChartCopyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ChartLegendMenuItem,
			this.ChartSeparatorThree,
			this.ChartExportMenuItem,
			this.ChartPrintMenuItem,
			this.notesSeparator,
			this.notesNewMenuItem,
			this.ChartSeparatorFour,
			this.ReportMenuItem,
			this.ReportPrintMenuItem,
			this.ReportSeparatorOne,
			this.ChartAxisMenuItem,
			this.ReportSaveMenuItem,
			this.trayOpenMenuItem,
			this.trayExitMenuItem,
			this.toolbarSeparator,
			this.toolbarOpenMenuItem,
			this.toolbarHelpMenuItem
		});
		this.ChartCopyMenuItem.Name = ResourceStrings.GetString(23407674);
		this.ChartCopyMenuItem.Size = new System.Drawing.Size(54, 27);
		this.ChartCopyMenuItem.Text = ResourceStrings.GetString(23407657);
		this.ChartCopyMenuItem.DropDownOpening += new System.EventHandler(this.RefreshControlStates);
		// 
		// ChartLegendMenuItem
		// 
		this.ChartLegendMenuItem.CheckOnClick = true;
		this.ChartLegendMenuItem.Name = ResourceStrings.GetString(23407643);
		this.ChartLegendMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ChartLegendMenuItem.Text = ResourceStrings.GetString(23408115);
		this.ChartLegendMenuItem.ToolTipText = ResourceStrings.GetString(23408077);
		this.ChartLegendMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			UpdateLayout();
			if (this.ChartLegendMenuItem.Checked)
			{
				TraceLog.AppendRequest(AnalyticsEvent.SET_ICON_CONNECTION, string.Empty);
			}
		});
		// 
		// ChartSeparatorThree
		// 
		this.ChartSeparatorThree.Name = ResourceStrings.GetString(23407994);
		this.ChartSeparatorThree.Size = new System.Drawing.Size(328, 6);
		// 
		// ChartExportMenuItem
		// 
		this.ChartExportMenuItem.Enabled = false;
		this.ChartExportMenuItem.Name = ResourceStrings.GetString(23407967);
		this.ChartExportMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ChartExportMenuItem.Text = ResourceStrings.GetString(23407925);
		this.ChartExportMenuItem.ToolTipText = ResourceStrings.GetString(23407892);
		this.ChartExportMenuItem.Click += new System.EventHandler(this.OnSweepToggleClick);
		// 
		// ChartPrintMenuItem
		// 
		this.ChartPrintMenuItem.Enabled = false;
		this.ChartPrintMenuItem.Name = ResourceStrings.GetString(23407317);
		this.ChartPrintMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ChartPrintMenuItem.Text = ResourceStrings.GetString(23407286);
		this.ChartPrintMenuItem.ToolTipText = ResourceStrings.GetString(23407252);
		this.ChartPrintMenuItem.Click += new System.EventHandler(this.OnSweepToggleClick);
		// 
		// notesSeparator
		// 
		this.notesSeparator.Name = ResourceStrings.GetString(23407188);
		this.notesSeparator.Size = new System.Drawing.Size(328, 6);
		// 
		// notesNewMenuItem
		// 
		this.notesNewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.notesOpenMenuItem,
			this.notesCloseMenuItem,
			this.notesUndoMenuItem,
			this.notesRedoMenuItem,
			this.notesCutMenuItem
		});
		this.notesNewMenuItem.Name = ResourceStrings.GetString(23407177);
		this.notesNewMenuItem.Size = new System.Drawing.Size(331, 22);
		this.notesNewMenuItem.Text = ResourceStrings.GetString(23407139);
		// 
		// notesOpenMenuItem
		// 
		this.notesOpenMenuItem.CheckOnClick = true;
		this.notesOpenMenuItem.Name = ResourceStrings.GetString(23407128);
		this.notesOpenMenuItem.Size = new System.Drawing.Size(186, 22);
		this.notesOpenMenuItem.Tag = ResourceStrings.GetString(23407615);
		this.notesOpenMenuItem.Text = ResourceStrings.GetString(23407589);
		this.notesOpenMenuItem.Click += new System.EventHandler(this.OnDeviceMenuClick);
		// 
		// notesCloseMenuItem
		// 
		this.notesCloseMenuItem.CheckOnClick = true;
		this.notesCloseMenuItem.Name = ResourceStrings.GetString(23407576);
		this.notesCloseMenuItem.Size = new System.Drawing.Size(186, 22);
		this.notesCloseMenuItem.Tag = ResourceStrings.GetString(23407551);
		this.notesCloseMenuItem.Text = ResourceStrings.GetString(23407525);
		this.notesCloseMenuItem.Click += new System.EventHandler(this.OnDeviceMenuClick);
		// 
		// notesUndoMenuItem
		// 
		this.notesUndoMenuItem.CheckOnClick = true;
		this.notesUndoMenuItem.Name = ResourceStrings.GetString(23407514);
		this.notesUndoMenuItem.Size = new System.Drawing.Size(186, 22);
		this.notesUndoMenuItem.Tag = ResourceStrings.GetString(23407472);
		this.notesUndoMenuItem.Text = ResourceStrings.GetString(23407461);
		this.notesUndoMenuItem.Click += new System.EventHandler(this.OnDeviceMenuClick);
		// 
		// notesRedoMenuItem
		// 
		this.notesRedoMenuItem.CheckOnClick = true;
		this.notesRedoMenuItem.Name = ResourceStrings.GetString(23407451);
		this.notesRedoMenuItem.Size = new System.Drawing.Size(186, 22);
		this.notesRedoMenuItem.Tag = ResourceStrings.GetString(23407409);
		this.notesRedoMenuItem.Text = ResourceStrings.GetString(23407398);
		this.notesRedoMenuItem.Click += new System.EventHandler(this.OnDeviceMenuClick);
		// 
		// notesCutMenuItem
		// 
		this.notesCutMenuItem.CheckOnClick = true;
		this.notesCutMenuItem.Name = ResourceStrings.GetString(23407387);
		this.notesCutMenuItem.Size = new System.Drawing.Size(186, 22);
		this.notesCutMenuItem.Tag = ResourceStrings.GetString(23406833);
		this.notesCutMenuItem.Text = ResourceStrings.GetString(23406822);
		this.notesCutMenuItem.Click += new System.EventHandler(this.OnDeviceMenuClick);
		// 
		// ChartSeparatorFour
		// 
		this.ChartSeparatorFour.Name = ResourceStrings.GetString(23406811);
		this.ChartSeparatorFour.Size = new System.Drawing.Size(328, 6);
		// 
		// ReportMenuItem
		// 
		this.ReportMenuItem.CheckOnClick = true;
		this.ReportMenuItem.Name = ResourceStrings.GetString(23406768);
		this.ReportMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ReportMenuItem.Text = ResourceStrings.GetString(23406760);
		this.ReportMenuItem.ToolTipText = ResourceStrings.GetString(23406731);
		this.ReportMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			analyzer.SetEnabled(this.ReportMenuItem.Checked);
		});
		// 
		// ReportPrintMenuItem
		// 
		this.ReportPrintMenuItem.Name = ResourceStrings.GetString(23406603);
		this.ReportPrintMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ReportPrintMenuItem.Text = ResourceStrings.GetString(23407084);
		this.ReportPrintMenuItem.ToolTipText = ResourceStrings.GetString(23407031);
		this.ReportPrintMenuItem.Click += new System.EventHandler(this.OnScanClick);
		// 
		// ReportSeparatorOne
		// 
		this.ReportSeparatorOne.Name = ResourceStrings.GetString(23406327);
		this.ReportSeparatorOne.Size = new System.Drawing.Size(328, 6);
		// 
		// ChartAxisMenuItem
		// 
		this.ChartAxisMenuItem.CheckOnClick = true;
		this.ChartAxisMenuItem.Name = ResourceStrings.GetString(23406316);
		this.ChartAxisMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ChartAxisMenuItem.Text = ResourceStrings.GetString(23406279);
		this.ChartAxisMenuItem.ToolTipText = ResourceStrings.GetString(23406270);
		this.ChartAxisMenuItem.Click += new System.EventHandler(this.OnChartAxisMenuItemClick);
		// 
		// ReportSaveMenuItem
		// 
		this.ReportSaveMenuItem.CheckOnClick = true;
		this.ReportSaveMenuItem.Name = ResourceStrings.GetString(23406165);
		this.ReportSaveMenuItem.Size = new System.Drawing.Size(331, 22);
		this.ReportSaveMenuItem.Text = ResourceStrings.GetString(23406133);
		this.ReportSaveMenuItem.ToolTipText = ResourceStrings.GetString(23406108);
		// 
		// trayOpenMenuItem
		// 
		this.trayOpenMenuItem.Name = ResourceStrings.GetString(23406459);
		this.trayOpenMenuItem.Size = new System.Drawing.Size(331, 22);
		this.trayOpenMenuItem.Text = ResourceStrings.GetString(23406417);
		this.trayOpenMenuItem.Click += new System.EventHandler(this.OpenSettingsDialog);
		// 
		// trayExitMenuItem
		// 
		this.trayExitMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.trayPauseMenuItem,
			this.trayResumeMenuItem,
			this.trayRestartMenuItem
		});
		this.trayExitMenuItem.Name = ResourceStrings.GetString(23406390);
		this.trayExitMenuItem.Size = new System.Drawing.Size(331, 22);
		this.trayExitMenuItem.Text = ResourceStrings.GetString(23406379);
		this.trayExitMenuItem.ToolTipText = ResourceStrings.GetString(23406350);
		// 
		// trayPauseMenuItem
		// 
		this.trayPauseMenuItem.CheckOnClick = true;
		this.trayPauseMenuItem.Name = ResourceStrings.GetString(23405775);
		this.trayPauseMenuItem.Size = new System.Drawing.Size(160, 22);
		this.trayPauseMenuItem.Text = ResourceStrings.GetString(23405732);
		this.trayPauseMenuItem.ToolTipText = ResourceStrings.GetString(23405712);
		this.trayPauseMenuItem.Click += new System.EventHandler(this.SetDirectPath);
		// 
		// trayResumeMenuItem
		// 
		this.trayResumeMenuItem.CheckOnClick = true;
		this.trayResumeMenuItem.Name = ResourceStrings.GetString(23405705);
		this.trayResumeMenuItem.Size = new System.Drawing.Size(160, 22);
		this.trayResumeMenuItem.Text = ResourceStrings.GetString(23405654);
		this.trayResumeMenuItem.ToolTipText = ResourceStrings.GetString(23405647);
		this.trayResumeMenuItem.Click += new System.EventHandler(this.SetAttenuator30Db);
		// 
		// trayRestartMenuItem
		// 
		this.trayRestartMenuItem.CheckOnClick = true;
		this.trayRestartMenuItem.Name = ResourceStrings.GetString(23405609);
		this.trayRestartMenuItem.Size = new System.Drawing.Size(160, 22);
		this.trayRestartMenuItem.Text = ResourceStrings.GetString(23405581);
		this.trayRestartMenuItem.ToolTipText = ResourceStrings.GetString(23406077);
		this.trayRestartMenuItem.Click += new System.EventHandler(this.SetLna25Db);
		// 
		// toolbarSeparator
		// 
		this.toolbarSeparator.Name = ResourceStrings.GetString(23406019);
		this.toolbarSeparator.Size = new System.Drawing.Size(328, 6);
		// 
		// toolbarOpenMenuItem
		// 
		this.toolbarOpenMenuItem.Name = ResourceStrings.GetString(23406008);
		this.toolbarOpenMenuItem.Size = new System.Drawing.Size(331, 22);
		this.toolbarOpenMenuItem.Text = ResourceStrings.GetString(23405977);
		this.toolbarOpenMenuItem.ToolTipText = ResourceStrings.GetString(23405943);
		this.toolbarOpenMenuItem.Click += new System.EventHandler(this.OpenPresetManager);
		// 
		// toolbarHelpMenuItem
		// 
		this.toolbarHelpMenuItem.Name = ResourceStrings.GetString(23405261);
		this.toolbarHelpMenuItem.Size = new System.Drawing.Size(331, 22);
		this.toolbarHelpMenuItem.Text = ResourceStrings.GetString(23405221);
		this.toolbarHelpMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			if (!analyzer.IsWirelessModel())
			{
				LogMessage(ResourceStrings.GetString(23398224), true);
				System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23398174), ResourceStrings.GetString(23456858));
				return;
			}

			if (!analyzer.IsFirmwareAtLeast(3.19))
			{
				LogMessage(ResourceStrings.GetString(23397598), true);
				System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23397530) + Environment.NewLine + ResourceStrings.GetString(23397461), ResourceStrings.GetString(23456858));
				return;
			}

			try
			{
				analyzer.GetSecondaryTrace().Reset();
				RefreshTimer.Enabled = false;
				if (graphsReady)
				{
					if (pageCanvas != null)
					{
						pageCanvas.GetGlCanvas().SetRendering(false);
						previewCanvas.GetGlCanvas().SetRendering(false);

					}
				}

				short nPointsValue = analyzer.ReadFirmwareId();
				if (nPointsValue > 0 && nPointsValue <= 100)
				{
					using (SettingsForm frmManual = new SettingsForm())
					{
						frmManual.ArrangeControls();
						frmManual.SetSourcePath(lastError);
						frmManual.AttachHost(analyzer);
						frmManual.AddMessageListener(new EventHandler(OnErrorMessage));
						frmManual.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
						frmManual.ShowDialog(this);
					}
				}
				else if (nPointsValue == -1)
				{
					System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23397408) + Environment.NewLine + ResourceStrings.GetString(23397378), ResourceStrings.GetString(23456858));
				}
				else
				{
					LogMessage(ResourceStrings.GetString(23397797) + nPointsValue.ToString(ResourceStrings.GetString(23355478)), true);
					System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23397762), ResourceStrings.GetString(23456858));
				}
			}
			catch (Exception ex)
			{
				LogMessage(ex.ToString(), true);
			}
			finally
			{
				RefreshTimer.Enabled = true;
				analyzer.SetPaused(analyzer.GetSecondaryTrace().GetNextVersion() != 0u);
				if (analyzer.IsPaused())
				{
					configuration.Refresh();
				}
				else
				{
					analyzer.SendFlag(false);
					System.Threading.Thread.Sleep(200);
				}

				EnsureModeChecked();
				UpdateButtonStatus();
				UpdateInfoPanel(leftPanel, analyzer);
				UpdateStatusBar();

				if (graphsReady)
				{
					if (pageCanvas != null)
					{
						pageCanvas.GetGlCanvas().SetRendering(true);
						previewCanvas.GetGlCanvas().SetRendering(true);

					}
				}

				UpdateAmplitudeAxis();
				RefreshGraphs();
			}
		});
		// 
		// ChartPreviewMenuItem
		// 
		this.ChartPreviewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ChartPageSetupMenuItem,
			this.HelpContentsMenuItem,
			this.ChartZoomInMenuItem,
			this.ChartSeparatorOne,
			this.HelpSupportMenuItem,
			this.ChartZoomOutMenuItem,
			this.ChartResetZoomMenuItem,
			this.ChartSeparatorTwo,
			this.toolbarRefreshMenuItem,
			this.ToolsFontMenuItem,
			this.ExportMenuItem
		});
		this.ChartPreviewMenuItem.Name = ResourceStrings.GetString(23405212);
		this.ChartPreviewMenuItem.Size = new System.Drawing.Size(44, 27);
		this.ChartPreviewMenuItem.Text = ResourceStrings.GetString(23345850);
		// 
		// ChartPageSetupMenuItem
		// 
		this.ChartPageSetupMenuItem.Name = ResourceStrings.GetString(23405168);
		this.ChartPageSetupMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ChartPageSetupMenuItem.Text = ResourceStrings.GetString(23405163);
		this.ChartPageSetupMenuItem.Click += new System.EventHandler(this.ShowHelpTopicOne);
		// 
		// HelpContentsMenuItem
		// 
		this.HelpContentsMenuItem.Name = ResourceStrings.GetString(23405104);
		this.HelpContentsMenuItem.Size = new System.Drawing.Size(371, 22);
		this.HelpContentsMenuItem.Text = ResourceStrings.GetString(23405073);
		this.HelpContentsMenuItem.Click += new System.EventHandler(this.ShowHelpTopicFive);
		// 
		// ChartZoomInMenuItem
		// 
		this.ChartZoomInMenuItem.Name = ResourceStrings.GetString(23405537);
		this.ChartZoomInMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ChartZoomInMenuItem.Text = ResourceStrings.GetString(23405505);
		this.ChartZoomInMenuItem.Click += new System.EventHandler(this.ShowHelpTopicFour);
		// 
		// ChartSeparatorOne
		// 
		this.ChartSeparatorOne.Name = ResourceStrings.GetString(23405458);
		this.ChartSeparatorOne.Size = new System.Drawing.Size(368, 6);
		// 
		// HelpSupportMenuItem
		// 
		this.HelpSupportMenuItem.Name = ResourceStrings.GetString(23405448);
		this.HelpSupportMenuItem.Size = new System.Drawing.Size(371, 22);
		this.HelpSupportMenuItem.Text = ResourceStrings.GetString(23405393);
		this.HelpSupportMenuItem.Click += new System.EventHandler(this.ShowHelpTopicTwo);
		// 
		// ChartZoomOutMenuItem
		// 
		this.ChartZoomOutMenuItem.Name = ResourceStrings.GetString(23405332);
		this.ChartZoomOutMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ChartZoomOutMenuItem.Text = ResourceStrings.GetString(23404796);
		this.ChartZoomOutMenuItem.Click += new System.EventHandler(this.ShowHelpTopicThree);
		// 
		// ChartResetZoomMenuItem
		// 
		this.ChartResetZoomMenuItem.Name = ResourceStrings.GetString(23404720);
		this.ChartResetZoomMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ChartResetZoomMenuItem.Text = ResourceStrings.GetString(23404690);
		this.ChartResetZoomMenuItem.Click += new System.EventHandler(this.ShowHelpTopicSix);
		// 
		// ChartSeparatorTwo
		// 
		this.ChartSeparatorTwo.Name = ResourceStrings.GetString(23404646);
		this.ChartSeparatorTwo.Size = new System.Drawing.Size(368, 6);
		// 
		// toolbarRefreshMenuItem
		// 
		this.toolbarRefreshMenuItem.Name = ResourceStrings.GetString(23404636);
		this.toolbarRefreshMenuItem.Size = new System.Drawing.Size(371, 22);
		this.toolbarRefreshMenuItem.Text = ResourceStrings.GetString(23404598);
		this.toolbarRefreshMenuItem.ToolTipText = resources.GetString(ResourceStrings.GetString(23404576));
		this.toolbarRefreshMenuItem.Click += new System.EventHandler(this.OnSystemCheckClick);
		// 
		// ToolsFontMenuItem
		// 
		this.ToolsFontMenuItem.Name = ResourceStrings.GetString(23404558);
		this.ToolsFontMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ToolsFontMenuItem.Text = ResourceStrings.GetString(23405051);
		this.ToolsFontMenuItem.ToolTipText = ResourceStrings.GetString(23405023);
		this.ToolsFontMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			mainTabs.SelectedTab = PageLogTab;
			analyzer.ScanRegistryDevices();
		});
		// 
		// ExportMenuItem
		// 
		this.ExportMenuItem.Name = ResourceStrings.GetString(23404908);
		this.ExportMenuItem.Size = new System.Drawing.Size(371, 22);
		this.ExportMenuItem.Text = ResourceStrings.GetString(23404892);
		this.ExportMenuItem.Click += new System.EventHandler(this.OnAboutClick);
		// 
		// ToolbarComboBox
		// 
		this.ToolbarComboBox.AutoSize = false;
		this.ToolbarComboBox.AutoToolTip = true;
		this.ToolbarComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.ToolbarComboBox.MaxLength = 30;
		this.ToolbarComboBox.Name = ResourceStrings.GetString(23404836);
		this.ToolbarComboBox.Size = new System.Drawing.Size(180, 23);
		this.ToolbarComboBox.Sorted = true;
		this.ToolbarComboBox.ToolTipText = ResourceStrings.GetString(23404824);
		this.ToolbarComboBox.SelectedIndexChanged += new System.EventHandler(this.UpdateSavePresetButton);
		// 
		// ToolsAlertsMenuItem
		// 
		this.ToolsAlertsMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.ToolsAlertsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolsSnapshotMenuItem
		});
		this.ToolsAlertsMenuItem.Enabled = false;
		this.ToolsAlertsMenuItem.Name = ResourceStrings.GetString(23420646);
		this.ToolsAlertsMenuItem.Size = new System.Drawing.Size(54, 27);
		this.ToolsAlertsMenuItem.Text = ResourceStrings.GetString(23420630);
		this.ToolsAlertsMenuItem.Visible = false;
		// 
		// ToolsSnapshotMenuItem
		// 
		this.ToolsSnapshotMenuItem.Name = ResourceStrings.GetString(23420634);
		this.ToolsSnapshotMenuItem.Size = new System.Drawing.Size(210, 22);
		this.ToolsSnapshotMenuItem.Text = ResourceStrings.GetString(23420607);
		this.ToolsSnapshotMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			analyzer.SetWriting(true);
		});
		// 
		// RefreshTimer
		// 
		this.RefreshTimer.Interval = 50;
		this.RefreshTimer.Tick += new System.EventHandler(this.OnUiTick);
		// 
		// mainTabs
		// 
		this.mainTabs.Controls.Add(this.graphTab);
		this.mainTabs.Controls.Add(this.PageContextTab);
		this.mainTabs.Controls.Add(this.PowerChannelTab);
		this.mainTabs.Controls.Add(this.PageDataTab);
		this.mainTabs.Controls.Add(this.PageSettingsTab);
		this.mainTabs.Controls.Add(this.PageLogTab);
		this.mainTabs.Dock = System.Windows.Forms.DockStyle.Top;
		this.mainTabs.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
		this.mainTabs.Location = new System.Drawing.Point(0, 31);
		this.mainTabs.Name = ResourceStrings.GetString(23420562);
		this.mainTabs.Padding = new System.Drawing.Point(16, 5);
		this.mainTabs.SelectedIndex = 0;
		this.mainTabs.Size = new System.Drawing.Size(1092, 540);
		this.mainTabs.TabIndex = 49;
		this.mainTabs.ClientSizeChanged += new System.EventHandler(this.OnTabsResized);
		this.mainTabs.SizeChanged += new System.EventHandler(this.OnTabsResized);
		this.mainTabs.Resize += new System.EventHandler(this.OnTabsResized);
		// 
		// graphTab
		// 
		this.graphTab.Controls.Add(this.ReportGroup);
		this.graphTab.Controls.Add(this.OptionButtonLayout);
		this.graphTab.Controls.Add(this.AlertPasteButton);
		this.graphTab.Controls.Add(this.AlertDisableButton);
		this.graphTab.Controls.Add(this.AlertHelpButton);
		this.graphTab.Controls.Add(this.AlertCopyButton);
		this.graphTab.Controls.Add(this.AlertSnoozeButton);
		this.graphTab.Controls.Add(this.AlertEnableButton);
		this.graphTab.Controls.Add(this.AlertCancelButton);
		this.graphTab.Controls.Add(this.AlertResetButton);
		this.graphTab.Controls.Add(this.AlertAddButton);
		this.graphTab.Controls.Add(this.AlertRemoveButton);
		this.graphTab.Controls.Add(this.AlertEditButton);
		this.graphTab.Controls.Add(this.AlertUpButton);
		this.graphTab.Controls.Add(this.AlertApplyButton);
		this.graphTab.Controls.Add(this.AlertDownButton);
		this.graphTab.Controls.Add(this.AlertTestButton);
		this.graphTab.Location = new System.Drawing.Point(4, 26);
		this.graphTab.Name = ResourceStrings.GetString(23420546);
		this.graphTab.Padding = new System.Windows.Forms.Padding(3);
		this.graphTab.Size = new System.Drawing.Size(1084, 510);
		this.graphTab.TabIndex = 0;
		this.graphTab.Text = ResourceStrings.GetString(23342944);
		this.graphTab.UseVisualStyleBackColor = true;
		this.graphTab.Enter += new System.EventHandler((sender, args) =>
		{
			TraceLog.AppendRequest(AnalyticsEvent.SA_MODE, string.Empty);
			if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_SNIFFER)
			{
				TaskQueue.ResetRange();
				LeaveSnifferMode();
			}
			RefreshMenuChecks();
			UpdateChannelMenu(false);
			UpdateLayout();
			if (IsWaterfallChecked())
			{
				ShowWaterfallGraphs();
				RefreshWaterfallOptions();
				UpdateGraphSettings();
			}
		});
		// 
		// ReportGroup
		// 
		this.ReportGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ReportGroup.Location = new System.Drawing.Point(6, 30);
		this.ReportGroup.Name = ResourceStrings.GetString(23420518);
		this.ReportGroup.Size = new System.Drawing.Size(334, 114);
		this.ReportGroup.TabIndex = 62;
		this.ReportGroup.TabStop = false;
		this.ReportGroup.Text = ResourceStrings.GetString(23420493);
		this.HintTooltip.SetToolTip(this.ReportGroup, ResourceStrings.GetString(23420478));
		this.ReportGroup.Visible = false;
		// 
		// OptionButtonLayout
		// 
		this.OptionButtonLayout.AutoSize = true;
		this.OptionButtonLayout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.OptionButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.OptionButtonLayout.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
		this.OptionButtonLayout.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
		this.OptionButtonLayout.Location = new System.Drawing.Point(953, 6);
		this.OptionButtonLayout.Name = ResourceStrings.GetString(23403646);
		this.OptionButtonLayout.Size = new System.Drawing.Size(27, 30);
		this.OptionButtonLayout.TabIndex = 51;
		// 
		// AlertPasteButton
		// 
		this.AlertPasteButton.AutoSize = true;
		this.AlertPasteButton.Location = new System.Drawing.Point(935, 233);
		this.AlertPasteButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertPasteButton.Name = ResourceStrings.GetString(23420749);
		this.AlertPasteButton.Size = new System.Drawing.Size(80, 23);
		this.AlertPasteButton.TabIndex = 60;
		this.AlertPasteButton.Text = ResourceStrings.GetString(23420729);
		this.HintTooltip.SetToolTip(this.AlertPasteButton, ResourceStrings.GetString(23420695));
		this.AlertPasteButton.UseVisualStyleBackColor = true;
		this.AlertPasteButton.Visible = false;
		this.AlertPasteButton.Click += new System.EventHandler(this.OnAutoAdjustAmplitudeClick);
		// 
		// AlertDisableButton
		// 
		this.AlertDisableButton.AutoSize = true;
		this.AlertDisableButton.Location = new System.Drawing.Point(849, 316);
		this.AlertDisableButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertDisableButton.Name = ResourceStrings.GetString(23420048);
		this.AlertDisableButton.Size = new System.Drawing.Size(80, 23);
		this.AlertDisableButton.TabIndex = 59;
		this.AlertDisableButton.Text = ResourceStrings.GetString(23420047);
		this.HintTooltip.SetToolTip(this.AlertDisableButton, ResourceStrings.GetString(23420016));
		this.AlertDisableButton.UseVisualStyleBackColor = true;
		this.AlertDisableButton.Visible = false;
		this.AlertDisableButton.Click += new System.EventHandler(this.OnBottomUpClick);
		// 
		// AlertHelpButton
		// 
		this.AlertHelpButton.AutoSize = true;
		this.AlertHelpButton.Location = new System.Drawing.Point(849, 288);
		this.AlertHelpButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertHelpButton.Name = ResourceStrings.GetString(23419951);
		this.AlertHelpButton.Size = new System.Drawing.Size(80, 23);
		this.AlertHelpButton.TabIndex = 58;
		this.AlertHelpButton.Text = ResourceStrings.GetString(23419930);
		this.HintTooltip.SetToolTip(this.AlertHelpButton, ResourceStrings.GetString(23419913));
		this.AlertHelpButton.UseVisualStyleBackColor = true;
		this.AlertHelpButton.Visible = false;
		this.AlertHelpButton.Click += new System.EventHandler(this.OnTopDownClick);
		// 
		// AlertCopyButton
		// 
		this.AlertCopyButton.AutoSize = true;
		this.AlertCopyButton.Location = new System.Drawing.Point(849, 260);
		this.AlertCopyButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertCopyButton.Name = ResourceStrings.GetString(23420358);
		this.AlertCopyButton.Size = new System.Drawing.Size(80, 23);
		this.AlertCopyButton.TabIndex = 57;
		this.AlertCopyButton.Text = ResourceStrings.GetString(23420341);
		this.HintTooltip.SetToolTip(this.AlertCopyButton, ResourceStrings.GetString(23420326));
		this.AlertCopyButton.UseVisualStyleBackColor = true;
		this.AlertCopyButton.Visible = false;
		this.AlertCopyButton.Click += new System.EventHandler(this.OnTopUpClick);
		// 
		// AlertSnoozeButton
		// 
		this.AlertSnoozeButton.AutoSize = true;
		this.AlertSnoozeButton.Location = new System.Drawing.Point(849, 456);
		this.AlertSnoozeButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertSnoozeButton.Name = ResourceStrings.GetString(23420245);
		this.AlertSnoozeButton.Size = new System.Drawing.Size(80, 23);
		this.AlertSnoozeButton.TabIndex = 56;
		this.AlertSnoozeButton.Text = ResourceStrings.GetString(23420239);
		this.HintTooltip.SetToolTip(this.AlertSnoozeButton, ResourceStrings.GetString(23420221));
		this.AlertSnoozeButton.UseVisualStyleBackColor = true;
		this.AlertSnoozeButton.Visible = false;
		this.AlertSnoozeButton.Click += new System.EventHandler((sender, args) =>
		{
			ShiftBottomAmplitude(-5d);
		});
		// 
		// AlertEnableButton
		// 
		this.AlertEnableButton.AutoSize = true;
		this.AlertEnableButton.Location = new System.Drawing.Point(849, 428);
		this.AlertEnableButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertEnableButton.Name = ResourceStrings.GetString(23419636);
		this.AlertEnableButton.Size = new System.Drawing.Size(80, 23);
		this.AlertEnableButton.TabIndex = 55;
		this.AlertEnableButton.Text = ResourceStrings.GetString(23419631);
		this.HintTooltip.SetToolTip(this.AlertEnableButton, ResourceStrings.GetString(23419613));
		this.AlertEnableButton.UseVisualStyleBackColor = true;
		this.AlertEnableButton.Visible = false;
		this.AlertEnableButton.Click += new System.EventHandler(this.OnCenterOnNoiseClick);
		// 
		// AlertCancelButton
		// 
		this.AlertCancelButton.AutoSize = true;
		this.AlertCancelButton.Location = new System.Drawing.Point(935, 204);
		this.AlertCancelButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertCancelButton.Name = ResourceStrings.GetString(23419540);
		this.AlertCancelButton.Size = new System.Drawing.Size(80, 23);
		this.AlertCancelButton.TabIndex = 54;
		this.AlertCancelButton.Text = ResourceStrings.GetString(23419521);
		this.HintTooltip.SetToolTip(this.AlertCancelButton, ResourceStrings.GetString(23419506));
		this.AlertCancelButton.UseVisualStyleBackColor = true;
		this.AlertCancelButton.Visible = false;
		this.AlertCancelButton.Click += new System.EventHandler(this.OnZeroSpanClick);
		// 
		// AlertResetButton
		// 
		this.AlertResetButton.AutoSize = true;
		this.AlertResetButton.Location = new System.Drawing.Point(935, 204);
		this.AlertResetButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertResetButton.Name = ResourceStrings.GetString(23419468);
		this.AlertResetButton.Size = new System.Drawing.Size(80, 23);
		this.AlertResetButton.TabIndex = 54;
		this.AlertResetButton.Text = ResourceStrings.GetString(23399428);
		this.HintTooltip.SetToolTip(this.AlertResetButton, ResourceStrings.GetString(23419449));
		this.AlertResetButton.UseVisualStyleBackColor = true;
		this.AlertResetButton.Visible = false;
		this.AlertResetButton.Click += new System.EventHandler(this.OnMinSpanClick);
		// 
		// AlertAddButton
		// 
		this.AlertAddButton.AutoSize = true;
		this.AlertAddButton.Location = new System.Drawing.Point(849, 345);
		this.AlertAddButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertAddButton.Name = ResourceStrings.GetString(23419867);
		this.AlertAddButton.Size = new System.Drawing.Size(80, 23);
		this.AlertAddButton.TabIndex = 53;
		this.AlertAddButton.Text = ResourceStrings.GetString(23419850);
		this.AlertAddButton.UseVisualStyleBackColor = true;
		this.AlertAddButton.Visible = false;
		this.AlertAddButton.Click += new System.EventHandler(this.OnStepLeftClick);
		// 
		// AlertRemoveButton
		// 
		this.AlertRemoveButton.AutoSize = true;
		this.AlertRemoveButton.Location = new System.Drawing.Point(849, 233);
		this.AlertRemoveButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertRemoveButton.Name = ResourceStrings.GetString(23419834);
		this.AlertRemoveButton.Size = new System.Drawing.Size(80, 23);
		this.AlertRemoveButton.TabIndex = 53;
		this.AlertRemoveButton.Text = ResourceStrings.GetString(23419817);
		this.HintTooltip.SetToolTip(this.AlertRemoveButton, ResourceStrings.GetString(23419801));
		this.AlertRemoveButton.UseVisualStyleBackColor = true;
		this.AlertRemoveButton.Visible = false;
		this.AlertRemoveButton.Click += new System.EventHandler(this.OnShiftLeftHalfClick);
		// 
		// AlertEditButton
		// 
		this.AlertEditButton.AutoSize = true;
		this.AlertEditButton.Location = new System.Drawing.Point(849, 204);
		this.AlertEditButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertEditButton.Name = ResourceStrings.GetString(23419758);
		this.AlertEditButton.Size = new System.Drawing.Size(80, 23);
		this.AlertEditButton.TabIndex = 53;
		this.AlertEditButton.Text = ResourceStrings.GetString(23419716);
		this.HintTooltip.SetToolTip(this.AlertEditButton, ResourceStrings.GetString(23419698));
		this.AlertEditButton.UseVisualStyleBackColor = true;
		this.AlertEditButton.Visible = false;
		this.AlertEditButton.Click += new System.EventHandler(this.OnZoomOutClick);
		// 
		// AlertUpButton
		// 
		this.AlertUpButton.AutoSize = true;
		this.AlertUpButton.Location = new System.Drawing.Point(849, 372);
		this.AlertUpButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertUpButton.Name = ResourceStrings.GetString(23419661);
		this.AlertUpButton.Size = new System.Drawing.Size(80, 23);
		this.AlertUpButton.TabIndex = 53;
		this.AlertUpButton.Text = ResourceStrings.GetString(23419107);
		this.HintTooltip.SetToolTip(this.AlertUpButton, ResourceStrings.GetString(23419091));
		this.AlertUpButton.UseVisualStyleBackColor = true;
		this.AlertUpButton.Visible = false;
		this.AlertUpButton.Click += new System.EventHandler(this.OnStepRightClick);
		// 
		// AlertApplyButton
		// 
		this.AlertApplyButton.AutoSize = true;
		this.AlertApplyButton.Location = new System.Drawing.Point(935, 175);
		this.AlertApplyButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertApplyButton.Name = ResourceStrings.GetString(23419053);
		this.AlertApplyButton.Size = new System.Drawing.Size(80, 23);
		this.AlertApplyButton.TabIndex = 53;
		this.AlertApplyButton.Text = ResourceStrings.GetString(23419035);
		this.HintTooltip.SetToolTip(this.AlertApplyButton, ResourceStrings.GetString(23419020));
		this.AlertApplyButton.UseVisualStyleBackColor = true;
		this.AlertApplyButton.Visible = false;
		this.AlertApplyButton.Click += new System.EventHandler(this.OnMaxSpanClick);
		// 
		// AlertDownButton
		// 
		this.AlertDownButton.AutoSize = true;
		this.AlertDownButton.Location = new System.Drawing.Point(849, 176);
		this.AlertDownButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertDownButton.Name = ResourceStrings.GetString(23418950);
		this.AlertDownButton.Size = new System.Drawing.Size(80, 23);
		this.AlertDownButton.TabIndex = 53;
		this.AlertDownButton.Text = ResourceStrings.GetString(23418940);
		this.HintTooltip.SetToolTip(this.AlertDownButton, ResourceStrings.GetString(23418922));
		this.AlertDownButton.UseVisualStyleBackColor = true;
		this.AlertDownButton.Visible = false;
		this.AlertDownButton.Click += new System.EventHandler(this.OnZoomInClick);
		// 
		// AlertTestButton
		// 
		this.AlertTestButton.AutoSize = true;
		this.AlertTestButton.Location = new System.Drawing.Point(849, 400);
		this.AlertTestButton.MinimumSize = new System.Drawing.Size(80, 23);
		this.AlertTestButton.Name = ResourceStrings.GetString(23419365);
		this.AlertTestButton.Size = new System.Drawing.Size(80, 23);
		this.AlertTestButton.TabIndex = 53;
		this.AlertTestButton.Text = ResourceStrings.GetString(23419355);
		this.HintTooltip.SetToolTip(this.AlertTestButton, ResourceStrings.GetString(23419339));
		this.AlertTestButton.UseVisualStyleBackColor = true;
		this.AlertTestButton.Visible = false;
		this.AlertTestButton.Click += new System.EventHandler((sender, args) =>
		{
			double fTempValue = TaskQueue.GetStart();
			fTempValue += analyzer.GetBinWidth() * 0.5;
			TaskQueue.SetStart(fTempValue);
			UpdateGraphRange();
		});
		// 
		// PageContextTab
		// 
		this.PageContextTab.Location = new System.Drawing.Point(4, 26);
		this.PageContextTab.Name = ResourceStrings.GetString(23419269);
		this.PageContextTab.Padding = new System.Windows.Forms.Padding(3);
		this.PageContextTab.Size = new System.Drawing.Size(1084, 510);
		this.PageContextTab.TabIndex = 3;
		this.PageContextTab.Text = ResourceStrings.GetString(23419248);
		this.PageContextTab.UseVisualStyleBackColor = true;
		this.PageContextTab.SizeChanged += new System.EventHandler(this.OnTabsResized);
		this.PageContextTab.Enter += new System.EventHandler(this.OnWaterfallModeSelected);
		this.PageContextTab.Resize += new System.EventHandler(this.OnTabsResized);
		// 
		// PowerChannelTab
		// 
		this.PowerChannelTab.Controls.Add(this.HistoryPanel);
		this.PowerChannelTab.Location = new System.Drawing.Point(4, 26);
		this.PowerChannelTab.Name = ResourceStrings.GetString(23419232);
		this.PowerChannelTab.Size = new System.Drawing.Size(1084, 510);
		this.PowerChannelTab.TabIndex = 5;
		this.PowerChannelTab.Text = ResourceStrings.GetString(23419224);
		this.PowerChannelTab.UseVisualStyleBackColor = true;
		this.PowerChannelTab.Enter += new System.EventHandler((sender, args) =>
		{
			TraceLog.AppendRequest(AnalyticsEvent.PWCH_MODE, string.Empty);
			if (gridView == null)
			{
				this.gridView = new ZedGraphControl();
				this.HistoryPanel.Controls.Add(this.gridView);
				this.gridView.SelectButtons = MouseButtons.Left;
				this.gridView.IsShowPointValues = true;
				this.gridView.IsShowCopyMessage = false;
				this.gridView.Location = new System.Drawing.Point(5, 5);
				this.gridView.Name = ResourceStrings.GetString(23399710);
				this.gridView.ScrollMinX = 0.0d;
				this.gridView.ScrollMaxX = 0.0d;
				this.gridView.ScrollMinY = 0.0d;
				this.gridView.ScrollMaxY = 0.0d;
				this.gridView.ScrollMinY2 = 0.0d;
				this.gridView.ScrollMaxY2 = 0.0d;
				this.gridView.ScrollGrace = 0.0d;
				this.gridView.Size = new Size(600, 300);
				this.gridView.TabIndex = 49;
				this.gridView.TabStop = false;
				this.gridView.IsAntiAlias = true;
				this.gridView.Visible = true;
				this.gridView.GraphPane.Title.Text = ResourceStrings.GetString(23399688);
				this.gridView.GraphPane.Title.FontSpec.Size = 18.0f;
				this.gridView.GraphPane.BaseDimension = 6.0f;
				this.gridView.Dock = System.Windows.Forms.DockStyle.Fill;
				this.gridView.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.AddContextMenuHandlers);
				this.gridView.GraphPane.XAxis.IsVisible = false;
				this.gridView.GraphPane.YAxis.IsVisible = false;
				this.gridView.GraphPane.Y2Axis.IsVisible = false;
				this.gridView.GraphPane.Border.IsVisible = false;
				this.chartLegend = new GasGaugeNeedle(ResourceStrings.GetString(23395698), -30.0d, Color.Blue);
				this.chartLegend.NeedleWidth = 10.0f;
				this.chartLegend.Color = Color.Blue;
				this.chartLegend.Label.IsVisible = false;
				this.chartLegend.SetEndCap(System.Drawing.Drawing2D.LineCap.ArrowAnchor);
				this.gridView.GraphPane.CurveList.Add(this.chartLegend);
				this.buttonRowPrimary = new GasGaugeRegion(ResourceStrings.GetString(23399122), -120.0d, -90.0d, Color.Blue);
				this.buttonRowPrimary.SetEmphasized(true);
				this.buttonRowSecondary = new GasGaugeRegion(ResourceStrings.GetString(23399128), -90.0d, -30.0d, Color.LightBlue);
				this.buttonRowTertiary = new GasGaugeRegion(ResourceStrings.GetString(23399115), -30.0d, 0.0d, Color.Red);
				this.buttonRowTertiary.SetEmphasized(true);
				this.buttonRowPrimary.Label.IsVisible = false;
				this.buttonRowSecondary.Label.IsVisible = false;
				this.buttonRowTertiary.Label.IsVisible = false;
				this.footerText = new ZedGraph.TextObj(ResourceStrings.GetString(23399088), 0.5d, 0.25d, ZedGraph.CoordType.PaneFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
				this.footerText.IsClippedToChartRect = false;
				this.footerText.FontSpec.FontColor = Color.DarkBlue;
				this.footerText.Location.AlignH = ZedGraph.AlignH.Center;
				this.footerText.Location.AlignV = ZedGraph.AlignV.Center;
				this.footerText.FontSpec.IsBold = false;
				this.footerText.FontSpec.Size = 16.0f;
				this.footerText.FontSpec.Border.IsVisible = false;
				this.footerText.FontSpec.Fill.IsVisible = false;
				this.footerText.FontSpec.StringAlignment = System.Drawing.StringAlignment.Center;
				this.footerText.FontSpec.Family = ResourceStrings.GetString(23453596);
				this.gridView.GraphPane.GraphObjList.Add(this.footerText);
				this.gridView.GraphPane.CurveList.Add(this.buttonRowPrimary);
				this.gridView.GraphPane.CurveList.Add(this.buttonRowSecondary);
				this.gridView.GraphPane.CurveList.Add(this.buttonRowTertiary);
				this.gridView.GraphPane.SetOuterSize(150.0f);
				this.gridView.GraphPane.SetInnerSize(25.0f);
				this.gridView.GraphPane.SetShowLabels(false);
				this.gridView.GraphPane.SetShowTicks(false);
				this.gridView.GraphPane.SetShowGrid(false);
				this.gridView.GraphPane.Border.IsVisible = false;
				this.gridView.GraphPane.Chart.Border.IsVisible = false;
				this.gridView.GraphPane.SetShowValue(true);
				this.gridView.AxisChange();
				this.gridView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.HistoryPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			}

			UpdateLayout();
			RefreshGraphs();
			this.PowerChannelTab.Invalidate();
		});
		// 
		// HistoryPanel
		// 
		this.HistoryPanel.Location = new System.Drawing.Point(169, 101);
		this.HistoryPanel.Name = ResourceStrings.GetString(23419188);
		this.HistoryPanel.Size = new System.Drawing.Size(200, 100);
		this.HistoryPanel.TabIndex = 0;
		// 
		// PageDataTab
		// 
		this.PageDataTab.Controls.Add(this.DataPanel);
		this.PageDataTab.Location = new System.Drawing.Point(4, 26);
		this.PageDataTab.Name = ResourceStrings.GetString(23419178);
		this.PageDataTab.Size = new System.Drawing.Size(1084, 510);
		this.PageDataTab.TabIndex = 2;
		this.PageDataTab.Text = ResourceStrings.GetString(23419138);
		this.PageDataTab.UseVisualStyleBackColor = true;
		this.PageDataTab.Enter += new System.EventHandler(this.OnRemoteScreenModeChanged);
		// 
		// DataPanel
		// 
		this.DataPanel.Controls.Add(this.deviceConnection);
		this.DataPanel.Location = new System.Drawing.Point(12, 140);
		this.DataPanel.Name = ResourceStrings.GetString(23418622);
		this.DataPanel.Size = new System.Drawing.Size(912, 363);
		this.DataPanel.TabIndex = 55;
		// 
		// deviceConnection
		// 
		this.deviceConnection.SetShowHeader(true);
		this.deviceConnection.SetShowGrid(true);
		this.deviceConnection.SetShowStatus(true);
		this.deviceConnection.Location = new System.Drawing.Point(0, 0);
		this.deviceConnection.Margin = new System.Windows.Forms.Padding(4);
		this.deviceConnection.Name = ResourceStrings.GetString(23418580);
		this.deviceConnection.SetSession(null);
		this.deviceConnection.Size = new System.Drawing.Size(292, 174);
		this.deviceConnection.TabIndex = 54;
		// 
		// PageSettingsTab
		// 
		this.PageSettingsTab.Controls.Add(this.AlertPanel);
		this.PageSettingsTab.Location = new System.Drawing.Point(4, 26);
		this.PageSettingsTab.Name = ResourceStrings.GetString(23418570);
		this.PageSettingsTab.Padding = new System.Windows.Forms.Padding(3);
		this.PageSettingsTab.Size = new System.Drawing.Size(1084, 510);
		this.PageSettingsTab.TabIndex = 3;
		this.PageSettingsTab.Text = ResourceStrings.GetString(23418529);
		this.PageSettingsTab.UseVisualStyleBackColor = true;
		this.PageSettingsTab.Enter += new System.EventHandler(this.OnConfigModeClick);
		// 
		// AlertPanel
		// 
		this.AlertPanel.AutoSize = true;
		this.AlertPanel.Controls.Add(this.ToolLayout);
		this.AlertPanel.Location = new System.Drawing.Point(12, 140);
		this.AlertPanel.Name = ResourceStrings.GetString(23418525);
		this.AlertPanel.Size = new System.Drawing.Size(912, 347);
		this.AlertPanel.TabIndex = 56;
		// 
		// ToolLayout
		// 
		this.ToolLayout.ColumnCount = 3;
		this.ToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
		this.ToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 440F));
		this.ToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.ToolLayout.Controls.Add(this.NotesGroup, 1, 1);
		this.ToolLayout.Controls.Add(this.FilterGroup, 0, 1);
		this.ToolLayout.Controls.Add(this.ZoomGroup, 0, 0);
		this.ToolLayout.Controls.Add(this.ChartPanel, 2, 0);
		this.ToolLayout.Controls.Add(this.OptionsGroup, 1, 2);
		this.ToolLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ToolLayout.Location = new System.Drawing.Point(0, 0);
		this.ToolLayout.Name = ResourceStrings.GetString(23418495);
		this.ToolLayout.RowCount = 3;
		this.ToolLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ToolLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ToolLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ToolLayout.Size = new System.Drawing.Size(912, 347);
		this.ToolLayout.TabIndex = 9;
		// 
		// NotesGroup
		// 
		this.NotesGroup.AutoSize = true;
		this.NotesGroup.Controls.Add(this.NotesLayout);
		this.NotesGroup.Location = new System.Drawing.Point(253, 115);
		this.NotesGroup.Name = ResourceStrings.GetString(23418452);
		this.NotesGroup.Size = new System.Drawing.Size(246, 107);
		this.NotesGroup.TabIndex = 10;
		this.NotesGroup.TabStop = false;
		this.NotesGroup.Text = ResourceStrings.GetString(23418443);
		// 
		// NotesLayout
		// 
		this.NotesLayout.AutoSize = true;
		this.NotesLayout.ColumnCount = 2;
		this.NotesLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
		this.NotesLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
		this.NotesLayout.Controls.Add(this.NotesSearchBox, 1, 2);
		this.NotesLayout.Controls.Add(this.NotesSearchLabel, 0, 2);
		this.NotesLayout.Controls.Add(this.NotesTextBox, 1, 1);
		this.NotesLayout.Controls.Add(this.NotesLabel, 0, 1);
		this.NotesLayout.Controls.Add(this.notesPinCheck, 0, 0);
		this.NotesLayout.Controls.Add(this.notesWrapCheck, 1, 0);
		this.NotesLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.NotesLayout.Location = new System.Drawing.Point(3, 17);
		this.NotesLayout.Name = ResourceStrings.GetString(23418401);
		this.NotesLayout.RowCount = 3;
		this.NotesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.NotesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.NotesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.NotesLayout.Size = new System.Drawing.Size(240, 87);
		this.NotesLayout.TabIndex = 3;
		// 
		// NotesSearchBox
		// 
		this.NotesSearchBox.BackColor = System.Drawing.Color.RoyalBlue;
		this.NotesSearchBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.NotesSearchBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.NotesSearchBox.ForeColor = System.Drawing.Color.White;
		this.NotesSearchBox.Location = new System.Drawing.Point(135, 58);
		this.NotesSearchBox.Name = ResourceStrings.GetString(23418371);
		this.NotesSearchBox.Size = new System.Drawing.Size(102, 26);
		this.NotesSearchBox.TabIndex = 8;
		this.NotesSearchBox.Text = ResourceStrings.GetString(23397230);
		this.NotesSearchBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HintTooltip.SetToolTip(this.NotesSearchBox, ResourceStrings.GetString(23418879));
		this.NotesSearchBox.Leave += new System.EventHandler(this.ClampRetentionInput);
		// 
		// NotesSearchLabel
		// 
		this.NotesSearchLabel.AutoSize = true;
		this.NotesSearchLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.NotesSearchLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
		this.NotesSearchLabel.ForeColor = System.Drawing.Color.DarkBlue;
		this.NotesSearchLabel.Location = new System.Drawing.Point(3, 55);
		this.NotesSearchLabel.Name = ResourceStrings.GetString(23418815);
		this.NotesSearchLabel.Size = new System.Drawing.Size(126, 32);
		this.NotesSearchLabel.TabIndex = 7;
		this.NotesSearchLabel.Text = ResourceStrings.GetString(23418793);
		this.NotesSearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// NotesTextBox
		// 
		this.NotesTextBox.BackColor = System.Drawing.Color.RoyalBlue;
		this.NotesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.NotesTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.NotesTextBox.ForeColor = System.Drawing.Color.White;
		this.NotesTextBox.Location = new System.Drawing.Point(135, 26);
		this.NotesTextBox.MaxLength = 100000;
		this.NotesTextBox.Name = ResourceStrings.GetString(23418752);
		this.NotesTextBox.Size = new System.Drawing.Size(102, 26);
		this.NotesTextBox.TabIndex = 3;
		this.NotesTextBox.Text = ResourceStrings.GetString(23371428);
		this.NotesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HintTooltip.SetToolTip(this.NotesTextBox, ResourceStrings.GetString(23418745));
		this.NotesTextBox.Leave += new System.EventHandler(this.ClampCountInput);
		// 
		// NotesLabel
		// 
		this.NotesLabel.AutoSize = true;
		this.NotesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.NotesLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
		this.NotesLabel.ForeColor = System.Drawing.Color.DarkBlue;
		this.NotesLabel.Location = new System.Drawing.Point(3, 23);
		this.NotesLabel.Name = ResourceStrings.GetString(23418685);
		this.NotesLabel.Size = new System.Drawing.Size(126, 32);
		this.NotesLabel.TabIndex = 2;
		this.NotesLabel.Text = ResourceStrings.GetString(23418664);
		this.NotesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// notesPinCheck
		// 
		this.notesPinCheck.AutoSize = true;
		this.notesPinCheck.Location = new System.Drawing.Point(3, 3);
		this.notesPinCheck.Name = ResourceStrings.GetString(23418630);
		this.notesPinCheck.Size = new System.Drawing.Size(90, 17);
		this.notesPinCheck.TabIndex = 5;
		this.notesPinCheck.Text = ResourceStrings.GetString(23418107);
		this.notesPinCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.notesPinCheck.UseVisualStyleBackColor = true;
		this.notesPinCheck.CheckedChanged += new System.EventHandler(this.OnAutoSaveCheckChanged);
		// 
		// notesWrapCheck
		// 
		this.notesWrapCheck.AutoSize = true;
		this.notesWrapCheck.Location = new System.Drawing.Point(135, 3);
		this.notesWrapCheck.Name = ResourceStrings.GetString(23418071);
		this.notesWrapCheck.Size = new System.Drawing.Size(76, 17);
		this.notesWrapCheck.TabIndex = 6;
		this.notesWrapCheck.Text = ResourceStrings.GetString(23418062);
		this.notesWrapCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.notesWrapCheck.UseVisualStyleBackColor = true;
		this.notesWrapCheck.CheckedChanged += new System.EventHandler(this.OnSecondOptionChanged);
		// 
		// FilterGroup
		// 
		this.FilterGroup.AutoSize = true;
		this.FilterGroup.Controls.Add(this.FooterLayout);
		this.FilterGroup.Location = new System.Drawing.Point(3, 115);
		this.FilterGroup.MaximumSize = new System.Drawing.Size(244, 110);
		this.FilterGroup.Name = ResourceStrings.GetString(23418045);
		this.FilterGroup.Size = new System.Drawing.Size(244, 110);
		this.FilterGroup.TabIndex = 4;
		this.FilterGroup.TabStop = false;
		this.FilterGroup.Text = ResourceStrings.GetString(23418006);
		// 
		// FooterLayout
		// 
		this.FooterLayout.AutoSize = true;
		this.FooterLayout.ColumnCount = 2;
		this.FooterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.73684F));
		this.FooterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.26316F));
		this.FooterLayout.Controls.Add(this.FilterApplyButton, 1, 1);
		this.FooterLayout.Controls.Add(this.FilterWidthBox, 1, 0);
		this.FooterLayout.Controls.Add(this.FilterWidthLabel, 0, 0);
		this.FooterLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FooterLayout.Location = new System.Drawing.Point(3, 17);
		this.FooterLayout.Name = ResourceStrings.GetString(23417994);
		this.FooterLayout.RowCount = 2;
		this.FooterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.FooterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.FooterLayout.Size = new System.Drawing.Size(238, 90);
		this.FooterLayout.TabIndex = 3;
		// 
		// FilterApplyButton
		// 
		this.FilterApplyButton.AutoSize = true;
		this.FilterApplyButton.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FilterApplyButton.Location = new System.Drawing.Point(109, 35);
		this.FilterApplyButton.Name = ResourceStrings.GetString(23417953);
		this.FilterApplyButton.Size = new System.Drawing.Size(126, 52);
		this.FilterApplyButton.TabIndex = 4;
		this.FilterApplyButton.Text = ResourceStrings.GetString(23417950);
		this.HintTooltip.SetToolTip(this.FilterApplyButton, ResourceStrings.GetString(23417931));
		this.FilterApplyButton.UseVisualStyleBackColor = true;
		this.FilterApplyButton.Click += new System.EventHandler(this.RelayEvent);
		// 
		// FilterWidthBox
		// 
		this.FilterWidthBox.BackColor = System.Drawing.Color.RoyalBlue;
		this.FilterWidthBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FilterWidthBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FilterWidthBox.ForeColor = System.Drawing.Color.White;
		this.FilterWidthBox.Location = new System.Drawing.Point(109, 3);
		this.FilterWidthBox.Name = ResourceStrings.GetString(23418353);
		this.FilterWidthBox.Size = new System.Drawing.Size(126, 26);
		this.FilterWidthBox.TabIndex = 3;
		this.FilterWidthBox.Text = ResourceStrings.GetString(23418327);
		this.FilterWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HintTooltip.SetToolTip(this.FilterWidthBox, ResourceStrings.GetString(23418333));
		this.FilterWidthBox.Leave += new System.EventHandler(this.ClampFilterWidth);
		// 
		// FilterWidthLabel
		// 
		this.FilterWidthLabel.AutoSize = true;
		this.FilterWidthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FilterWidthLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
		this.FilterWidthLabel.ForeColor = System.Drawing.Color.DarkBlue;
		this.FilterWidthLabel.Location = new System.Drawing.Point(3, 0);
		this.FilterWidthLabel.Name = ResourceStrings.GetString(23418266);
		this.FilterWidthLabel.Size = new System.Drawing.Size(100, 32);
		this.FilterWidthLabel.TabIndex = 2;
		this.FilterWidthLabel.Text = ResourceStrings.GetString(23418252);
		this.FilterWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// ZoomGroup
		// 
		this.ZoomGroup.AutoSize = true;
		this.ZoomGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.ToolLayout.SetColumnSpan(this.ZoomGroup, 2);
		this.ZoomGroup.Controls.Add(this.ChartLayout);
		this.ZoomGroup.Location = new System.Drawing.Point(3, 3);
		this.ZoomGroup.Name = ResourceStrings.GetString(23418214);
		this.ZoomGroup.Size = new System.Drawing.Size(670, 106);
		this.ZoomGroup.TabIndex = 7;
		this.ZoomGroup.TabStop = false;
		this.ZoomGroup.Text = ResourceStrings.GetString(23418194);
		// 
		// ChartLayout
		// 
		this.ChartLayout.AutoSize = true;
		this.ChartLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.ChartLayout.ColumnCount = 3;
		this.ChartLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.ChartLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.ChartLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.ChartLayout.Controls.Add(this.FilterHeightLabel, 0, 0);
		this.ChartLayout.Controls.Add(this.ChartTypeComboBox, 1, 2);
		this.ChartLayout.Controls.Add(this.FilterHeightBox, 1, 0);
		this.ChartLayout.Controls.Add(this.ChartTypeLabel, 0, 2);
		this.ChartLayout.Controls.Add(this.ZoomLabel, 0, 1);
		this.ChartLayout.Controls.Add(this.ZoomResetButton, 2, 1);
		this.ChartLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ChartLayout.Location = new System.Drawing.Point(3, 17);
		this.ChartLayout.MinimumSize = new System.Drawing.Size(664, 84);
		this.ChartLayout.Name = ResourceStrings.GetString(23418172);
		this.ChartLayout.RowCount = 3;
		this.ChartLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ChartLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ChartLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.ChartLayout.Size = new System.Drawing.Size(664, 86);
		this.ChartLayout.TabIndex = 11;
		// 
		// FilterHeightLabel
		// 
		this.FilterHeightLabel.AutoSize = true;
		this.FilterHeightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FilterHeightLabel.Location = new System.Drawing.Point(3, 0);
		this.FilterHeightLabel.Name = ResourceStrings.GetString(23418132);
		this.FilterHeightLabel.Size = new System.Drawing.Size(150, 27);
		this.FilterHeightLabel.TabIndex = 5;
		this.FilterHeightLabel.Text = ResourceStrings.GetString(23418118);
		this.FilterHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// ChartTypeComboBox
		// 
		this.ChartTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ChartTypeComboBox.FormattingEnabled = true;
		this.ChartTypeComboBox.Items.AddRange(new object[] {
			ResourceStrings.GetString(23417569),
			ResourceStrings.GetString(23417553),
			ResourceStrings.GetString(23417550),
			ResourceStrings.GetString(23417530),
			ResourceStrings.GetString(23417514)
		});
		this.ChartTypeComboBox.Location = new System.Drawing.Point(159, 62);
		this.ChartTypeComboBox.Name = ResourceStrings.GetString(23417477);
		this.ChartTypeComboBox.Size = new System.Drawing.Size(154, 21);
		this.ChartTypeComboBox.Sorted = true;
		this.ChartTypeComboBox.TabIndex = 10;
		this.HintTooltip.SetToolTip(this.ChartTypeComboBox, ResourceStrings.GetString(23417464));
		// 
		// FilterHeightBox
		// 
		this.ChartLayout.SetColumnSpan(this.FilterHeightBox, 2);
		this.FilterHeightBox.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.FilterHeightBox.Location = new System.Drawing.Point(159, 3);
		this.FilterHeightBox.Name = ResourceStrings.GetString(23417417);
		this.FilterHeightBox.Size = new System.Drawing.Size(502, 21);
		this.FilterHeightBox.TabIndex = 6;
		this.HintTooltip.SetToolTip(this.FilterHeightBox, ResourceStrings.GetString(23417377));
		this.FilterHeightBox.Leave += new System.EventHandler(this.OnOutputFolderChanged);
		// 
		// ChartTypeLabel
		// 
		this.ChartTypeLabel.AutoSize = true;
		this.ChartTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ChartTypeLabel.Location = new System.Drawing.Point(3, 59);
		this.ChartTypeLabel.Name = ResourceStrings.GetString(23417353);
		this.ChartTypeLabel.Size = new System.Drawing.Size(150, 27);
		this.ChartTypeLabel.TabIndex = 9;
		this.ChartTypeLabel.Text = ResourceStrings.GetString(23417851);
		this.ChartTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// ZoomLabel
		// 
		this.ZoomLabel.AutoSize = true;
		this.ZoomLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.ChartLayout.SetColumnSpan(this.ZoomLabel, 2);
		this.ZoomLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ZoomLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ZoomLabel.Location = new System.Drawing.Point(3, 27);
		this.ZoomLabel.Name = ResourceStrings.GetString(23417808);
		this.ZoomLabel.Size = new System.Drawing.Size(568, 32);
		this.ZoomLabel.TabIndex = 7;
		this.ZoomLabel.Text = ResourceStrings.GetString(23417802);
		this.ZoomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.HintTooltip.SetToolTip(this.ZoomLabel, ResourceStrings.GetString(23417763));
		// 
		// ZoomResetButton
		// 
		this.ZoomResetButton.AutoSize = true;
		this.ZoomResetButton.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ZoomResetButton.Location = new System.Drawing.Point(577, 30);
		this.ZoomResetButton.Name = ResourceStrings.GetString(23417684);
		this.ZoomResetButton.Size = new System.Drawing.Size(84, 26);
		this.ZoomResetButton.TabIndex = 8;
		this.ZoomResetButton.Text = ResourceStrings.GetString(23417667);
		this.HintTooltip.SetToolTip(this.ZoomResetButton, ResourceStrings.GetString(23417652));
		this.ZoomResetButton.UseVisualStyleBackColor = true;
		this.ZoomResetButton.Click += new System.EventHandler((sender, args) =>
		{
			System.Diagnostics.Process.Start(lastLogPath);
		});
		// 
		// ChartPanel
		// 
		this.ChartPanel.BackColor = System.Drawing.Color.Transparent;
		this.ChartPanel.Controls.Add(this.recordList);
		this.ChartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ChartPanel.Location = new System.Drawing.Point(693, 3);
		this.ChartPanel.Name = ResourceStrings.GetString(23417627);
		this.ToolLayout.SetRowSpan(this.ChartPanel, 3);
		this.ChartPanel.Size = new System.Drawing.Size(220, 341);
		this.ChartPanel.TabIndex = 8;
		// 
		// recordList
		// 
		this.recordList.SetPanelHeight(341);
		this.recordList.SetPanelWidth(162);
		this.recordList.AutoSize = true;
		this.recordList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.recordList.BackColor = System.Drawing.Color.Transparent;
		this.recordList.Dock = System.Windows.Forms.DockStyle.Fill;
		this.recordList.Location = new System.Drawing.Point(0, 0);
		this.recordList.Margin = new System.Windows.Forms.Padding(4);
		this.recordList.Name = ResourceStrings.GetString(23417072);
		this.recordList.Size = new System.Drawing.Size(220, 341);
		this.recordList.TabIndex = 0;
		this.recordList.AddChangedHandler(new System.EventHandler(this.HandleRefreshRequest));
		// 
		// OptionsGroup
		// 
		this.OptionsGroup.AutoSize = true;
		this.OptionsGroup.Controls.Add(this.OptionsLayout);
		this.OptionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionsGroup.Location = new System.Drawing.Point(253, 231);
		this.OptionsGroup.Name = ResourceStrings.GetString(23417050);
		this.OptionsGroup.Size = new System.Drawing.Size(434, 113);
		this.OptionsGroup.TabIndex = 9;
		this.OptionsGroup.TabStop = false;
		this.OptionsGroup.Text = ResourceStrings.GetString(23416997);
		this.OptionsGroup.Visible = false;
		// 
		// OptionsLayout
		// 
		this.OptionsLayout.ColumnCount = 6;
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.OptionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.OptionsLayout.Controls.Add(this.OptionStepLabel, 2, 0);
		this.OptionsLayout.Controls.Add(this.OptionShowGridCheck, 5, 1);
		this.OptionsLayout.Controls.Add(this.OptionShowLegendCheck, 5, 2);
		this.OptionsLayout.Controls.Add(this.OptionLabel, 0, 0);
		this.OptionsLayout.Controls.Add(this.OptionComboBox, 1, 0);
		this.OptionsLayout.Controls.Add(this.OptionAutoScaleCheck, 5, 0);
		this.OptionsLayout.Controls.Add(this.OptionStepUpDown, 3, 0);
		this.OptionsLayout.Controls.Add(this.OptionHintLabel, 2, 1);
		this.OptionsLayout.Controls.Add(this.OptionNoteLabel, 2, 2);
		this.OptionsLayout.Controls.Add(this.OptionOkButton, 3, 1);
		this.OptionsLayout.Controls.Add(this.OptionCancelButton, 3, 2);
		this.OptionsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionsLayout.Location = new System.Drawing.Point(3, 17);
		this.OptionsLayout.Name = ResourceStrings.GetString(23416964);
		this.OptionsLayout.RowCount = 3;
		this.OptionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.OptionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.OptionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.OptionsLayout.Size = new System.Drawing.Size(428, 93);
		this.OptionsLayout.TabIndex = 0;
		// 
		// OptionStepLabel
		// 
		this.OptionStepLabel.AutoSize = true;
		this.OptionStepLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionStepLabel.Location = new System.Drawing.Point(176, 0);
		this.OptionStepLabel.Name = ResourceStrings.GetString(23416956);
		this.OptionStepLabel.Size = new System.Drawing.Size(101, 27);
		this.OptionStepLabel.TabIndex = 1;
		this.OptionStepLabel.Text = ResourceStrings.GetString(23416942);
		this.OptionStepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// OptionShowGridCheck
		// 
		this.OptionShowGridCheck.AutoSize = true;
		this.OptionShowGridCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.OptionShowGridCheck.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionShowGridCheck.Location = new System.Drawing.Point(344, 30);
		this.OptionShowGridCheck.Name = ResourceStrings.GetString(23416921);
		this.OptionShowGridCheck.Size = new System.Drawing.Size(81, 111);
		this.OptionShowGridCheck.TabIndex = 3;
		this.OptionShowGridCheck.Text = ResourceStrings.GetString(23416884);
		this.OptionShowGridCheck.UseVisualStyleBackColor = true;
		// 
		// OptionShowLegendCheck
		// 
		this.OptionShowLegendCheck.AutoSize = true;
		this.OptionShowLegendCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.OptionShowLegendCheck.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionShowLegendCheck.Location = new System.Drawing.Point(344, 147);
		this.OptionShowLegendCheck.Name = ResourceStrings.GetString(23416867);
		this.OptionShowLegendCheck.Size = new System.Drawing.Size(81, 98);
		this.OptionShowLegendCheck.TabIndex = 1;
		this.OptionShowLegendCheck.Text = ResourceStrings.GetString(23416860);
		this.OptionShowLegendCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.OptionShowLegendCheck.UseVisualStyleBackColor = true;
		// 
		// OptionLabel
		// 
		this.OptionLabel.AutoSize = true;
		this.OptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionLabel.Location = new System.Drawing.Point(3, 0);
		this.OptionLabel.Name = ResourceStrings.GetString(23416841);
		this.OptionLabel.Size = new System.Drawing.Size(60, 27);
		this.OptionLabel.TabIndex = 2;
		this.OptionLabel.Text = ResourceStrings.GetString(23417339);
		this.OptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// OptionComboBox
		// 
		this.OptionComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.OptionComboBox.FormattingEnabled = true;
		this.OptionComboBox.Items.AddRange(new object[] {
			ResourceStrings.GetString(23395683),
			ResourceStrings.GetString(23395698),
			ResourceStrings.GetString(23395654),
			ResourceStrings.GetString(23395669),
			ResourceStrings.GetString(23395656)
		});
		this.OptionComboBox.Location = new System.Drawing.Point(69, 3);
		this.OptionComboBox.Name = ResourceStrings.GetString(23417321);
		this.OptionComboBox.Size = new System.Drawing.Size(101, 21);
		this.OptionComboBox.TabIndex = 0;
		// 
		// OptionAutoScaleCheck
		// 
		this.OptionAutoScaleCheck.AutoSize = true;
		this.OptionAutoScaleCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.OptionAutoScaleCheck.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionAutoScaleCheck.Location = new System.Drawing.Point(344, 3);
		this.OptionAutoScaleCheck.Name = ResourceStrings.GetString(23417282);
		this.OptionAutoScaleCheck.Size = new System.Drawing.Size(81, 21);
		this.OptionAutoScaleCheck.TabIndex = 4;
		this.OptionAutoScaleCheck.Text = ResourceStrings.GetString(23417274);
		this.OptionAutoScaleCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.OptionAutoScaleCheck.UseVisualStyleBackColor = true;
		// 
		// OptionStepUpDown
		// 
		this.OptionStepUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionStepUpDown.Location = new System.Drawing.Point(283, 3);
		this.OptionStepUpDown.Name = ResourceStrings.GetString(23417260);
		this.OptionStepUpDown.Size = new System.Drawing.Size(35, 21);
		this.OptionStepUpDown.TabIndex = 0;
		// 
		// OptionHintLabel
		// 
		this.OptionHintLabel.AutoSize = true;
		this.OptionHintLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionHintLabel.Location = new System.Drawing.Point(176, 27);
		this.OptionHintLabel.Name = ResourceStrings.GetString(23417223);
		this.OptionHintLabel.Size = new System.Drawing.Size(101, 117);
		this.OptionHintLabel.TabIndex = 5;
		this.OptionHintLabel.Text = ResourceStrings.GetString(23417225);
		this.OptionHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// OptionNoteLabel
		// 
		this.OptionNoteLabel.AutoSize = true;
		this.OptionNoteLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionNoteLabel.Location = new System.Drawing.Point(176, 144);
		this.OptionNoteLabel.Name = ResourceStrings.GetString(23417208);
		this.OptionNoteLabel.Size = new System.Drawing.Size(101, 104);
		this.OptionNoteLabel.TabIndex = 6;
		this.OptionNoteLabel.Text = ResourceStrings.GetString(23417194);
		this.OptionNoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// OptionOkButton
		// 
		this.OptionOkButton.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionOkButton.Location = new System.Drawing.Point(283, 30);
		this.OptionOkButton.Name = ResourceStrings.GetString(23417177);
		this.OptionOkButton.Size = new System.Drawing.Size(35, 111);
		this.OptionOkButton.TabIndex = 7;
		this.OptionOkButton.UseVisualStyleBackColor = true;
		// 
		// OptionCancelButton
		// 
		this.OptionCancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
		this.OptionCancelButton.Location = new System.Drawing.Point(283, 147);
		this.OptionCancelButton.Name = ResourceStrings.GetString(23417142);
		this.OptionCancelButton.Size = new System.Drawing.Size(35, 98);
		this.OptionCancelButton.TabIndex = 8;
		this.OptionCancelButton.UseVisualStyleBackColor = true;
		// 
		// PageLogTab
		// 
		this.PageLogTab.Controls.Add(this.LogTextBox);
		this.PageLogTab.Location = new System.Drawing.Point(4, 26);
		this.PageLogTab.Name = ResourceStrings.GetString(23417123);
		this.PageLogTab.Padding = new System.Windows.Forms.Padding(3);
		this.PageLogTab.Size = new System.Drawing.Size(1084, 510);
		this.PageLogTab.TabIndex = 1;
		this.PageLogTab.Text = ResourceStrings.GetString(23417105);
		this.PageLogTab.UseVisualStyleBackColor = true;
		this.PageLogTab.Enter += new System.EventHandler((sender, args) =>
		{
			TraceLog.AppendRequest(AnalyticsEvent.REPORT_MODE, string.Empty);
			UpdateLayout();
		});
		// 
		// LogTextBox
		// 
		this.LogTextBox.BackColor = Color.FromArgb(255, 255, 192);
		this.LogTextBox.Font = new Font(ResourceStrings.GetString(23355258), 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.LogTextBox.ForeColor = Color.DarkBlue;
		this.LogTextBox.Location = new System.Drawing.Point(6, 120);
		this.LogTextBox.Multiline = true;
		this.LogTextBox.Name = ResourceStrings.GetString(23417092);
		this.LogTextBox.ReadOnly = true;
		this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.LogTextBox.Size = new System.Drawing.Size(920, 383);
		this.LogTextBox.TabIndex = 49;
		this.LogTextBox.WordWrap = false;
		// 
		// PanelContextMenu
		// 
		this.PanelContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.PanelContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolsExportMenuItem,
			this.ToolsResetMenuItem,
			this.ToolsSeparatorFour,
			this.ContextCopyMenuItem,
			this.ContextPasteMenuItem,
			this.ContextCutMenuItem,
			this.ContextDeleteMenuItem,
			this.ToolsSeparatorTwo,
			this.ToolsRestoreMenuItem,
			this.ToolsImportMenuItem,
			this.ToolsSeparatorThree,
			this.ToolsBackupMenuItem
		});
		this.PanelContextMenu.Name = ResourceStrings.GetString(23416574);
		this.PanelContextMenu.Size = new System.Drawing.Size(219, 220);
		// 
		// ToolsExportMenuItem
		// 
		this.ToolsExportMenuItem.Name = ResourceStrings.GetString(23416534);
		this.ToolsExportMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ToolsExportMenuItem.Text = ResourceStrings.GetString(23395656);
		this.ToolsExportMenuItem.Click += new System.EventHandler((sender, args) =>
		{
			SurfaceView chart = null;
			if (this.mainTabs.SelectedTab == this.graphTab)
			{
				chart = this.pageCanvas;
			}
			else
			{
				chart = this.previewCanvas;
			}

			Cursor.Current = Cursors.WaitCursor;
			chart.SetHoldMode(DeviceController.MeasurementSource.MaxHold);
			RefreshMenuChecks();
			RefreshWaterfallOptions();
			UpdateGraphSettings();
			chart.Invalidate();
			Cursor.Current = Cursors.Default;
		});
		// 
		// ToolsResetMenuItem
		// 
		this.ToolsResetMenuItem.Name = ResourceStrings.GetString(23416500);
		this.ToolsResetMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ToolsResetMenuItem.Text = ResourceStrings.GetString(23395698);
		this.ToolsResetMenuItem.Click += new System.EventHandler(this.OnRealtimeModeClick);
		// 
		// ToolsSeparatorFour
		// 
		this.ToolsSeparatorFour.Name = ResourceStrings.GetString(23416465);
		this.ToolsSeparatorFour.Size = new System.Drawing.Size(215, 6);
		// 
		// ContextCopyMenuItem
		// 
		this.ContextCopyMenuItem.Checked = true;
		this.ContextCopyMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
		this.ContextCopyMenuItem.Name = ResourceStrings.GetString(23416438);
		this.ContextCopyMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ContextCopyMenuItem.Text = ResourceStrings.GetString(23416415);
		this.ContextCopyMenuItem.Click += new System.EventHandler(this.OnTraceAction1Click);
		// 
		// ContextPasteMenuItem
		// 
		this.ContextPasteMenuItem.Name = ResourceStrings.GetString(23416395);
		this.ContextPasteMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ContextPasteMenuItem.Text = ResourceStrings.GetString(23416340);
		this.ContextPasteMenuItem.Click += new System.EventHandler(this.OnTraceAction2Click);
		// 
		// ContextCutMenuItem
		// 
		this.ContextCutMenuItem.Name = ResourceStrings.GetString(23416320);
		this.ContextCutMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ContextCutMenuItem.Text = ResourceStrings.GetString(23416802);
		this.ContextCutMenuItem.Click += new System.EventHandler(this.OnTraceAction3Click);
		// 
		// ContextDeleteMenuItem
		// 
		this.ContextDeleteMenuItem.Name = ResourceStrings.GetString(23416808);
		this.ContextDeleteMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ContextDeleteMenuItem.Text = ResourceStrings.GetString(23416779);
		this.ContextDeleteMenuItem.Click += new System.EventHandler(this.OnTraceAction4Click);
		// 
		// ToolsSeparatorTwo
		// 
		this.ToolsSeparatorTwo.Name = ResourceStrings.GetString(23416754);
		this.ToolsSeparatorTwo.Size = new System.Drawing.Size(215, 6);
		// 
		// ToolsRestoreMenuItem
		// 
		this.ToolsRestoreMenuItem.CheckOnClick = true;
		this.ToolsRestoreMenuItem.Name = ResourceStrings.GetString(23416727);
		this.ToolsRestoreMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ToolsRestoreMenuItem.Text = ResourceStrings.GetString(23416689);
		this.ToolsRestoreMenuItem.Click += new System.EventHandler(this.OnSmoothingToggled);
		// 
		// ToolsImportMenuItem
		// 
		this.ToolsImportMenuItem.CheckOnClick = true;
		this.ToolsImportMenuItem.Name = ResourceStrings.GetString(23416687);
		this.ToolsImportMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ToolsImportMenuItem.Text = ResourceStrings.GetString(23416655);
		this.ToolsImportMenuItem.Click += new System.EventHandler(this.OnAverageToggled);
		// 
		// ToolsSeparatorThree
		// 
		this.ToolsSeparatorThree.Name = ResourceStrings.GetString(23416635);
		this.ToolsSeparatorThree.Size = new System.Drawing.Size(215, 6);
		// 
		// ToolsBackupMenuItem
		// 
		this.ToolsBackupMenuItem.Name = ResourceStrings.GetString(23416592);
		this.ToolsBackupMenuItem.Size = new System.Drawing.Size(218, 22);
		this.ToolsBackupMenuItem.Text = ResourceStrings.GetString(23416058);
		this.ToolsBackupMenuItem.Click += new System.EventHandler(this.OnSaveScreenshotClick);
		// 
		// StatusBar
		// 
		this.StatusBar.BackColor = System.Drawing.SystemColors.ScrollBar;
		this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatusMessageLabel,
			this.StatusProgressBar,
			this.ChartStatusLabel,
			this.StatusTimeLabel
		});
		this.StatusBar.Location = new System.Drawing.Point(0, 546);
		this.StatusBar.Name = ResourceStrings.GetString(23416007);
		this.StatusBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
		this.StatusBar.Size = new System.Drawing.Size(1092, 22);
		this.StatusBar.TabIndex = 51;
		this.StatusBar.Text = ResourceStrings.GetString(23415985);
		// 
		// StatusMessageLabel
		// 
		this.StatusMessageLabel.Name = ResourceStrings.GetString(23415982);
		this.StatusMessageLabel.Size = new System.Drawing.Size(79, 17);
		this.StatusMessageLabel.Text = ResourceStrings.GetString(23400678);
		// 
		// StatusProgressBar
		// 
		this.StatusProgressBar.Name = ResourceStrings.GetString(23415962);
		this.StatusProgressBar.Size = new System.Drawing.Size(100, 16);
		this.StatusProgressBar.ToolTipText = ResourceStrings.GetString(23415924);
		// 
		// ChartStatusLabel
		// 
		this.ChartStatusLabel.Name = ResourceStrings.GetString(23415915);
		this.ChartStatusLabel.Size = new System.Drawing.Size(101, 17);
		this.ChartStatusLabel.Text = ResourceStrings.GetString(23415876);
		// 
		// StatusTimeLabel
		// 
		this.StatusTimeLabel.Name = ResourceStrings.GetString(23415868);
		this.StatusTimeLabel.Size = new System.Drawing.Size(58, 17);
		this.StatusTimeLabel.Text = ResourceStrings.GetString(23415853);
		// 
		// PageAlertsTab
		// 
		this.PageAlertsTab.Location = new System.Drawing.Point(0, 0);
		this.PageAlertsTab.Name = ResourceStrings.GetString(23415836);
		this.PageAlertsTab.Size = new System.Drawing.Size(200, 100);
		this.PageAlertsTab.TabIndex = 0;
		// 
		// AlertMessageBox
		// 
		this.AlertMessageBox.Location = new System.Drawing.Point(0, 0);
		this.AlertMessageBox.Name = ResourceStrings.GetString(23415816);
		this.AlertMessageBox.Size = new System.Drawing.Size(100, 20);
		this.AlertMessageBox.TabIndex = 0;
		// 
		// AlertUnitLabel
		// 
		this.AlertUnitLabel.Location = new System.Drawing.Point(0, 0);
		this.AlertUnitLabel.Name = ResourceStrings.GetString(23416294);
		this.AlertUnitLabel.Size = new System.Drawing.Size(100, 23);
		this.AlertUnitLabel.TabIndex = 0;
		// 
		// AlertMessageLabel
		// 
		this.AlertMessageLabel.Location = new System.Drawing.Point(0, 0);
		this.AlertMessageLabel.Name = ResourceStrings.GetString(23447623);
		this.AlertMessageLabel.Size = new System.Drawing.Size(100, 23);
		this.AlertMessageLabel.TabIndex = 0;
		// 
		// AlertStatusLabel
		// 
		this.AlertStatusLabel.Location = new System.Drawing.Point(0, 0);
		this.AlertStatusLabel.Name = ResourceStrings.GetString(23447650);
		this.AlertStatusLabel.Size = new System.Drawing.Size(100, 23);
		this.AlertStatusLabel.TabIndex = 0;
		// 
		// AlertGroup
		// 
		this.AlertGroup.Location = new System.Drawing.Point(0, 0);
		this.AlertGroup.Name = ResourceStrings.GetString(23416296);
		this.AlertGroup.Size = new System.Drawing.Size(200, 100);
		this.AlertGroup.TabIndex = 0;
		this.AlertGroup.TabStop = false;
		// 
		// AlertThresholdUpDown
		// 
		this.AlertThresholdUpDown.Location = new System.Drawing.Point(0, 0);
		this.AlertThresholdUpDown.Name = ResourceStrings.GetString(23416258);
		this.AlertThresholdUpDown.Size = new System.Drawing.Size(120, 20);
		this.AlertThresholdUpDown.TabIndex = 0;
		// 
		// AlertThresholdLabel
		// 
		this.AlertThresholdLabel.Location = new System.Drawing.Point(0, 0);
		this.AlertThresholdLabel.Name = ResourceStrings.GetString(23449995);
		this.AlertThresholdLabel.Size = new System.Drawing.Size(100, 23);
		this.AlertThresholdLabel.TabIndex = 0;
		// 
		// AlertIntervalUpDown
		// 
		this.AlertIntervalUpDown.Location = new System.Drawing.Point(0, 0);
		this.AlertIntervalUpDown.Name = ResourceStrings.GetString(23416254);
		this.AlertIntervalUpDown.Size = new System.Drawing.Size(120, 20);
		this.AlertIntervalUpDown.TabIndex = 0;
		// 
		// AlertIntervalLabel
		// 
		this.AlertIntervalLabel.Location = new System.Drawing.Point(0, 0);
		this.AlertIntervalLabel.Name = ResourceStrings.GetString(23449934);
		this.AlertIntervalLabel.Size = new System.Drawing.Size(100, 23);
		this.AlertIntervalLabel.TabIndex = 0;
		// 
		// HintTooltip
		// 
		this.HintTooltip.AutomaticDelay = 1500;
		this.HintTooltip.AutoPopDelay = 15000;
		this.HintTooltip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
		this.HintTooltip.ForeColor = Color.Blue;
		this.HintTooltip.InitialDelay = 500;
		this.HintTooltip.ReshowDelay = 300;
		// 
		// ZoomInButton
		// 
		this.ZoomInButton.AutoSize = true;
		this.ZoomInButton.Location = new System.Drawing.Point(571, 4);
		this.ZoomInButton.Name = ResourceStrings.GetString(23416215);
		this.ZoomInButton.Size = new System.Drawing.Size(46, 23);
		this.ZoomInButton.TabIndex = 50;
		this.ZoomInButton.Text = ResourceStrings.GetString(23416193);
		this.HintTooltip.SetToolTip(this.ZoomInButton, ResourceStrings.GetString(23416182));
		this.ZoomInButton.UseVisualStyleBackColor = true;
		this.ZoomInButton.Click += new System.EventHandler(this.CopyPreset);
		// 
		// ZoomOutButton
		// 
		this.ZoomOutButton.AutoSize = true;
		this.ZoomOutButton.Location = new System.Drawing.Point(623, 4);
		this.ZoomOutButton.Name = ResourceStrings.GetString(23416133);
		this.ZoomOutButton.Size = new System.Drawing.Size(46, 23);
		this.ZoomOutButton.TabIndex = 50;
		this.ZoomOutButton.Text = ResourceStrings.GetString(23416112);
		this.HintTooltip.SetToolTip(this.ZoomOutButton, ResourceStrings.GetString(23416102));
		this.ZoomOutButton.UseVisualStyleBackColor = true;
		this.ZoomOutButton.Click += new System.EventHandler(this.DeletePreset);
		// 
		// ChartTypeApplyButton
		// 
		this.ChartTypeApplyButton.AutoSize = true;
		this.ChartTypeApplyButton.Location = new System.Drawing.Point(519, 4);
		this.ChartTypeApplyButton.Name = ResourceStrings.GetString(23416077);
		this.ChartTypeApplyButton.Size = new System.Drawing.Size(46, 23);
		this.ChartTypeApplyButton.TabIndex = 51;
		this.ChartTypeApplyButton.Text = ResourceStrings.GetString(23415527);
		this.HintTooltip.SetToolTip(this.ChartTypeApplyButton, ResourceStrings.GetString(23415532));
		this.ChartTypeApplyButton.UseVisualStyleBackColor = true;
		this.ChartTypeApplyButton.Click += new System.EventHandler(this.SavePresetAsNew);
		// 
		// StartButton
		// 
		this.StartButton.AutoSize = true;
		this.StartButton.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.StartButton.Location = new System.Drawing.Point(675, 4);
		this.StartButton.Name = ResourceStrings.GetString(23415473);
		this.StartButton.Size = new System.Drawing.Size(120, 23);
		this.StartButton.TabIndex = 52;
		this.StartButton.Text = ResourceStrings.GetString(23415445);
		this.HintTooltip.SetToolTip(this.StartButton, ResourceStrings.GetString(23415437));
		this.StartButton.UseVisualStyleBackColor = true;
		this.StartButton.Visible = false;
		this.StartButton.Click += new System.EventHandler(this.OnStatusTimerTick);
		// 
		// ChartPreviewDialog
		// 
		this.ChartPreviewDialog.AutoScrollMargin = new Size(0, 0);
		this.ChartPreviewDialog.AutoScrollMinSize = new Size(0, 0);
		this.ChartPreviewDialog.ClientSize = new Size(400, 300);
		this.ChartPreviewDialog.Document = this.ChartPrintDocument;
		this.ChartPreviewDialog.Enabled = true;
		this.ChartPreviewDialog.Icon = ((Icon)(resources.GetObject(ResourceStrings.GetString(23415407))));
		this.ChartPreviewDialog.Name = ResourceStrings.GetString(23415361);
		this.ChartPreviewDialog.Visible = false;
		// 
		// ChartPrintDialog
		// 
		this.ChartPrintDialog.UseEXDialog = true;
		// 
		// alertView
		// 
		this.alertView.Location = new System.Drawing.Point(0, 0);
		this.alertView.Margin = new System.Windows.Forms.Padding(4);
		this.alertView.Name = ResourceStrings.GetString(23415352);
		this.alertView.ScrollMinX = 0.0d;
		this.alertView.ScrollMaxX = 0.0d;
		this.alertView.ScrollMinY = 0.0d;
		this.alertView.ScrollMaxY = 0.0d;
		this.alertView.ScrollMinY2 = 0.0d;
		this.alertView.ScrollMaxY2 = 0.0d;
		this.alertView.ScrollGrace = 0.0d;
		this.alertView.Size = new System.Drawing.Size(150, 150);
		this.alertView.TabIndex = 0;
		this.alertView.IsAntiAlias = true;
		// 
		// MainForm2
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.BackColor = System.Drawing.SystemColors.Info;
		this.ClientSize = new System.Drawing.Size(1092, 568);
		this.Controls.Add(this.StartButton);
		this.Controls.Add(this.StatusBar);
		this.Controls.Add(this.ChartTypeApplyButton);
		this.Controls.Add(this.ZoomOutButton);
		this.Controls.Add(this.ZoomInButton);
		this.Controls.Add(this.mainTabs);
		this.Controls.Add(this.MainMenu);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.Icon = ((Icon)(resources.GetObject(ResourceStrings.GetString(23388186))));
		this.MainMenuStrip = this.MainMenu;
		this.MinimumSize = new Size(950, 600);
		this.Name = ResourceStrings.GetString(23415316);
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(23415301);
		this.WindowState = FormWindowState.Maximized;
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
		this.Load += new System.EventHandler(this.OnFormLoad);
		this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnFormLayout);
		this.MainMenu.ResumeLayout(false);
		this.MainMenu.PerformLayout();
		this.mainTabs.ResumeLayout(false);
		this.graphTab.ResumeLayout(false);
		this.graphTab.PerformLayout();
		this.PowerChannelTab.ResumeLayout(false);
		this.PageDataTab.ResumeLayout(false);
		this.DataPanel.ResumeLayout(false);
		this.PageSettingsTab.ResumeLayout(false);
		this.PageSettingsTab.PerformLayout();
		this.AlertPanel.ResumeLayout(false);
		this.ToolLayout.ResumeLayout(false);
		this.ToolLayout.PerformLayout();
		this.NotesGroup.ResumeLayout(false);
		this.NotesGroup.PerformLayout();
		this.NotesLayout.ResumeLayout(false);
		this.NotesLayout.PerformLayout();
		this.FilterGroup.ResumeLayout(false);
		this.FilterGroup.PerformLayout();
		this.FooterLayout.ResumeLayout(false);
		this.FooterLayout.PerformLayout();
		this.ZoomGroup.ResumeLayout(false);
		this.ZoomGroup.PerformLayout();
		this.ChartLayout.ResumeLayout(false);
		this.ChartLayout.PerformLayout();
		this.ChartPanel.ResumeLayout(false);
		this.ChartPanel.PerformLayout();
		this.OptionsGroup.ResumeLayout(false);
		this.OptionsLayout.ResumeLayout(false);
		this.OptionsLayout.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.OptionStepUpDown)).EndInit();
		this.PageLogTab.ResumeLayout(false);
		this.PageLogTab.PerformLayout();
		this.PanelContextMenu.ResumeLayout(false);
		this.StatusBar.ResumeLayout(false);
		this.StatusBar.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.AlertThresholdUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AlertIntervalUpDown)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
