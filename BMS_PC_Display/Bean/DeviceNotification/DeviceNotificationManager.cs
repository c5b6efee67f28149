/*
 * Registers a window for device-change notifications covering every device interface class, and
 * releases the registration later. The constructor builds a DEV_BROADCAST_DEVICEINTERFACE filter
 * in unmanaged memory and passes it with the form's window handle to RegisterDeviceNotification.
 * It frees the buffer straight away and keeps only the returned handle until
 * UnregisterDeviceNotification releases it. The two structs lay out the Win32 broadcast header and
 * port record sequentially so they can be marshalled.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BMS_PC_Display.Bean.DeviceNotification
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DEV_BROADCAST_HDR
    {
        public int dbch_size;
        public int dbch_devicetype;
        public int dbch_reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DEV_BROADCAST_PORT
    {
        public int dbcp_size;
        public int dbcp_devicetype;
        public int dbcp_reserved;
        /// <summary>
        /// With CharSet.Unicode this is an inline buffer of 255 UTF-16 characters, not a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string dbcp_name;
    }

    /// <summary>
    /// 为主窗口注册设备通知, 串口插拔时窗口收到 WM_DEVICECHANGE。
    /// </summary>
    public class DeviceNotificationManager
    {
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        /// <summary>
        /// With this flag the class GUID in the filter is ignored, so interfaces of every class are
        /// reported.
        /// </summary>
        private const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;
        // DEV_BROADCAST_DEVICEINTERFACE: 头 + GUID + 名称的第一个字符
        private const int DEVICE_INTERFACE_FILTER_SIZE = 32;

        private IntPtr mNotificationHandle = IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        public DeviceNotificationManager(Form form)
        {
            IntPtr filter = Marshal.AllocHGlobal(DEVICE_INTERFACE_FILTER_SIZE);
            try
            {
                // AllocHGlobal does not clear memory, and the GUID, reserved and name fields must
                // be zero, so every byte is cleared first.
                for (int i = 0; i < DEVICE_INTERFACE_FILTER_SIZE; i++) Marshal.WriteByte(filter, i, 0);
                // The size goes at offset 0 and the device type at offset 4; the reserved field at
                // offset 8 stays zero.
                Marshal.WriteInt32(filter, 0, DEVICE_INTERFACE_FILTER_SIZE);
                Marshal.WriteInt32(filter, 4, DBT_DEVTYP_DEVICEINTERFACE);
                // Reading form.Handle creates the window handle if it does not exist yet. A failed
                // registration returns IntPtr.Zero, and the later unregister call then does
                // nothing.
                mNotificationHandle = RegisterDeviceNotification(form.Handle, filter, DEVICE_NOTIFY_WINDOW_HANDLE | DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
            }
            finally
            {
                // The buffer is freed whether or not registration succeeded or threw.
                Marshal.FreeHGlobal(filter);
            }
        }

        public void UnregisterDeviceNotification()
        {
            // The handle is reset after release, so repeated calls are harmless.
            if (mNotificationHandle != IntPtr.Zero)
            {
                UnregisterDeviceNotification(mNotificationHandle);
                mNotificationHandle = IntPtr.Zero;
            }
        }
    }
}
