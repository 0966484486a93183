#pragma warning disable CA1416 // Validate platform compatibility

using System;

public sealed partial class MainForm2 : System.Windows.Forms.Form
{
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose (bool disposing)
    {
        //Clean our resources.
        if(disposing)
        {
            //If no container to delete components
            if(components != null)
            {
                components.Dispose();
                components = null; //Make sure nobody tries to delete it inadvertently
            }
            //Disposing custom objects
            if(fillBrush != null)
            {
                fillBrush.Dispose();
                fillBrush = null;
            }
            if(axisPen != null)
            {
                axisPen.Dispose();
                axisPen = null;
            }
            if(axisPen2 != null)
            {
                axisPen2.Dispose();
                axisPen2 = null;
            }
            if(imageBuffer != null)
            {
                imageBuffer.Dispose();
                imageBuffer = null;
            }
            if(peakLabel != null)
            {
                peakLabel = null;
            }
            if(overlayLabel != null)
            {
                overlayLabel = null;
            }
            if(analyzer != null)
            {
                analyzer.Dispose();
                analyzer = null;
            }
            if(buttonRowTertiary != null)
            {
                buttonRowTertiary = null;
            }
            if(buttonRowPrimary != null)
            {
                buttonRowPrimary = null;
            }
            if(buttonRowSecondary != null)
            {
                buttonRowSecondary = null;
            }
            if(footerText != null)
            {
                footerText = null;
            }
            if(chartLegend != null)
            {
                chartLegend = null;
            }
        }
        base.Dispose(disposing);
    }

    public bool LoadFile()
    {
        analyzer.SetParent(dataState);
        if(analyzer.LoadSweep(chartTitle))
        {
            configuration.Reload();
            UpdateInfoPanel(bottomPanel, dataState);
            LogMessage("File loaded correctly from " + chartTitle + "." + Environment.NewLine + analyzer.GetActiveInfo().Dump(), false);
            UpdateButtonStatus();
            UpdateStatusBar();
            RefreshGraphs();
            UpdateGraphSettings();
            chartRefresher2.LoadFromDevice(false);
            logger.LoadFromSource();
            analyzer.LoadSweep(chartTitle);
            UpdateButtonStatus();
            RefreshTrackingLabel();
        }
        else
        {
            analyzer.ClearInfo();
            using (ConfirmDialog dialog = new ConfirmDialog(this))
            {
                System.Windows.Forms.MessageBox.Show("Error trying to load settings file. Please check that it is a valid " + 
                                                     "RF Explorer settings file with XML format (main version only).");
            }
            return (false);
        }
        UpdateButtonStatus();

        return (true);
    }
    void OnOpenFileClick (object sender, EventArgs e)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        try
        {
            PrepareFileOpen();
            using (System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openDialog.Filter = "XML files (*.xml)|*.xml";
                openDialog.FilterIndex = 1;
                openDialog.RestoreDirectory = false;
                openDialog.InitialDirectory = exportFolder;
                if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    chartTitle = openDialog.FileName;
                    LoadFile();
                }
            }
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), false);
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
}
