/// <summary>
/// Mutable value type holding two doubles and a flag behind get/set pairs. The flag-only
/// constructor zeroes both values, and the copy constructor copies all three fields. Because it is
/// a struct, setters called on a copy, such as one returned from a method, leave the original
/// unchanged.
/// </summary>
internal struct Measurement
{
    private bool isSet;
    private double primary;
    private double secondary;

    public Measurement(double primary, double secondary, bool isSet)
    {
        this.primary = primary;
        this.secondary = secondary;
        this.isSet = isSet;
    }

    public Measurement(bool isSet)
    {
        primary = 0.0;
        secondary = 0.0;
        this.isSet = isSet;
    }

    public Measurement(Measurement old)
    {
        primary = old.primary;
        secondary = old.secondary;
        isSet = old.isSet;
    }

    public bool GetIsSet()
    {
        return isSet;
    }

    public void SetIsSet(bool value)
    {
        isSet = value;
    }

    public double GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(double value)
    {
        primary = value;
    }

    public double GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(double value)
    {
        secondary = value;
    }
}
