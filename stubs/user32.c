/*
 * Stand-in for the Windows API on Linux -- not project code.
 *
 * libuser32.so: window-message functions that the project P/Invokes from "user32.dll" (Mono
 * looks for libuser32.so beside the exe). There are no Win32 windows here, so they do nothing.
 *   - SendMessage, as declared in FenvoNo/src/FenvoNo/FenvoNoForm.cs:51
 *     (uint SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam)): returns 0.
 *   - RegisterDeviceNotification(W) / UnregisterDeviceNotification, in case the host's
 *     DeviceNotificationManager calls them: a dummy non-null handle / success (1).
 */
#include <stdint.h>

static int dummy;

uint32_t SendMessage(void *hWnd, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

void *RegisterDeviceNotificationW(void *recipient, void *filter, uint32_t flags)
{
    (void)recipient; (void)filter; (void)flags;
    return &dummy;
}

void *RegisterDeviceNotification(void *recipient, void *filter, uint32_t flags)
{
    return RegisterDeviceNotificationW(recipient, filter, flags);
}

int32_t UnregisterDeviceNotification(void *handle)
{
    (void)handle;
    return 1;
}
