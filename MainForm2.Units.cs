using System;
using System.Data;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Configures the graph range for proper visualization
    /// </summary>
    private void UpdateGraphRange()
    {
        if (analyzer == null)
            return;

        if (primaryGraph == null)
            return;

        double dMin = RoundToThousandths(analyzer.GetStartFrequency());
        double dMax = RoundToThousandths(analyzer.GetStopFrequency());
        double dGridY = 1;

        // The Wi-Fi branch below calls these same two setters again, so in that mode its bounds
        // replace the ones set here.
        primaryGraph.GraphPane.XAxis.Scale.Min = dMin;
        primaryGraph.GraphPane.XAxis.Scale.Max = dMax;

        if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
        {
            if ((analyzer.IsUpperBandChannel()) || (analyzer.IsMidBandChannel()))
            {
                primaryGraph.GraphPane.XAxis.Scale.Min = dMin - 15;
                primaryGraph.GraphPane.XAxis.Scale.Max = 5840;
            }
            else
            {
                // The lower bound comes from the sweep start rather than dMin, padded by 2.5 on
                // each side; e.g. sweep start 2400 and dMax 2500 give 2397.5 to 2502.5.
                primaryGraph.GraphPane.XAxis.Scale.Min = analyzer.GetSweepStart() - 2.5;
                primaryGraph.GraphPane.XAxis.Scale.Max = dMax + 2.5;
            }
        }

        //Scaling units are in dBm/Watt or dBuV
        if (dMax - dMin < 1)
            dGridY = 0.1;
        else if (dMax - dMin < 10)
            dGridY = 1;
        else if (dMax - dMin < 100)
            dGridY = 10;
        else if (dMax - dMin < 500)
            dGridY = 50;
        else if (dMax - dMin < 1000)
            dGridY = 100;
        else if (dMax - dMin <= 3000)
            dGridY = 300;


        // The grid step comes from dMax - dMin, not from the widened Wi-Fi bounds; a span of 250
        // gives 50 with a minor step of 5, and a span above 3000 keeps the default of 1.
        primaryGraph.GraphPane.XAxis.Scale.MajorStep = dGridY;
        primaryGraph.GraphPane.XAxis.Scale.MinorStep = dGridY / 10;
        RefreshMarkers();

        TaskQueue.RefreshState(true);
    }

    /// <summary>
    /// Converts the input value according to the currently selected power units
    /// </summary>
    /// <param name="a_dValue">Value to convert</param>
    /// <returns>Converted value according to user selected power units</returns>
    private double ConvertToSelectedUnits(double a_dValue)
    {
        // Watt is checked before dBuV, so it wins if both are checked; with neither checked the
        // dBm value is returned unchanged.
        if (GroupByMenuItem.Checked)
            return DeviceController.DbmToWatt(a_dValue);
        else if (DbuVMenu.Checked)
            return DeviceController.DbmToDbuV(a_dValue);

        return a_dValue;
    }

    /// <summary>
    /// Reverts a conversion done by ConvertToSelectedUnits for plotting proper values
    /// </summary>
    /// <param name="a_dValue">System-converted value to revert</param>
    /// <returns>Value in dBm</returns>
    private double ConvertToDbm(double a_dValue)
    {
        // Keeps the same precedence as ConvertToSelectedUnits so that a round trip returns the
        // original dBm value.
        if (GroupByMenuItem.Checked)
            return DeviceController.WattToDbm(a_dValue);
        else if (DbuVMenu.Checked)
            return DeviceController.DbuVToDbm(a_dValue);

        return a_dValue;
    }

    private double ConvertToDbm(string a_sValue)
    {
        return ConvertToDbm(Convert.ToDouble(a_sValue));
    }
    /// <summary>
    /// Returns the units text corresponding to the selected units radiobutton
    /// </summary>
    /// <returns>Selected units string</returns>
    private string GetUnitsText()
    {
        // On the analyzer tab the label depends on the selected channel, not on the power unit
        // menus.
        if (mainTabs.SelectedTab == analyzerTab)
        {
            if (actionBar.GetSelectedChannel().Contains(ResourceStrings.GetString(23401251)))
                return "";
            else
                return ResourceStrings.GetString(23460523);
        }

        if (GroupByMenuItem.Checked)
            return ResourceStrings.GetString(23401256);
        else if (DbuVMenu.Checked)
            return ResourceStrings.GetString(23401245);
        else
            return ResourceStrings.GetString(23394342);
    }

    /// <summary>
    /// Returns currently selected power unit type
    /// </summary>
    private DeviceController.LevelUnit GetSelectedLevelUnit()
    {
        if (GroupByMenuItem.Checked)
            return DeviceController.LevelUnit.Watt;
        else if (DbuVMenu.Checked)
            return DeviceController.LevelUnit.dBuV;
        else
            return DeviceController.LevelUnit.dBm;
    }

    /// <summary>
    /// Returns the number format corresponding to the selected power units
    /// </summary>
    /// <returns>Number format string</returns>
    private string GetValueFormat()
    {
        // Only watt values get their own format; dBm and dBuV share one.
        if (GroupByMenuItem.Checked)
            return ResourceStrings.GetString(23381736);
        else
            return ResourceStrings.GetString(23381727);
    }

    /// <summary>
    /// Converts a value to currently selected units
    /// </summary>
    /// <param name="a_dMagnitude">Power in dBm</param>
    /// <returns>Power in selected units</returns>
    private string FormatPower(double a_dMagnitude)
    {
        double dConverted = ConvertToSelectedUnits(a_dMagnitude);
        return dConverted.ToString(GetValueFormat());
    }
}
