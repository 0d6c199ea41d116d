// Stand-in for the UnbiasedTime cheat-proof clock plug-in: the device clock, with nothing to save.
using System;

public class UnbiasedTime
{
    static readonly UnbiasedTime instance = new UnbiasedTime();

    public static UnbiasedTime Instance
    {
        get { return instance; }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// The plug-in saves its clock offset here; the device clock has none.
    /// </summary>
    public void OnApplicationQuit2()
    {
    }
}
