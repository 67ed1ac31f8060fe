/*
 * Edits a two-key hot-key combination held as text such as "Q+W". SetupControl splits the
 * combination stored in the global settings into the two boxes. The text-changed handlers
 * upper-case each key and bounce focus between the boxes, so one key is typed after the other.
 * GetForSave validates through CheckUserRequest and, on success, joins the boxes with '+' into the
 * settings object the caller passes. Problems are reported in the message label.
 */
using NS_FavLinks.application_run_sequence;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendaNia;

namespace NS_FavLinks.Controls.SettingsWizard
{
  /// <summary>
  /// Interaction logic for HotKeys_Control.xaml
  /// </summary>
  public partial class HotKeys_Control : UserControl
  {
    #region Variables
    public c_UserSettings _currUserSetting = new c_UserSettings();
    #endregion Variables

    #region Constructor
    public HotKeys_Control()
    {
      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      SetupControl();
    }

    public void SetupControl()
    {
      //Setup control
      _currUserSetting = Root_Settings.o_currUserSetting;
      // Splitting on '+' turns "Q+W" into ["Q","W"]. A combination with no '+' fills only key1,
      // and an empty string empties key1 and leaves key2 unchanged.
      String[] _keys = _currUserSetting.o_KeysCombination.Split(new Char[] { '+' });

      if (_keys.Length > 0)
      {
        key1.Text = _keys[0].ToString();
      }
      if (_keys.Length > 1)
      {
        key2.Text = _keys[1].ToString();
      }

      // Selecting key1's text lets the next keystroke replace the old key instead of adding a
      // second character.
      key1.SelectAll();
      key1.Focus();
      Keys_MsgBox.Content = "Please enter new key combination....";
    }
    #endregion Constructor

    #region UI_Utilities
    public void ShowContent()
    {
      key1.SelectAll();
      key1.Focus();
    }

    public void HideContent()
    {
    }
    #endregion UI_Utilities

    #region UI_Control_Methods
    private void key1_TextChanged(object sender, TextChangedEventArgs e)
    {
      // Keys are kept upper case so the A–Z check and the equality test treat 'q' and 'Q' alike.
      // A key equal to the other box is reported. Focus then moves on to the other box.
      key1.Text = key1.Text.ToUpper();
      if (key1.Text == key2.Text)
      {
        Keys_MsgBox.Content = "Key " + key1.Text + " already exist in this set. Please choose another key.";
      }
      key2.SelectAll();
      key2.Focus();
    }

    /// <summary>
    /// After key2 changes, focus returns to key1, so typing alternates between the two boxes.
    /// </summary>
    private void key2_TextChanged(object sender, TextChangedEventArgs e)
    {
      key2.Text = key2.Text.ToUpper();
      key1.SelectAll();
      key1.Focus();
    }

    /// <summary>
    /// Returns an empty string on success and "Error" otherwise, and changes p_settingsForSave only
    /// on success. CheckUserRequest rejects an empty box, so the result is always key1 + "+" +
    /// key2; for example, "Q" and "W" give "Q+W".
    /// </summary>
    public String GetForSave(ref c_UserSettings p_settingsForSave)
    {
      String _errorMessage = "";
      bool _result = true;
      _result = CheckUserRequest();
      if (_result)
      {
        String _keyCombination = "";
        if (key1.Text != "")
        {
          if (_keyCombination.Length == 0)
          {
            _keyCombination = key1.Text;
          }
          else
          {
            _keyCombination = _keyCombination + "+" + key1.Text;
          }
        }
        if (key2.Text != "")
        {
          if (_keyCombination.Length == 0)
          {
            _keyCombination = key2.Text;
          }
          else
          {
            _keyCombination = _keyCombination + "+" + key2.Text;
          }
        }
        p_settingsForSave.o_KeysCombination = _keyCombination;
      }
      else
      {
        _errorMessage = "Error";
      }
      return _errorMessage;
    }

    /// <summary>
    /// Checks run in order: both boxes filled, each a single letter A–Z, then the two keys
    /// different. The first failure writes its message, selects key1 and returns false. Typed 'q'
    /// has already been upper-cased by the text-changed handlers, so it arrives as 'Q'.
    /// </summary>
    private bool CheckUserRequest()
    {
      bool _result = true;
      if (key1.Text == "" || key2.Text == "")
      {
        Keys_MsgBox.Content = "Key fields have to be filled out.";
        key1.SelectAll();
        key1.Focus();
        _result = false;
        return _result;
      }

      // Each key must be one character in the codes 65–90 ('A'–'Z'). For example, 'Q' is 81 and
      // passes.
      int key1Code = 0;
      if (key1.Text.Length > 0)
        key1Code =  key1.Text[0];
      int key2Code = key2.Text[0];
      if (key1Code < 65 || key1Code > 90 || key1Code == 32 || key2Code < 65 || key2Code > 90 || key1.Text.Length > 1 || key2.Text.Length > 1)
      {
        Keys_MsgBox.Content = "Both keys have to be letter from A to Z";
        key1.SelectAll();
        key1.Focus();
        _result = false;
        return _result;
      }
      if (key1.Text == key2.Text)
      {
        Keys_MsgBox.Content = "Key " + key1.Text + " already exist in this set. Please choose another key.";
        key1.SelectAll();
        key1.Focus();
        _result = false;
      }
      return _result;
    }

    /// <summary>
    /// Selecting on focus lets a click or tab into a box overwrite its single key directly.
    /// </summary>
    private void key1_GotFocus(object sender, RoutedEventArgs e)
    {
      key1.SelectAll();
      key1.Focus();
    }
    
    private void key2_GotFocus(object sender, RoutedEventArgs e)
    {
      key2.SelectAll();
      key2.Focus();
    }
    #endregion UI_Control_Methods
  }
}
