/*
 * A clickable menu item that shows Menu_Name as its label once loaded and raises MessageClick,
 * with itself as sender, when the left button is released over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NS_FavLinks.Controls.Categories
{
    public partial class ClickMenu_Control : UserControl
    {
        /// <summary>
        /// Read only in the Loaded handler, so set it before the control loads; later changes are
        /// not shown.
        /// </summary>
        public string Menu_Name = "";


        public ClickMenu_Control()
        {
            InitializeComponent();
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.PlaylistNameTxt.Content = Menu_Name;
        }
        
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Passes the control itself so a handler can tell which item was clicked and read its
            // Menu_Name.
            MessageClick(this);
        }

        public delegate void CustomMessageControlHandler(Object sender);
        public event CustomMessageControlHandler MessageClick;
    }
}
