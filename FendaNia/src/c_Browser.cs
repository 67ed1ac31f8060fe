/*
 * Name and path of one browser, parsed from a Name=Path pair.
 */
namespace FendaNia
{
    public class c_Browser
    {
        public string o_BrowserName = "";
        public string o_BrowserPath = "";
       
        public c_Browser()
        {
        }
    }
}
