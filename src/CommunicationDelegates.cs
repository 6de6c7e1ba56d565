namespace virtualsdt270 {

    /// <summary>
    /// Delegate for handling UI events
    /// </summary>
    public delegate void StatusDelegate(string msg);

    /// <summary>
    /// Delegate for action events broadcast from the Virtual GARRALIA, such as connection, disconnection
    /// </summary>
    public delegate void HandleVirtualDisconnection(MainForm m);

    /// <summary>
    /// Connection counterpart of HandleVirtualDisconnection; both pass a MainForm to the handler,
    /// so one handler signature fits either event.
    /// </summary>
    public delegate void HandleVirtualConnection(MainForm m);

    /// <summary>
    /// Delegate for clock commands received from the SPARX or LCD controller
    /// </summary>
    public delegate void HandleLcdCmdDelegate(short data);

    /// <summary>
    /// Delegate for data received from the LCD controller
    /// </summary>
    public delegate void HandleLcdDataDelegate(short data);
}
