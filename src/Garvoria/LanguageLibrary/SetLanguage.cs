/*
 * Switches the current thread's UI culture and reapplies a form's localized designer resources to
 * the form, its controls and their menu items, so an open form changes language in place. SetLang
 * applies the form-level resources, then hands the control tree to the recursive AppLang. The two
 * context menus on MainForm are not in that tree, so they are walked separately through
 * AppCmsLang. Every lookup uses the one ComponentResourceManager built from frmtype, keyed by each
 * component's Name.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using _1W340;
using System.ComponentModel;
namespace Garvoria.LanguageLibrary
{
    public class SetLanguage
    {
        public static void SetLang(string lang, Form form, Type frmtype)
        {
            // Set first, so the resource manager below resolves strings for lang. An unknown
            // culture name makes the CultureInfo constructor throw before anything on the form
            // changes.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
            if (form != null)
            {
                System.ComponentModel.ComponentResourceManager resource = new System.ComponentModel.ComponentResourceManager(frmtype);
                // "$this" is the key the designer uses for the form's own properties, such as its
                // title.
                resource.ApplyResources(form, "$this");
                AppLang(form,resource);
                if (form is MainForm)
                {
                    MainForm mainform=(MainForm)form;
                    // These menus are components, not controls, so AppLang never reaches them.
                    resource.ApplyResources(mainform.cmsProbeedit, mainform.cmsProbeedit.Name);
                    resource.ApplyResources(mainform.cmsTreeView, mainform.cmsTreeView.Name);
                    if (mainform.cmsProbeedit.Items.Count > 0)
                    {
                        // The foreach cast requires every item to be a ToolStripMenuItem; a
                        // separator here throws InvalidCastException.
                        foreach (ToolStripMenuItem ctm in mainform.cmsProbeedit.Items)
                        {
                            AppCmsLang(ctm, resource);
                        }
                    }
                    if (mainform.cmsTreeView.Items.Count > 0)
                    {
                        foreach (ToolStripMenuItem ctm in mainform.cmsTreeView.Items)
                        {
                            AppCmsLang(ctm, resource);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies resources to each child before recursing into it, so nested containers are
        /// covered at any depth. The control passed in is not itself applied here.
        /// </summary>
        private static void AppLang(Control control, ComponentResourceManager resources)
        {
            // Menu items are not child controls, so a MenuStrip's items are walked through the
            // ToolStripMenuItem overload.
            if (control is System.Windows.Forms.MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                System.Windows.Forms.MenuStrip menustrip1 = (System.Windows.Forms.MenuStrip)control;
                if (menustrip1.Items.Count > 0)
                {
                    // A separator, combo box or text box item is passed as null, which the
                    // ToolStripMenuItem overload of AppLang skips.
                    foreach (ToolStripItem item in menustrip1.Items)
                    {
                        AppLang(item as ToolStripMenuItem, resources);
                    }
                }
            }
            foreach (Control subctl in control.Controls)
            {
                resources.ApplyResources(subctl, subctl.Name);
                AppLang(subctl, resources);                
            }
        }
        private static void AppCmsLang(ToolStripMenuItem ctm, ComponentResourceManager resources)
        {
            resources.ApplyResources(ctm, ctm.Name);
            if (ctm.DropDownItems.Count > 0)
            {
                // Same cast rule as in SetLang: every drop-down entry must be a ToolStripMenuItem.
                foreach (ToolStripMenuItem item1 in ctm.DropDownItems)
                {
                    AppCmsLang(item1, resources);
                }
            }
        }
        /// <summary>
        /// Recurses through drop-down levels. A null item, from a non-menu entry, is skipped
        /// together with its whole branch.
        /// </summary>
        private static void AppLang(ToolStripMenuItem item, ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                if (item.DropDownItems.Count > 0)
                {
                    foreach (ToolStripItem item1 in item.DropDownItems)
                    {
                        AppLang(item1 as ToolStripMenuItem, resources);
                    }
                }
            }
        }
    }
}
