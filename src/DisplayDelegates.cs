namespace virtualsdt270 {

	/// <summary>
	/// Delegate for update of the virtualGARRALIA270's LCD panel
	/// </summary>
	public delegate void UpdateLcdDelegate();

    /// <summary>
    /// Carries a single byte state to the button display handler.
    /// </summary>
    public delegate void ShowButtonActionDelegate(byte state);
}
