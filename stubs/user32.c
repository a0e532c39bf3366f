/* Stand-in for Windows' user32.dll on Linux, where Mono loads it as libuser32.so from the
   program's folder: only the calls that Settings95 makes. Strings are UTF-8. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The installed layouts: hex handles in KEYBOARD_LAYOUTS, split by spaces or commas; en-US and
   Russian when it is unset. With nBuff 0 it returns how many there are. */
int GetKeyboardLayoutList(int nBuff, uintptr_t *list)
{
    const char *s = getenv("KEYBOARD_LAYOUTS");
    char *end;
    int n = 0;
    if (!s)
        s = "04090409 04190419";
    while (nBuff == 0 || n < nBuff) {
        s += strspn(s, " ,");
        uintptr_t kl = strtoul(s, &end, 16);
        if (end == s)
            break;
        if (nBuff)
            list[n] = kl;
        n++;
        s = end;
    }
    return n;
}

/* Bits 16 to 24 of lParam: the scan code with its extended bit. Unknown codes give "". */
int GetKeyNameText(unsigned lParam, char *buf, int cch)
{
    static const char chars[] = "  1234567890    QWERTYUIOP    ASDFGHJKL     ZXCVBNM";
    static const struct { unsigned code; const char *name; } keys[] = {
        {0x01, "Esc"}, {0x0F, "Tab"}, {0x1D, "Ctrl"}, {0x11D, "Right Ctrl"}, {0x2A, "Shift"},
        {0x36, "Right Shift"}, {0x38, "Alt"}, {0x138, "Right Alt"}, {0x39, "Space"},
        {0x3A, "Caps Lock"}, {0x15B, "Left Windows"}, {0x15C, "Right Windows"},
        {0x57, "F11"}, {0x58, "F12"},
    };
    unsigned code = (lParam >> 16) & 0x1ff;
    char name[16] = "";
    size_t i;
    if (code < sizeof chars - 1 && chars[code] != ' ')
        name[0] = chars[code];
    else if (code >= 0x3B && code <= 0x44)
        sprintf(name, "F%u", code - 0x3A);
    for (i = 0; i < sizeof keys / sizeof keys[0]; i++)
        if (keys[i].code == code)
            strcpy(name, keys[i].name);
    if (cch <= 0)
        return 0;
    snprintf(buf, cch, "%s", name);
    return strlen(buf);
}

/* There is no other instance of the program: no window is found, and nothing is sent. */
void *FindWindow(const char *cls, const char *name) { return NULL; }
int GetWindowThreadProcessId(void *hWnd, int *pid) { *pid = 0; return 0; }
int AllowSetForegroundWindow(int pid) { return 0; }
int SendMessage(void *hWnd, int msg, unsigned wParam, intptr_t lParam) { return 0; }
int PostMessage(void *hWnd, int msg, unsigned wParam, intptr_t lParam) { return 0; }
