/*
 * Holds one ANALYTICS row; o_id comes from the database on read and is never sent on insert.
 */
using System;

namespace FendaNia
{
    public class c_Analytics
    {
        public int o_id;
        public DateTime o_visitTime = new DateTime(1900,1,1);
        public ClickType o_clickType;
        public int o_Link_ID;
        public int o_Category_ID;
        public int o_Profile_ID;

        public c_Analytics()
        {
        }
    }
}
