/*
 * Supplies translated UI text in two ways. Instance members look up strings in a dictionary keyed
 * "{language}~{group}~{name}", which LoadStrings fills; here LoadStrings is empty and virtual, so
 * a derived class overrides it to supply strings. Static helpers re-apply a form's own resources
 * under the culture that GetStringLanguage maps a Languages value to, walking controls, menus or
 * context menus by Name. Setting SelectedLanguage raises SelectedLanguageChanged so listeners can
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SMSSenderApplication.Core
  {
  public class MultiLanguage
    {

    /// <summary>
    /// Filled by LoadStrings. GetString falls back to entries of
    /// ProjectClassParameters.DefaultLanguage, so those must exist for every key requested.
    /// </summary>
    protected Dictionary<string, string> _MultiLanguageStrings = new Dictionary<string, string>();
    protected Languages _SelectedLanguage;


    /// <summary>
    /// _SelectedLanguage keeps its default zero enum value here, so lookups use that language until
    /// the property is set.
    /// </summary>
    public MultiLanguage()
      {
      _MultiLanguageStrings.Clear();
      // LoadStrings is virtual and called from the base constructor, so an override runs before
      // the derived class's constructor body and cannot rely on fields that body sets.
      LoadStrings();

      }
    public MultiLanguage(Languages language)
      {
      _SelectedLanguage = language;
      _MultiLanguageStrings.Clear();
      LoadStrings();

      }


    public Languages SelectedLanguage
      {
      get { return _SelectedLanguage; }
      set
        {
        // The event fires on every assignment, even when the value does not change.
        _SelectedLanguage = value;
        OnSelectedLanguageChanged(_SelectedLanguage);
        }
      }

    /// <summary>
    /// The key must hold at least one "~", e.g. "frmOpenSaveFile~FormCaption", or k[1] throws. When
    /// the selected language has no string, or an empty one, for the key, the default language's
    /// string is used; a key missing in the default language too throws.
    /// </summary>
    public string GetString(string key)
      {
      string[] k = key.Split("~".ToCharArray());
      string s = null;

      // Only the first two "~" segments are used; e.g. with EN selected,
      // "frmOpenSaveFile~FormCaption" is looked up as "EN~frmOpenSaveFile~FormCaption".
      _MultiLanguageStrings.TryGetValue(string.Format("{0}~{1}~{2}", _SelectedLanguage, k[0], k[1]), out s);
      if (string.IsNullOrEmpty(s))
        {
        s = _MultiLanguageStrings[string.Format("{0}~{1}~{2}", ProjectClassParameters.DefaultLanguage.ToString(), k[0], k[1])];
        }

      return s;
      }


    public static Languages GetLanguageFromString(string stringLanguage)
      {
      Languages language = Languages.IT;

      // Matching ignores case; any unknown name, including an empty one, yields IT, the initial
      // value. A null argument throws on ToLower.
      switch (stringLanguage.ToLower())
        {
        case "italiano":
          language = Languages.IT;
          break;

        case "english":
          language = Languages.EN;
          break;

        case "español":
          language = Languages.ES;
          break;

        case "français":
          language = Languages.FR;
          break;

        default:
          break;
        }

      return language;

      }

    public static void ChangeLanguage(Form form, Languages language)
      {
      // Resources are looked up by each control's Name in the resource set of the form's concrete
      // type; controls with no entries under their name are left as they are.
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(form.GetType());
      // Only top-level controls, plus one level inside TabControl pages, SplitContainer panels and
      // Panels, are reached; controls nested deeper keep their current text.
      foreach (Control ctrl in form.Controls)
        {
        // RESOURCES OF COMBINED CONTROLS... 
        if (ctrl is TabControl)
          {
          foreach (Control tcItemCtrl in ctrl.Controls)
            {
            if (tcItemCtrl is TabPage)
              {
              foreach (Control c in tcItemCtrl.Controls)
                {
                resources.ApplyResources(c, c.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
                }

              resources.ApplyResources(tcItemCtrl, tcItemCtrl.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
              }
            }

          resources.ApplyResources(ctrl, ctrl.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
          }
        else if (ctrl is SplitContainer)
          {
          foreach (Control sc in ((SplitContainer)ctrl).Panel1.Controls)
            {
            resources.ApplyResources(sc, sc.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
            }

          foreach (Control sc in ((SplitContainer)ctrl).Panel2.Controls)
            {
            // ListView column headers are handled only in Panel2 of a SplitContainer.
            if (sc is ListView)
              {
              foreach (ColumnHeader column in ((ListView)sc).Columns)
                {
                resources.ApplyResources(column, column.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
                }
              }

            resources.ApplyResources(sc, sc.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
            }
          }
        else if (ctrl is Panel)
          {
          foreach (Control panelCtrl in ctrl.Controls)
            {
            resources.ApplyResources(panelCtrl, panelCtrl.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
            }
          }

        // ALL OTHER RESOURCES...
        resources.ApplyResources(ctrl, ctrl.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));
        }

      }

    public static void ChangeContextMenuLanguage(Form form, ContextMenuStrip contextMenu, Languages language)
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(form.GetType());

      // Only ToolStripMenuItem entries and their direct drop-down items are translated; other item
      // types at the top level and deeper submenus are not reached.
      for (int i = 0; i < contextMenu.Items.Count; i++)
        {
        object item = contextMenu.Items[i];
        if (item is ToolStripMenuItem)
          {
          ToolStripMenuItem menuItem = (ToolStripMenuItem)item;

          resources.ApplyResources(menuItem, menuItem.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));

          if (menuItem.DropDownItems.Count != 0)
            {
            for (int k = 0; k < menuItem.DropDownItems.Count; k++)
              {
              ToolStripItem toolStripItem = menuItem.DropDownItems[k];
              resources.ApplyResources(toolStripItem, toolStripItem.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));

              }
            }



          }
        }

      }

    public static void ChangeMenuLanguage(Form form, MenuStrip menu, Languages language)
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(form.GetType());

      // Same walk as ChangeContextMenuLanguage, over a MenuStrip's items.
      for (int i = 0; i < menu.Items.Count; i++)
        {
        object item = menu.Items[i];
        if (item is ToolStripMenuItem)
          {
          ToolStripMenuItem menuItem = (ToolStripMenuItem)item;

          resources.ApplyResources(menuItem, menuItem.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));

          if (menuItem.DropDownItems.Count != 0)
            {
            for (int k = 0; k < menuItem.DropDownItems.Count; k++)
              {
              ToolStripItem toolStripItem = menuItem.DropDownItems[k];
              resources.ApplyResources(toolStripItem, toolStripItem.Name, new System.Globalization.CultureInfo(GetStringLanguage(language)));

              }
            }



          }
        }

      }
    /// <summary>
    /// IT maps to the specific culture "it-IT" while the others map to neutral cultures ("EN",
    /// "ES", "FR"). Resource lookup then falls back from these to the form's default resources when
    /// no localized entry exists.
    /// </summary>
    public static string GetStringLanguage(Languages language)
      {

      String _language = "it-IT";
      switch (language.ToString())
        {
        case "IT":
          _language = "it-IT";
          break;

        case "EN":
          _language = "EN";
          break;

        case "ES":
          _language = "ES";
          break;

        case "FR":
          _language = "FR";
          break;

        default:
          break;
        }

      return _language;

      }

    // LOAD CUSTOMERS STRING
    public virtual void LoadStrings()
      {
      // load CUSTOMERS Strings

      }

    #region SelectedLanguageChanged Event
    public delegate void SelectedLanguageChangedEventHandler(Languages language);
    public event SelectedLanguageChangedEventHandler SelectedLanguageChanged;
    /// <summary>
    /// Handlers receive the new language; with no subscribers nothing happens.
    /// </summary>
    public void OnSelectedLanguageChanged(Languages language)
      {
      if (SelectedLanguageChanged != null)
        {
        SelectedLanguageChanged(language);
        }
      }

    #endregion

    }
  }
