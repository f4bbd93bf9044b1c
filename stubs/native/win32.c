/*
 * Stand-in for the Windows DLL entry points the suite calls and Mono lacks: user32.dll
 * ReleaseCapture, SendMessage, RegisterHotKey, UnregisterHotKey; uxtheme.dll SetWindowTheme;
 * kernel32.dll SetDllDirectory. Mono reaches them through dllmaps (README, "Stand-ins"); kernel32
 * CopyMemory and RtlMoveMemory need no code here, their dllmap sends them to libc's memmove.
 * Each does nothing and returns what its callers read as "nothing happened".
 */
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

/* No window holds the mouse capture here, so there is none to release: success (nonzero). */
EXPORT int32_t ReleaseCapture(void)
{
    return 1;
}

/* The only message sent is WM_NCLBUTTONDOWN to start a window drag; not handled, result 0. */
EXPORT intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* No system-wide hotkey is registered: FALSE. */
EXPORT int32_t RegisterHotKey(void *hwnd, int32_t id, uint32_t modifiers, uint32_t vk)
{
    (void)hwnd; (void)id; (void)modifiers; (void)vk;
    return 0;
}

/* No hotkey was registered, so none is unregistered: FALSE. */
EXPORT int32_t UnregisterHotKey(void *hwnd, int32_t id)
{
    (void)hwnd; (void)id;
    return 0;
}

/* Windows under Mono have no visual-style theme to change: S_OK. */
EXPORT int32_t SetWindowTheme(void *hwnd, const void *sub_app_name, const void *sub_id_list)
{
    (void)hwnd; (void)sub_app_name; (void)sub_id_list;
    return 0;
}

/* No DLL search folder is added: FALSE. */
EXPORT int32_t SetDllDirectory(const char *path)
{
    (void)path;
    return 0;
}
