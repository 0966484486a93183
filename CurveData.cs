using System;
using System.Globalization;
using System.IO;

/// <summary>
/// Calibration curve of 6101 points, indexed 0..6100. -1E+10 marks a point with no value.
/// </summary>
public sealed class CurveData
{
    private bool hasSecondary;

    private bool loaded;

    private string sourceName = string.Empty;

    public float[] Primary;

    public float[] Secondary;

    public CurveData()
    {
        Primary = new float[6101];
        Secondary = new float[6101];
        hasSecondary = false;
        Clear();
    }

    public bool HasSecondary()
    {
        return hasSecondary;
    }

    public bool IsLoaded()
    {
        return loaded;
    }

    public string GetSourceName()
    {
        return sourceName;
    }

    internal float GetPrimary(int index)
    {
        // Missing or out-of-range points read as 0.
        if (index < 6101 && Primary != null && Primary.Length > index && Primary[index] != -1E+10f)
        {
            return Primary[index];
        }
        return 0f;
    }

    public float GetSecondary(int index)
    {
        if (index < 6101 && Secondary != null && Secondary.Length > index && Secondary[index] != -1E+10f)
        {
            return Secondary[index];
        }
        // The fallback value is -10, the same value FillSecondaryEnds writes.
        return -10f;
    }

    private string GetHeader()
    {
        return ResourceStrings.GetString(23427240);
    }

    private void Clear()
    {
        sourceName = string.Empty;
        hasSecondary = false;
        loaded = false;
        for (int i = 0; i < Primary.Length; i++)
        {
            Primary[i] = -1E+10f;
            Secondary[i] = -1E+10f;
        }
    }

    /// <summary>
    /// Leading missing points become 0. A gap between two known points is filled linearly, e.g. 2
    /// at index 10 and 5 at index 13 give 3 and 4 at indexes 11 and 12. Missing points after the
    /// last known point keep that last value.
    /// </summary>
    private void Interpolate(ref float[] values)
    {
        int index = 0;
        float startValue = -1E+10f;
        int endIndex = 0;
        float endValue = -1E+10f;
        int startIndex = -1;
        endIndex = -1;
        for (index = 0; index < values.Length; index++)
        {
            float value = values[index];
            if (startValue == -1E+10f)
            {
                if (value != -1E+10f)
                {
                    startValue = value;
                    startIndex = index;
                }
                else
                {
                    values[index] = 0f;
                }
            }
            else if (endValue == -1E+10f)
            {
                if (value != -1E+10f)
                {
                    endValue = value;
                    endIndex = index;
                    if (endIndex - startIndex > 1)
                    {
                        float step = (endValue - startValue) / (float)(endIndex - startIndex);
                        int count = 1;
                        for (int i = startIndex + 1; i < endIndex; i++)
                        {
                            values[i] = startValue + (float)count * step;
                            count++;
                        }
                    }
                    startValue = endValue;
                    startIndex = endIndex;
                    endValue = -1E+10f;
                    endIndex = 0;
                }
                else
                {
                    // This provisional value is overwritten if a later known point closes the gap.
                    values[index] = startValue;
                }
            }
        }
    }

    private void InterpolatePrimary()
    {
        // Only Primary is interpolated. Secondary gets only its two end points filled.
        Interpolate(ref Primary);
    }

    private void FillSecondaryEnds()
    {
        if (Secondary[0] == -1E+10f)
        {
            Secondary[0] = -10f;
        }
        if (Secondary[6100] == -1E+10f)
        {
            Secondary[6100] = -10f;
        }
    }

    /// <summary>
    /// Returns false on a wrong header, a line with fewer than two fields, a rejected token or any
    /// exception. Only a successful load sets loaded and the source name.
    /// </summary>
    public bool Load(string fileName)
    {
        string line;
        bool result = true;
        try
        {
            using (StreamReader streamReader = new StreamReader(fileName))
            {
                // The header is checked before Clear, so a file that is not a curve file leaves
                // the previous curve in place. An empty file makes ReadLine return null, which is
                // caught and reported as false.
                if (streamReader.ReadLine().TrimStart(' ') != GetHeader())
                {
                    return false;
                }
                Clear();
                do
                {
                    line = streamReader.ReadLine().TrimStart(' ');
                    line = line.TrimEnd(' ');
                    line = line.Replace('\t', ' ');
                    // Replaced in a loop until no match is left, so runs of any length collapse
                    // before Split.
                    while (line.Contains(ResourceStrings.GetString(23455452)))
                    {
                        line = line.Replace(ResourceStrings.GetString(23455452), ResourceStrings.GetString(23366184));
                    }
                    if (!line.StartsWith(ResourceStrings.GetString(23378943)))
                    {
                        if (line.Contains(ResourceStrings.GetString(23381728)))
                        {
                            return false;
                        }
                        string[] parts = line.Split(' ');
                        if (parts.Length >= 2)
                        {
                            // An index that does not parse, or that is above 6100 or negative,
                            // throws and is reported as false.
                            int index = Convert.ToInt16(parts[0]);
                            // The invariant culture keeps '.' as the decimal separator whatever
                            // the user's locale is.
                            Primary[index] = (float)double.Parse(parts[1], CultureInfo.InvariantCulture);
                            if (parts.Length >= 3)
                            {
                                Secondary[index] = (float)double.Parse(parts[2], CultureInfo.InvariantCulture);
                                // A single line with a third column is enough to mark the whole
                                // curve as having Secondary data.
                                hasSecondary = true;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
                while (result && !streamReader.EndOfStream);
                if (result)
                {
                    string[] pathParts = fileName.Split('\\');
                    if (pathParts.Length != 0)
                    {
                        // The source name is the file name after the last backslash, upper-cased,
                        // with one resource string removed.
                        sourceName = pathParts[pathParts.Length - 1].ToUpper().Replace(ResourceStrings.GetString(23412482), string.Empty);
                    }
                    loaded = true;
                    // Interpolation runs only after every line has been read, because gaps can be
                    // closed by later lines.
                    InterpolatePrimary();
                    FillSecondaryEnds();
                }
                else
                {
                    Clear();
                }
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }
}
