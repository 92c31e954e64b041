// Stand-in for the native pop-up plug-in: the device's dialog is its message on standard output.
using System;

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Console.WriteLine(message);
    }
}

/// <summary>The event a data event handler receives; the scripts read none of it.</summary>
public class CEvent
{
}
