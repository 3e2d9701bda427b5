using System;

/// <summary>
/// Random numbers for the game, each instance with its own generator.
/// </summary>
public class MTRandom
{
    private System.Random random = new System.Random();

    /// <summary>
    /// In [0, 1).
    /// </summary>
    public float value()
    {
        // 24 random bits fit a float exactly, so the result never rounds up to 1.
        return random.Next(1 << 24) / (float)(1 << 24);
    }

    /// <summary>
    /// Both min and max can come out.
    /// </summary>
    public int Range(int min, int max)
    {
        return random.Next(min, max + 1);
    }

    /// <summary>
    /// A normal draw centred between min and max, with a standard deviation of spread times half
    /// the range, clamped into [min, max].
    /// </summary>
    public float RangeNorm(float min, float max, float spread)
    {
        // Box–Muller; 1 - NextDouble() is in (0, 1], so the log is finite.
        double u1 = 1.0 - random.NextDouble();
        double u2 = random.NextDouble();
        double z = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
        double result = (min + max) / 2.0 + z * spread * (max - min) / 2.0;
        return (float)Math.Min(max, Math.Max(min, result));
    }
}
