namespace FendaNia
{
    /// <summary>
    /// The kind of click an ANALYTICS row records; stored as its int value.
    /// </summary>
    public enum ClickType
    {
    }
}
