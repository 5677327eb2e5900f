/*
 * Stand-in for the Windows host beneath AvertSleep under Mono: the functions of kernel32, user32,
 * shcore, dwmapi, powrprof and shell32 that the program's jobs reach, each doing plainly what the
 * host does. AvertSleep.exe.config maps those DLLs here; on Windows nothing of this is used.
 * Mono reads errno as the last Win32 error, so each function sets it (0 on success).
 * There is no window system here: no window is known above another, and no DWM.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ES_SYSTEM_REQUIRED 0x00000001u
#define ES_DISPLAY_REQUIRED 0x00000002u
#define ES_AWAYMODE_REQUIRED 0x00000040u
#define ES_CONTINUOUS 0x80000000u
#define FO_DELETE 3u
#define DWM_E_COMPOSITIONDISABLED 0x80263001u

/* kernel32 */

uint32_t GetCurrentProcessId(void)
{
    return (uint32_t)getpid();
}

void SetLastError(uint32_t code)
{
    errno = (int)code;
}

/* The thread's state starts continuous with nothing required, as on Windows. */
static uint32_t execution_state = ES_CONTINUOUS;

uint32_t SetThreadExecutionState(uint32_t flags)
{
    fprintf(stderr, "SetThreadExecutionState 0x%08X\n", flags);
    if ((flags & ~(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED | ES_AWAYMODE_REQUIRED)) != 0 ||
        ((flags & ES_AWAYMODE_REQUIRED) != 0 && (flags & ES_CONTINUOUS) == 0)) {
        errno = EINVAL;
        return 0;
    }
    uint32_t prev = execution_state;
    if (flags & ES_CONTINUOUS)
        execution_state = flags;
    errno = 0;
    return prev;
}

/* The text of an error number, which here is an errno value. */
int FormatMessageW(uint32_t flags, void *source, uint32_t id, uint32_t lang, uint16_t *buf, int size, void *args)
{
    const char *text = strerror((int)id);
    int n = 0;
    (void)flags, (void)source, (void)lang, (void)args;
    if (buf == NULL || size <= 0) {
        errno = EINVAL;
        return 0;
    }
    for (; text[n] != '\0' && n < size - 1; n++)
        buf[n] = (uint8_t)text[n];
    buf[n] = 0;
    errno = 0;
    return n;
}

/* user32 */

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

/* The one monitor there is. */
void *MonitorFromPoint(POINT pt, uint32_t flags)
{
    (void)pt, (void)flags;
    return (void *)1;
}

/* The window longs that were set, per window and index. */
static struct { void *hwnd; int index; intptr_t value; } longs[64];
static int longs_count;

intptr_t GetWindowLongPtrW(void *hwnd, int index)
{
    errno = 0;
    for (int i = 0; i < longs_count; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return longs[i].value;
    return 0;
}

intptr_t SetWindowLongPtrW(void *hwnd, int index, intptr_t value)
{
    intptr_t prev = GetWindowLongPtrW(hwnd, index);
    int i = 0;
    while (i < longs_count && !(longs[i].hwnd == hwnd && longs[i].index == index))
        i++;
    if (i == 64) {
        errno = ENOMEM;
        return 0;
    }
    if (i == longs_count)
        longs_count++;
    longs[i].hwnd = hwnd;
    longs[i].index = index;
    longs[i].value = value;
    errno = 0;
    return prev;
}

/* Mono's Windows Forms keeps its windows to itself: a message sent here reaches none of them. */
intptr_t SendMessageW(void *hwnd, uint32_t msg, uintptr_t wparam, intptr_t lparam)
{
    (void)hwnd, (void)msg, (void)wparam, (void)lparam;
    errno = 0;
    return 0;
}

uint32_t SendInput(uint32_t count, void *inputs, int size)
{
    (void)inputs, (void)size;
    errno = 0;
    return count;
}

/* No window is known above another. */
void *GetWindow(void *hwnd, uint32_t cmd)
{
    (void)hwnd, (void)cmd;
    errno = 0;
    return NULL;
}

int IsWindowVisible(void *hwnd)
{
    (void)hwnd;
    return 0;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    (void)hwnd;
    memset(rect, 0, sizeof *rect);
    errno = EINVAL;
    return 0;
}

/* shcore */

int32_t GetDpiForMonitor(void *monitor, int type, uint32_t *dpi_x, uint32_t *dpi_y)
{
    (void)monitor, (void)type;
    *dpi_x = *dpi_y = 96;
    return 0;
}

/* dwmapi: no desktop window manager here. */

int32_t DwmGetWindowAttribute(void *hwnd, uint32_t attribute, void *value, uint32_t size)
{
    (void)hwnd, (void)attribute, (void)value, (void)size;
    return (int32_t)DWM_E_COMPOSITIONDISABLED;
}

int32_t DwmSetWindowAttribute(void *hwnd, uint32_t attribute, const void *value, uint32_t size)
{
    (void)hwnd, (void)attribute, (void)value, (void)size;
    return (int32_t)DWM_E_COMPOSITIONDISABLED;
}

/* powrprof: the registration is kept; no suspend happens here. */

uint32_t PowerRegisterSuspendResumeNotification(uint32_t flags, void *recipient, void **handle)
{
    (void)flags;
    *handle = recipient;
    return 0;
}

uint32_t PowerUnregisterSuspendResumeNotification(void *handle)
{
    (void)handle;
    return 0;
}

/* shell32 */

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* UTF-16 to UTF-8; returns the length of the UTF-16 string read. */
static size_t utf8_of(const uint16_t *s, char *out, size_t room)
{
    size_t i = 0, o = 0;
    for (; s[i] != 0; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (o + 4 >= room)
            continue;
        if (c < 0x80)
            out[o++] = (char)c;
        else if (c < 0x800)
            out[o++] = (char)(0xC0 | c >> 6), out[o++] = (char)(0x80 | (c & 0x3F));
        else if (c < 0x10000)
            out[o++] = (char)(0xE0 | c >> 12), out[o++] = (char)(0x80 | (c >> 6 & 0x3F)), out[o++] = (char)(0x80 | (c & 0x3F));
        else
            out[o++] = (char)(0xF0 | c >> 18), out[o++] = (char)(0x80 | (c >> 12 & 0x3F)),
            out[o++] = (char)(0x80 | (c >> 6 & 0x3F)), out[o++] = (char)(0x80 | (c & 0x3F));
    }
    out[o] = '\0';
    return i;
}

/* FO_DELETE deletes each file of the double-null-terminated pFrom; 0 on success. */
int SHFileOperationW(SHFILEOPSTRUCTW *op)
{
    char path[4096];
    int ret = 0;
    if (op->wFunc != FO_DELETE)
        return EINVAL;
    for (const uint16_t *p = op->pFrom; *p != 0; p++) {
        p += utf8_of(p, path, sizeof path);
        if (unlink(path) != 0)
            ret = errno;
    }
    op->fAnyOperationsAborted = 0;
    return ret;
}
