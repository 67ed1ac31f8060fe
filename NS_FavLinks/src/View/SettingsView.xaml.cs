/*
 * Hosts the settings screen: five panes (Step0, Step1, Step3, Step4, Step5), one shown at a time,
 * chosen with image buttons that shrink while held. Loading sizes the backdrop to the settings
 * window and has every pane set itself up. Saving asks panes 0, 1, 3 and 5 in turn to write into a
 * settings object read from the database, stores it and reloads the global settings. It then
 * rebuilds the window layout if the top-most position changed, reinstalls the hot keys and moves
 * to the categories view.
 */
using NS_FavLinks.application_run_sequence;
using System;
using System.Diagnostics;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NS_FavLinks.Controls.SettingsWizard;
using FendaNia;

namespace NS_FavLinks.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
      #region Variables
      /// <summary>
      /// Text mirror of this control's Visibility: "VISIBLE" after either ShowContent overload,
      /// "HIDDEN" after HideContent.
      /// </summary>
      public string SettingsWindowState = "HIDDEN";
      /// <summary>
      /// Name of the pane last chosen from the menu. Step0 and Step1 both set "HotKeys", Step3 sets
      /// "WindowPosition", Step4 "FavLinks" and Step5 "Sync".
      /// </summary>
      public string CURR_CONTROL = "HotKeys";
      
      /// <summary>
      /// Each isStepN_ON flag is true only while that button is drawn shrunk after MouseDown, so
      /// the matching MouseUp or MouseLeave grows it back exactly once.
      /// </summary>
      bool isStep0_ON = false;
      bool isStep1_ON = false;
      bool isStep3_ON = false;
      bool isStep4_ON = false;
      bool isStep5_ON = false;
      #endregion Variables

      #region Constructor
      public SettingsView()
      {
        InitializeComponent();
      }

      /// <summary>
      /// The event handler forwards to the public overload, which SaveBTN_Click also calls to redo
      /// the layout after the window is reopened.
      /// </summary>
      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {
        UserControl_Loaded();
      }

      public void UserControl_Loaded()
      {
        // Only Step1 is positioned here, at one third of the spare space on each axis: a 900-wide
        // window and a 600-wide pane give a left margin of 100. The other panes get the same
        // placement when their menu button is released.
        double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step1.Width) / 3;
        double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step1.Height) / 3;
        Step1.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);

        mainBack.Width = Root_Settings.GetSettingsWindowWidth();
        mainBack.Height = Root_Settings.GetSettingsWindowHeight();

        // Every pane's SetupControl runs on each load, including Step4, which the save never
        // reads.
        Step0.SetupControl();
        Step1.SetupControl();
        Step3.SetupControl();
        Step4.SetupControl();
        Step5.SetupControl();
      }
      #endregion Constructor

      #region UI_Utilities
      public void ShowContent()
      {
        // The main window's content is cleared first, then this view is shown over it.
        Model_Global.o_MainWindow.Clean_All_WindowContent();
        this.Visibility = System.Windows.Visibility.Visible;
        SettingsWindowState = "VISIBLE";
      }

      public void HideContent()
      {
        this.Visibility = System.Windows.Visibility.Collapsed;
        SettingsWindowState = "HIDDEN";
      }

      /// <summary>
      /// "LOGIN" opens the Step5 pane through its release handler. Any other value shows the view
      /// on whichever pane was last visible.
      /// </summary>
      public void ShowContent(string activeStep)
      {
        Model_Global.o_MainWindow.Clean_All_WindowContent();
        switch (activeStep)
        {
          case "LOGIN":
            Step5_img_btn_MouseUp(null, null);
            break;
          default:
            break;
        }
        this.Visibility = System.Windows.Visibility.Visible;
        SettingsWindowState = "VISIBLE";
      }
      #endregion UI_Utilities

      #region UI_Control_Methods
      /// <summary>
      /// Leaves without reading the panes, so edits stay in their boxes until SetupControl next
      /// reloads them.
      /// </summary>
      private void CancelBTN_Click(object sender, RoutedEventArgs e)
      {
        Model_Global.o_MainWindow.o_MainView.ShowContent();
        HideContent();
      }

      private void SaveBTN_Click(object sender, EventArgs e)
      {
        try
        {
          // Read before saving because GetAllSettingsForSavingAndSave replaces
          // Root_Settings.o_currUserSetting with a new object, so this is the only record of the
          // old value.
          String _prevWindowPosition = Root_Settings.o_currUserSetting.o_WindowPositionTopMost;
          
          bool _result = true;

          //Get all settings and save ...
          _result = GetAllSettingsForSavingAndSave();

          // On a failed save nothing below runs and the settings view stays open.
          if (_result)
          {
            if(_prevWindowPosition != Root_Settings.o_currUserSetting.o_WindowPositionTopMost)
            {
              // A changed top-most position needs a rebuilt layout. The window is reopened small,
              // the main window and its three views run their load code again, and it is opened
              // full screen.
              window_size_management.OpenWindowSmallScreen_AFTER_EFFECT();
              Model_Global.o_MainWindow.Window_Loaded();
              Model_Global.o_MainWindow.o_MainView.UserControl_Loaded();
              Model_Global.o_MainWindow.o_HypCategories.UserControl_Loaded();
              Model_Global.o_MainWindow.o_SettingsView.UserControl_Loaded();
              window_size_management.OpenWindowFullScreen();
            }

            //reset hot keys ...
            install_system_wide_keyboard_hook.keysArr = Root_Settings.o_currUserSetting.o_KeysCombination.Split(new Char[] { '+' });
            
            // The hook has just been given the new keys; for example, "Q+W" becomes ["Q","W"]. A
            // positive member ID then reloads that member's favorite links before the categories
            // view opens. Otherwise the playlist data is unloaded first.
            if (Root_Settings.o_currUserSetting.o_HypMember_ID > 0)
            {
              //get current user favorite links
              get_current_user_settings.Setup();
              //Goto favorite links menu
              Model_Global.o_MainWindow.o_HypCategories.ShowContent();
            }
            else
            {
              //Goto news feed menu
              Model_Global.o_MainWindow.o_HypCategories.UnloadPlaylistData();
              Model_Global.o_MainWindow.o_HypCategories.ShowContent();
            }
          }
        }
        catch (Exception ex)
        {
          // Any exception in the save path is logged under this handler's name, and the view stays
          // as it is.
          ErrorWriter.WriteError("SettingsView:SaveBTN_Click()", ex.Message.ToString(), "");
        }
      }

      /// <summary>
      /// Panes are read in order 0, 1, 3, 5. The first non-empty error message stops the save and
      /// returns false, as does a failed save. Step4 is not read here.
      /// </summary>
      private bool GetAllSettingsForSavingAndSave()
      {
        string l_ErrorMsg = "";
        try
        {
          UserSettings_Manager l_UserSettingsManager = new UserSettings_Manager();
          // The panes are collected into a copy read from the database, so a rejected save leaves
          // the global settings object as it was.
          c_UserSettings l_UserSettingObj = l_UserSettingsManager.GetUserSettings();

          // Each GetForSave reports success with an empty string. Any other text, whatever it
          // says, ends the save here.
          l_ErrorMsg = Step0.GetForSave(ref l_UserSettingObj);
          if (l_ErrorMsg != "")
          {
            return false;
          }
          l_ErrorMsg = Step1.GetForSave(ref l_UserSettingObj);
          if (l_ErrorMsg != "")
          {
            return false;
          }
          l_ErrorMsg = Step3.GetForSave(ref l_UserSettingObj);
          if (l_ErrorMsg != "")
          {
            return false;
          }
          l_ErrorMsg = Step5.GetForSave(ref l_UserSettingObj);
          if (l_ErrorMsg != "")
          {
            return false;
          }
          
          //Save to database...
          if (!l_UserSettingsManager.SaveUserSettings(l_UserSettingObj))
          {
            return false;
          }
          
          //Save to global variable...
          Root_Settings.o_currUserSetting = l_UserSettingsManager.GetUserSettings();
        }
        catch (Exception ex)
        {
          // An exception is logged and the method returns false, so the caller does not refresh.
          ErrorWriter.WriteError("SettingsView:GetAllSettingsForSaving()", ex.Message.ToString(), "");
          return false;
        }
        return true;
      }
      #endregion UI_Control_Methods

      #region UI_Menu_Events
      /// <summary>
      /// Releasing a menu button hides every pane, shows Step0, and regrows the button if it is
      /// still shrunk. If the pointer left and came back before release, the flag is already false
      /// and the size is left alone.
      /// </summary>
      private void Step0_img_btn_MouseUp(object sender, MouseButtonEventArgs e)
      {
        try
        {
          CURR_CONTROL = "HotKeys";
          TurnOffAllItems();
          Step0.Visibility = Visibility.Visible;

          // For example, a 600-high window and a 300-high pane give a top margin of 100.
          double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step0.Width) / 3;
          double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step0.Height) / 3;
          Step0.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);
          if (isStep0_ON)
          {
            Step0_img_btn.Width += 4;
            Step0_img_btn.Height += 4;
            Step0_img_btn.Margin = new Thickness(Step0_img_btn.Margin.Left - 2, Step0_img_btn.Margin.Top - 2, Step0_img_btn.Margin.Right, Step0_img_btn.Margin.Bottom);
            isStep0_ON = false;
          }
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SettingsView:Step0_img_btn_MouseUp()", ex.Message.ToString(), "");
        }
      }

      /// <summary>
      /// Shrinks the button by 4 in each direction and moves its left and top margins in by 2. With
      /// top-left layout it loses 2 on every side and looks pressed.
      /// </summary>
      private void Step0_img_btn_MouseDown(object sender, MouseButtonEventArgs e)
      {
        Step0_img_btn.Width -= 4;
        Step0_img_btn.Height -= 4;
        Step0_img_btn.Margin = new Thickness(Step0_img_btn.Margin.Left + 2, Step0_img_btn.Margin.Top + 2, Step0_img_btn.Margin.Right, Step0_img_btn.Margin.Bottom);
        isStep0_ON = true;
      }

      /// <summary>
      /// A button released outside never receives MouseUp, so leaving restores its size. The flag
      /// stops a later MouseUp or a second leave from growing it again.
      /// </summary>
      private void Step0_img_btn_MouseLeave(object sender, MouseEventArgs e)
      {
        if (isStep0_ON)
        {
          Step0_img_btn.Width += 4;
          Step0_img_btn.Height += 4;
          Step0_img_btn.Margin = new Thickness(Step0_img_btn.Margin.Left - 2, Step0_img_btn.Margin.Top - 2, Step0_img_btn.Margin.Right, Step0_img_btn.Margin.Bottom);
          isStep0_ON = false;
        }
      }

      /// <summary>
      /// Same switch as for Step0, but for Step1, the pane UserControl_Loaded already placed.
      /// </summary>
      private void Step1_img_btn_MouseUp(object sender, MouseButtonEventArgs e)
      {
        try
        {
          CURR_CONTROL = "HotKeys";
          TurnOffAllItems();
          Step1.Visibility = Visibility.Visible;

          double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step1.Width) / 3;
          double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step1.Height) / 3;
          Step1.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);
          if (isStep1_ON)
          {
            Step1_img_btn.Width += 4;
            Step1_img_btn.Height += 4;
            Step1_img_btn.Margin = new Thickness(Step1_img_btn.Margin.Left - 2, Step1_img_btn.Margin.Top - 2, Step1_img_btn.Margin.Right, Step1_img_btn.Margin.Bottom);
            isStep1_ON = false;
          }
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SettingsView:Step1_img_btn_MouseUp()", ex.Message.ToString(), "");
        }
      }

      private void Step1_img_btn_MouseDown(object sender, MouseButtonEventArgs e)
      {
        Step1_img_btn.Width -= 4;
        Step1_img_btn.Height -= 4;
        Step1_img_btn.Margin = new Thickness(Step1_img_btn.Margin.Left + 2, Step1_img_btn.Margin.Top + 2, Step1_img_btn.Margin.Right, Step1_img_btn.Margin.Bottom);
        isStep1_ON = true;
      }

      private void Step1_img_btn_MouseLeave(object sender, MouseEventArgs e)
      {
        if (isStep1_ON)
        {
          Step1_img_btn.Width += 4;
          Step1_img_btn.Height += 4;
          Step1_img_btn.Margin = new Thickness(Step1_img_btn.Margin.Left - 2, Step1_img_btn.Margin.Top - 2, Step1_img_btn.Margin.Right, Step1_img_btn.Margin.Bottom);
          isStep1_ON = false;
        }
      }

      /// <summary>
      /// Shows Step3 with the same placement and button restore as the other menu buttons.
      /// </summary>
      private void Step3_img_btn_MouseUp(object sender, MouseButtonEventArgs e)
      {
        try
        {
          CURR_CONTROL = "WindowPosition";
          TurnOffAllItems();
          Step3.Visibility = Visibility.Visible;

          double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step3.Width) / 3;
          double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step3.Height) / 3;
          Step3.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);
          if (isStep3_ON)
          {
            Step3_img_btn.Width += 4;
            Step3_img_btn.Height += 4;
            Step3_img_btn.Margin = new Thickness(Step3_img_btn.Margin.Left - 2, Step3_img_btn.Margin.Top - 2, Step3_img_btn.Margin.Right, Step3_img_btn.Margin.Bottom);
            isStep3_ON = false;
          }
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SettingsView:Step3_img_btn_MouseUp()", ex.Message.ToString(), "");
        }
      }

      private void Step3_img_btn_MouseDown(object sender, MouseButtonEventArgs e)
      {
        Step3_img_btn.Width -= 4;
        Step3_img_btn.Height -= 4;
        Step3_img_btn.Margin = new Thickness(Step3_img_btn.Margin.Left + 2, Step3_img_btn.Margin.Top + 2, Step3_img_btn.Margin.Right, Step3_img_btn.Margin.Bottom);
        isStep3_ON = true;
      }

      private void Step3_img_btn_MouseLeave(object sender, MouseEventArgs e)
      {
        if (isStep3_ON)
        {
          Step3_img_btn.Width += 4;
          Step3_img_btn.Height += 4;
          Step3_img_btn.Margin = new Thickness(Step3_img_btn.Margin.Left - 2, Step3_img_btn.Margin.Top - 2, Step3_img_btn.Margin.Right, Step3_img_btn.Margin.Bottom);
          isStep3_ON = false;
        }
      }

      /// <summary>
      /// Step4 can be shown and edited, but GetAllSettingsForSavingAndSave does not read it, so its
      /// values are not part of a save.
      /// </summary>
      private void Step4_img_btn_MouseUp(object sender, MouseButtonEventArgs e)
      {
        try
        {
          CURR_CONTROL = "FavLinks";
          TurnOffAllItems();
          Step4.Visibility = Visibility.Visible;

          double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step4.Width) / 3;
          double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step4.Height) / 3;
          Step4.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);
          if (isStep4_ON)
          {
            Step4_img_btn.Width += 4;
            Step4_img_btn.Height += 4;
            Step4_img_btn.Margin = new Thickness(Step4_img_btn.Margin.Left - 2, Step4_img_btn.Margin.Top - 2, Step4_img_btn.Margin.Right, Step4_img_btn.Margin.Bottom);
            isStep4_ON = false;
          }
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SettingsView:Step4_img_btn_MouseUp()", ex.Message.ToString(), "");
        }
      }

      private void Step4_img_btn_MouseDown(object sender, MouseButtonEventArgs e)
      {
        Step4_img_btn.Width -= 4;
        Step4_img_btn.Height -= 4;
        Step4_img_btn.Margin = new Thickness(Step4_img_btn.Margin.Left + 2, Step4_img_btn.Margin.Top + 2, Step4_img_btn.Margin.Right, Step4_img_btn.Margin.Bottom);
        isStep4_ON = true;
      }

      private void Step4_img_btn_MouseLeave(object sender, MouseEventArgs e)
      {
        if (isStep4_ON)
        {
          Step4_img_btn.Width += 4;
          Step4_img_btn.Height += 4;
          Step4_img_btn.Margin = new Thickness(Step4_img_btn.Margin.Left - 2, Step4_img_btn.Margin.Top - 2, Step4_img_btn.Margin.Right, Step4_img_btn.Margin.Bottom);
          isStep4_ON = false;
        }
      }

      /// <summary>
      /// Takes MouseEventArgs rather than MouseButtonEventArgs. ShowContent("LOGIN") calls it with
      /// null arguments, which works because neither is used.
      /// </summary>
      private void Step5_img_btn_MouseUp(object sender, MouseEventArgs e)
      {
        try
        {
          CURR_CONTROL = "Sync";
          TurnOffAllItems();
          Step5.Visibility = Visibility.Visible;

          double l_LeftMargin = (Root_Settings.GetSettingsWindowWidth() - Step5.Width) / 3;
          double l_TopMargin = (Root_Settings.GetSettingsWindowHeight() - Step5.Height) / 3;
          Step5.Margin = new Thickness(l_LeftMargin, l_TopMargin, 0, 0);
          if (isStep5_ON)
          {
            Step5_img_btn.Width += 4;
            Step5_img_btn.Height += 4;
            Step5_img_btn.Margin = new Thickness(Step5_img_btn.Margin.Left - 2, Step5_img_btn.Margin.Top - 2, Step5_img_btn.Margin.Right, Step5_img_btn.Margin.Bottom);
            isStep5_ON = false;
          }
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SettingsView:Step5_img_btn_MouseUp()", ex.Message.ToString(), "");
        }
      }

      private void Step5_img_btn_MouseDown(object sender, MouseButtonEventArgs e)
      {
        Step5_img_btn.Width -= 4;
        Step5_img_btn.Height -= 4;
        Step5_img_btn.Margin = new Thickness(Step5_img_btn.Margin.Left + 2, Step5_img_btn.Margin.Top + 2, Step5_img_btn.Margin.Right, Step5_img_btn.Margin.Bottom);
        isStep5_ON = true;
      }

      private void Step5_img_btn_MouseLeave(object sender, MouseEventArgs e)
      {
        if (isStep5_ON)
        {
          Step5_img_btn.Width += 4;
          Step5_img_btn.Height += 4;
          Step5_img_btn.Margin = new Thickness(Step5_img_btn.Margin.Left - 2, Step5_img_btn.Margin.Top - 2, Step5_img_btn.Margin.Right, Step5_img_btn.Margin.Bottom);
          isStep5_ON = false;
        }
      }

      /// <summary>
      /// Collapsing all five first leaves one pane visible once a menu handler shows its own.
      /// </summary>
      void TurnOffAllItems()
      {
        Step0.Visibility = Visibility.Collapsed;
        Step1.Visibility = Visibility.Collapsed;
        Step3.Visibility = Visibility.Collapsed;
        Step4.Visibility = Visibility.Collapsed;
        Step5.Visibility = Visibility.Collapsed;
      }

      /// <summary>
      /// The window is switched to its small size before the download page opens in the default
      /// browser. A failure in either step is logged.
      /// </summary>
      private void SystemUpdate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
      {
        try
        {
          window_size_management.OpenWindowSmallScreen();
          Process.Start("http://www.downloads.example/BookmarkManager/Download");
        }
        catch (Exception ex)
        {
          ErrorWriter.WriteError("SystemUpdate_NewVersionCheck", ex.Message.ToString(), "");
        }
      }
      #endregion UI_Menu_Events
    }
}
