/*
 * A stand-in for Windows' user32, built into libuser32.so where the OS is not Windows, so that
 * NativeMethods can be used under Mono. It holds each entry point NativeMethods declares:
 * RegisterWindowMessage gives each name its own number in 0xC000..0xFFFF, the same number each
 * time and in each process; the others do nothing and report success. No window is found,
 * moved or sent anything.
 */
#include <stdint.h>

int RegisterWindowMessage(const char *message)
{
    uint32_t hash = 2166136261u;
    while (*message)
        hash = (hash ^ (unsigned char)*message++) * 16777619u;
    return 0xC000 + (int)(hash % 0x4000);
}

int PostMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 1; }

intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }

int SendNotifyMessage(void *hwnd, unsigned msg, uintptr_t wparam, intptr_t lparam) { return 1; }

int ReleaseCapture(void) { return 1; }

int ChangeWindowMessageFilterEx(void *hwnd, unsigned msg, unsigned action, void *change_info) { return 1; }

/* The callback is never called: no thread owns a window here. */
int EnumThreadWindows(int thread_id, void *callback, intptr_t lparam) { return 1; }
