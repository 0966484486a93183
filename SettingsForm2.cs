using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Frequency corrections of the analyzer and the generator (for a converter in front of either).
/// With no generator correction the analyzer leads; OK applies both corrections, and
/// IsModeChanged tells whether that choice changed.
/// </summary>
internal sealed class SettingsForm2 : Form
{
    private DeviceController analyzer;
    private DeviceController generator;
    private bool analyzerMode;
    private NumericUpDown analyzerBox;
    private NumericUpDown generatorBox;
    private EventHandler messageRaised;

    public SettingsForm2()
    {
        analyzerBox = NewBox(new Point(12, 12));
        generatorBox = NewBox(new Point(12, 42));
        Button okButton = new Button();
        okButton.Text = "OK";
        okButton.Location = new Point(12, 76);
        okButton.Click += OnOkClick;
        Button cancelButton = new Button();
        cancelButton.Text = "Cancel";
        cancelButton.Location = new Point(100, 76);
        cancelButton.DialogResult = DialogResult.Cancel;
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(200, 110);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        Load += (sender, e) =>
        {
            analyzerBox.Value = (decimal)analyzer.GetCorrection();
            generatorBox.Value = (decimal)generator.GetCorrection();
        };
    }

    private NumericUpDown NewBox(Point location)
    {
        NumericUpDown box = new NumericUpDown();
        box.DecimalPlaces = 3;
        box.Minimum = -100000;
        box.Maximum = 100000;
        box.Location = location;
        box.Width = 170;
        Controls.Add(box);
        return box;
    }

    public void SetMessageHandler(EventHandler handler)
    {
        messageRaised += handler;
    }

    /// <summary>
    /// Reads the stored program settings again, so the dialog starts from what was saved.
    /// </summary>
    public void LoadSettings()
    {
        ObvaNiaClient.Properties.Settings.GetInstance().Reload();
    }

    public void SetAnalyzer(DeviceController device)
    {
        analyzer = device;
    }

    public void SetGenerator(DeviceController device)
    {
        generator = device;
    }

    public void SetAnalyzerMode(bool value)
    {
        analyzerMode = value;
    }

    /// <summary>
    /// The analyzer leads while the generator has no correction; the mode changed when that
    /// differs from the mode the dialog was given.
    /// </summary>
    public bool IsModeChanged()
    {
        return (Math.Abs(generator.GetCorrection()) < 0.001) != analyzerMode;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        analyzer.SetCorrection((double)analyzerBox.Value);
        generator.SetCorrection((double)generatorBox.Value);
        messageRaised?.Invoke(this, new TextEventArgs("Corrections " + analyzerBox.Value + " / " + generatorBox.Value));
        DialogResult = DialogResult.OK;
        Close();
    }
}
