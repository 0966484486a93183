/*
 * Holds fixed 5 GHz Wi-Fi channel tables and a list of signal readings. Each table is a ZedGraph
 * PointPairList whose X values are center frequencies in MHz and whose Y values are channel
 * numbers, with one table each for 20, 40, 80 and 160 MHz widths. Callers fetch points by index
 * and test indices with the parity and grouping helpers. GetPeakReading scans the newest readings
 * for a bandwidth and reports an unsupported bandwidth through the updated event as TextEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class WifiChannelTable
{
    public enum Bandwidth
    {
        Bandwidth20Mhz = 0,
        Bandwidth40Mhz = 1,
        Bandwidth80Mhz = 2,
        Bandwidth160Mhz = 3
    }
    private EventHandler updated;
    /// <summary>
    /// The list constructor pairs the two arrays element by element, so each pair must keep the
    /// same length and order; for example, index 0 of core20MhzChannels is 5180 MHz, channel 36.
    /// </summary>
    private readonly ZedGraph.PointPairList
        core20MhzChannels = new ZedGraph.PointPairList(new double[13]
        {
        5180.0, 5200.0, 5220.0, 5240.0, 5260.0, 5280.0, 5300.0, 5320.0, 5745.0, 5765.0,
        5785.0, 5805.0, 5825.0
        }, new double[13]
        {
        36.0, 40.0, 44.0, 48.0, 52.0, 56.0, 60.0, 64.0, 149.0, 153.0,
        157.0, 161.0, 165.0
        }),
        all20MhzChannels = new ZedGraph.PointPairList(new double[28]
        {
        5160.0, 5180.0, 5200.0, 5220.0, 5240.0, 5260.0, 5280.0, 5300.0, 5320.0, 5340.0,
        5480.0, 5500.0, 5520.0, 5540.0, 5560.0, 5580.0, 5600.0, 5620.0, 5640.0, 5660.0,
        5680.0, 5700.0, 5720.0, 5745.0, 5765.0, 5785.0, 5805.0, 5825.0
        }, new double[28]
        {
        32.0, 36.0, 40.0, 44.0, 48.0, 52.0, 56.0, 60.0, 64.0, 68.0,
        96.0, 100.0, 104.0, 108.0, 112.0, 116.0, 120.0, 124.0, 128.0, 132.0,
        136.0, 140.0, 144.0, 149.0, 153.0, 157.0, 161.0, 165.0
        }),
        channels40Mhz = new ZedGraph.PointPairList(new double[12]
        {
        5190.0, 5230.0, 5270.0, 5310.0, 5510.0, 5550.0, 5590.0, 5630.0, 5670.0, 5710.0,
        5755.0, 5795.0
        }, new double[12]
        {
        38.0, 46.0, 54.0, 62.0, 102.0, 110.0, 118.0, 126.0, 134.0, 142.0,
        151.0, 159.0
        }),
        channels80Mhz = new ZedGraph.PointPairList(new double[6]
        {
        5210.0, 5290.0, 5530.0, 5610.0, 5690.0, 5775.0
        }, new double[6]
        {
        42.0, 58.0, 106.0, 122.0, 138.0, 155.0
        }),
        channels160Mhz = new ZedGraph.PointPairList(new double[2]
        {
        5250.0,
        5570.0
        }, new double[2]
        {
        50.0,
        114.0
        });

    /// <summary>
    /// Public and appended in arrival order; GetPeakReading reads from the end, so the newest
    /// readings must be last.
    /// </summary>
    public List<double> Readings = new List<double>();

    public WifiChannelTable()
    {
    }

    public void AddReading(double reading)
    {
        Readings.Add(reading);
    }

    public void ClearReadings()
    {
        Readings.Clear();
    }

    /// <summary>
    /// Indexes the list directly: an index at or past its count throws, and ushort rules out
    /// negative indices.
    /// </summary>
    public ZedGraph.PointPair GetCore20MhzChannel(ushort index)
    {
        return core20MhzChannels[index];
    }

    public ZedGraph.PointPair GetAll20MhzChannel(ushort index)
    {
        return all20MhzChannels[index];
    }

    public ZedGraph.PointPair GetChannel40Mhz(ushort index)
    {
        return channels40Mhz[index];
    }

    public ZedGraph.PointPair GetChannel80Mhz(ushort index)
    {
        return channels80Mhz[index];
    }

    public ZedGraph.PointPair GetChannel160Mhz(ushort index)
    {
        return channels160Mhz[index];
    }

    public bool IsEvenChannel(ushort index)
    {
        return (index & 1) == 0;
    }

    /// <summary>
    /// Indices above 10 are counted from 10, which is where all20MhzChannels jumps from 5340 to
    /// 5480 MHz; so 0, 4, 8 and 14 are true, while 10 and 12 are false.
    /// </summary>
    public bool IsOnGroupOf4(ushort index)
    {
        bool result = false;
        if (index > 10)
        {
            result = (index - 10 & 3) == 0;
        }
        else
        {
            result = (index & 3) == 0;
        }

        return result;
    }

    /// <summary>
    /// Counts in steps of eight from 0, and from 10 above index 10, but only below 19: 0, 8 and 18
    /// are true, 10 and 16 are false, and 19 or above is always false.
    /// </summary>
    public bool IsOnGroupOf8(ushort index)
    {
        bool result = false;
        if (index < 19)
        {
            if (index > 10)
            {
                result = (index - 10 & 7) == 0;
            }
            else
            {
                result = (index & 7) == 0;
            }
        }

        return result;
    }

    /// <summary>
    /// False only for indices 0, 9, 10 and 27, which in all20MhzChannels hold channels 32, 68, 96
    /// and 165.
    /// </summary>
    public bool IsUsableChannel(ushort index)
    {
        switch (index)
        {
            default:
                if (index != 27)
                {
                    return true;
                }
                break;
            case 0:
            case 9:
            case 10:
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns the largest of the newest 2, 4 or 8 readings for 40, 80 or 160 MHz, starting from a
    /// floor of -120; readings -70, -65, -80, -60 at 80 MHz give -60. Other bandwidths raise a
    /// message and return -120. The method needs at least that many readings, otherwise list
    /// indexing throws.
    /// </summary>
    public double GetPeakReading(Bandwidth bandwidth)
    {
        int readingCount = 0;
        switch (bandwidth)
        {
            case Bandwidth.Bandwidth40Mhz:
                readingCount = 2;
                break;
            case Bandwidth.Bandwidth80Mhz:
                readingCount = 4;
                break;
            case Bandwidth.Bandwidth160Mhz:
                readingCount = 8;
                break;
            default:
                ReportMessage(ResourceStrings.GetString(23427313) + bandwidth.ToString());
                break;
        }

        double peak = -120.0;
        int lastIndex = Readings.Count - 1;
        for (int i = 0; i < readingCount; i++)
        {
            if (Readings[lastIndex - i] > peak)
            {
                peak = Readings[lastIndex - i];
            }
        }

        return peak;
    }

    private void ReportMessage(string message)
    {
        OnUpdated(new TextEventArgs(message));
    }

    /// <summary>
    /// Same compare-and-swap loop as the frame handlers: it retries until the combined delegate is
    /// published against an unchanged field.
    /// </summary>
    public void AddUpdatedHandler(EventHandler handler)
    {
        EventHandler eventHandler = updated;
        EventHandler original;
        do
        {
            original = eventHandler;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            eventHandler = Interlocked.CompareExchange(ref updated, combined, original);
        } while ((object)eventHandler != original);
    }

    public void RemoveUpdatedHandler(EventHandler handler)
    {
        EventHandler eventHandler = updated;
        EventHandler original;
        do
        {
            original = eventHandler;
            EventHandler remaining = (EventHandler)Delegate.Remove(original, handler);
            eventHandler = Interlocked.CompareExchange(ref updated, remaining, original);
        } while ((object)eventHandler != original);
    }

    private void OnUpdated(TextEventArgs e)
    {
        // The message travels as TextEventArgs through a plain EventHandler, so subscribers must
        // cast the EventArgs to read it; the sender is this table.
        updated?.Invoke(this, e);
    }
}
