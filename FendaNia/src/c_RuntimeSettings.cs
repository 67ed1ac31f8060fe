/*
 * Holds one flag kept only in memory; SaveUserSettings never writes it.
 */
namespace FendaNia
{
    public class c_RuntimeSettings
    {
        public bool isNewVersionAvailable;

        public c_RuntimeSettings()
        {
           
        }
    }
}
