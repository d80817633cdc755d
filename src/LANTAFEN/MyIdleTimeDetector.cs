using System;

namespace LANTAFEN;

/// <summary>Keeps the time of the user's last pointer or key input.</summary>
public static class MyIdleTimeDetector
{
    static DateTime _sonHareket = DateTime.Now;

    public static void fnResetIdleTime() => _sonHareket = DateTime.Now;
}
