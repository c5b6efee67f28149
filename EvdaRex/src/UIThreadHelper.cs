/*
 * Runs delegates on a control's UI thread and rebuilds combo boxes while keeping the current
 * selection. SafeInvoke skips the call entirely when the control is null, disposed or has no
 * window handle yet. From other threads it uses Control.Invoke, which blocks until the UI thread
 * has run the delegate; on the UI thread it runs the delegate directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvdaRex.Bean;

/// <summary>
/// 通用 UI 线程安全辅助类
/// </summary>
public static class UIThreadHelper
{
    /// <summary>
    /// 安全执行 UI 线程上的方法（无返回值）
    /// </summary>
    public static void SafeInvoke(Control control, Action action)
    {
        if (control == null || control.IsDisposed || !control.IsHandleCreated)
            return;

        if (control.InvokeRequired)
        {
            control.Invoke(action);
        }
        else
        {
            action();
        }
    }

    /// <summary>
    /// 安全执行 UI 线程上的方法（有返回值的泛型方法）
    /// </summary>
    public static T SafeInvoke<T>(Control control, Func<T> func)
    {
        // A skipped call returns default(T), which callers cannot tell apart from a real default
        // result.
        if (control == null || control.IsDisposed || !control.IsHandleCreated)
            return default(T);

        if (control.InvokeRequired)
        {
            return (T)control.Invoke(func);
        }
        else
        {
            return func();
        }
    }

    /// <summary>
    /// 刷新ComboBox项（InverterItem类型）
    /// </summary>
    public static void RefreshComboBox(ComboBox comboBox, Dictionary<string, string> itemsDict, Dictionary<string, string> translator)
    {
        if (comboBox == null || itemsDict == null || translator == null) return;

        // Remembered by ID because the item objects are replaced below.
        string oldSelectedId = (comboBox.SelectedItem as InverterItem)?.ID;

        comboBox.Items.Clear();
        foreach (var kvp in itemsDict)
        {
            // Values missing from translator are shown untranslated.
            string translatedName = translator.ContainsKey(kvp.Value) ? translator[kvp.Value] : kvp.Value;
            comboBox.Items.Add(new InverterItem(kvp.Key, translatedName));
        }

        // 恢复选中项
        var item = comboBox.Items.Cast<InverterItem>().FirstOrDefault(x => x.ID == oldSelectedId);
        // Example: if ID "2" was selected and is still in itemsDict, it is selected again;
        // otherwise the first item is selected, or null when the list is empty.
        comboBox.SelectedItem = item ?? (comboBox.Items.Count > 0 ? comboBox.Items[0] : null);
    }

    /// <summary>
    /// 刷新储能能量限制ComboBox
    /// </summary>
    public static void RefreshStorageEnergyLimit(ComboBox comboBox, Dictionary<string, string> translation)
    {
        if (comboBox == null || translation == null) return;

        int? oldSelectedId = (comboBox.SelectedItem as   LimitItem)?.ID;

        comboBox.Items.Clear();
        // Each lookup uses the indexer, so a table missing any of the three keys throws
        // KeyNotFoundException after the list has already been cleared.
        comboBox.Items.Add(new   LimitItem(0, translation["limit_none"]));
        comboBox.Items.Add(new   LimitItem(1, translation["limit_positive"]));
        comboBox.Items.Add(new   LimitItem(2, translation["limit_passive"]));

        // When nothing was selected, the old ID is null, no item matches, and the first item (ID
        // 0) is selected.
        var item = comboBox.Items.Cast<  LimitItem>().FirstOrDefault(x => x.ID == oldSelectedId);
        comboBox.SelectedItem = item ?? (comboBox.Items.Count > 0 ? comboBox.Items[0] : null);
    }
} 
