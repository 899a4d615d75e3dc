/// <summary>
/// A saved whole-number value (stages, candy, meat).
/// </summary>
public class LongEnc
{
    public long Value { get; set; }
}

/// <summary>
/// A saved fractional value (gold).
/// </summary>
public class DoubleEnc
{
    public double Value { get; set; }
}
