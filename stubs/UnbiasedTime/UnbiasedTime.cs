// Stand-in for the UnbiasedTime plug-in (a clock that resists changes of the device time): here it
// is the device clock itself.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime _instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnbiasedTime();
            }
            return _instance;
        }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
