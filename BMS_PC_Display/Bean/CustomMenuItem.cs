/*
 * Holds the settings for one menu entry: name, icon, form, click handler and display type are
 * fixed by the constructor and read back through the get methods. The ToolStripItem is attached
 * afterwards with setToolStripItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BMS_PC_Display.Bean
{
    public class CustomMenuItem
    {
        private string mMenuName;
        private Image mIconImage;
        private Form mMenuForm;
        private EventHandler mMenuClickEventHandler;
        private int mDisplayType;
        /// <summary>
        /// Stays null until setToolStripItem is called.
        /// </summary>
        private ToolStripItem mToolStripItem;

        /// <summary>
        /// Stores each argument as given, with no null checks, so null values reach the getters
        /// unchanged.
        /// </summary>
        public CustomMenuItem(string menuName, Image iconImage, Form menuForm, EventHandler menuClickEventHandler, int displayType)
        {
            mMenuName = menuName;
            mIconImage = iconImage;
            mMenuForm = menuForm;
            mMenuClickEventHandler = menuClickEventHandler;
            mDisplayType = displayType;
        }

        public string getMenuName() { return mMenuName; }
        public Image getIconImage() { return mIconImage; }
        public Form getMenuForm() { return mMenuForm; }
        public EventHandler getMenuClickEventHandler() { return mMenuClickEventHandler; }
        public int getDisplayType() { return mDisplayType; }
        public void setToolStripItem(ToolStripItem toolStripItem) { mToolStripItem = toolStripItem; }
    }
}
