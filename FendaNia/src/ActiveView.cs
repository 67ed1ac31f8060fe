namespace FendaNia
{
    /// <summary>
    /// The view the main window shows.
    /// </summary>
    public enum ActiveView
    {
        PLAYER
    }
}
