namespace NS_FavLinks
{
    /// <summary>
    /// Lets the views and the start sequence reach the main window and, through it, each other.
    /// </summary>
    public class Model_Global
    {
        public static MainWindow o_MainWindow;
    }
}
