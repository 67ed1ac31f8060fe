/*
 * Computes how many pages are needed to show a number of items on a grid of columns by rows.
 */
namespace NS_FavLinks
{
    public class ObjectsOnScreen_Manager
    {
        public ObjectsOnScreen_Manager()
        {
            

        }
        public int GetNumberOfPages(int p_AllNumberOfItems,int p_col_Num,int p_row_Num)
        {
            int p_NumOfPages = 1;

            int count_ObjectsOnScreen=p_row_Num*p_col_Num;
            double temp_pages=(double)p_AllNumberOfItems / count_ObjectsOnScreen;
            p_NumOfPages = (int)temp_pages;

            // Rounds up and gives at least one page: 25 items on a 4x3 grid give 2.08, so 3 pages;
            // 0 items give 1.
            if ((temp_pages-(int)temp_pages)>0)
            {
                p_NumOfPages=p_NumOfPages+1 ;
            }
            if(p_NumOfPages==0)
            {
                p_NumOfPages=p_NumOfPages+1;
            }

            return p_NumOfPages;
        }

    }
}
