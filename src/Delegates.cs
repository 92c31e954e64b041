/// <summary>
/// Delegate signatures for event handlers with a CEvent argument, plain events and jumps.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();

public delegate void JumpDelegate();
