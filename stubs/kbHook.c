/* Stand-in for kbHook.dll, the switcher's keyboard hook, which Mono loads as libkbHook.so from the
   program's folder: each call writes one line to stderr saying what was called. */
#include <stdint.h>
#include <stdio.h>

void SetReceiver(void *hWnd) { fprintf(stderr, "kbHook: SetReceiver(0x%lx)\n", (unsigned long)(uintptr_t)hWnd); }
void Restart(void) { fprintf(stderr, "kbHook: Restart()\n"); }
