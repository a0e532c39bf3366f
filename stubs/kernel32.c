/* Stand-in for Windows' kernel32.dll on Linux, where Mono loads it as libkernel32.so from the
   program's folder: only the call that Settings95 makes. Strings are UTF-8. */
#include <stdio.h>
#include <string.h>

/* The short (LOCALE_SABBREVLANGNAME, 3) or long (LOCALE_SLANGUAGE, 2) name of a language id
   from a small table; 0 for any other. */
int GetLocaleInfo(unsigned locale, int type, char *buf, int cch)
{
    static const struct { unsigned id; const char *abbrev, *name; } langs[] = {
        {0x0409, "ENU", "English (United States)"}, {0x0419, "RUS", "Russian"},
        {0x0422, "UKR", "Ukrainian"}, {0x0407, "DEU", "German (Germany)"},
    };
    size_t i;
    for (i = 0; i < sizeof langs / sizeof langs[0]; i++)
        if (langs[i].id == locale && (type == 2 || type == 3) && cch > 0) {
            snprintf(buf, cch, "%s", type == 3 ? langs[i].abbrev : langs[i].name);
            return strlen(buf) + 1;
        }
    return 0;
}
