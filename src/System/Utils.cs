/*
 * Static helpers for the settings program: P/Invoke wrappers for kernel32, user32, winmm and
 * kbHook.dll, plus INI access with quote escaping. They also decode packed hotkey values into key
 * names, name keyboard layouts from locale info and the registry, and convert between hex strings,
 * UIntPtr, uint and Color. The string-returning wrappers allocate a StringBuilder of
 * MaxIniKeyNameLen characters and pass that same size to the API.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;

namespace System
{
    //
    // Класс со сборным ассортиментом вспомогательных функций
    //
    static class Utils
    {
        /// <summary>
        /// This single capacity serves INI values, key names and locale strings, so longer results
        /// are cut.
        /// </summary>
        const int MaxIniKeyNameLen = 255;
        /// <summary>
        /// Low words of pseudo-locales that GetLocaleInf names itself instead of asking the OS.
        /// </summary>
        const int LocaleKoi8r = 0x8419;
        const int LocaleTranslit = 0x9419;
        const int LocaleDosCP866 = 0x7419;
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose subkeys hold the "layout id" and "layout
        /// text" values read by GetKL.
        /// </summary>
        const string RegKB = @"System\CurrentControlSet\control\keyboard layouts";

#region WINAPI

        [DllImport("kernel32.dll")]
        public static extern bool Beep(uint dwFreq, uint dwDuration);

        [DllImport("kernel32.dll")]
        public static extern bool AllocConsole();

        [DllImport("winmm.dll")]
        public static extern bool sndPlaySound (String sound, uint flags);

        //
        // HOOK
        //

        [DllImport("kbHook.dll")]
        public static extern void SetReceiver(IntPtr hWnd);
        [DllImport("kbHook.dll")]
        public static extern void Restart();

        //
        // Ini-files
        //
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern long _WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);
        /// <summary>
        /// Doubles every quote before writing; the reading wrapper turns pairs back, so a"b is
        /// stored as a""b.
        /// </summary>
        public static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            return _WritePrivateProfileString(section, key, val.Replace("\"", "\"\""), filePath);
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(
            string section,
            string key, string def,
            System.Text.StringBuilder retVal,
            int size, string filePath);
        /// <summary>
        /// The value is cut to 255 characters by the buffer size; quotes doubled by
        /// WritePrivateProfileString are undone.
        /// </summary>
        public static string GetPrivateProfileString(string section, string key, string def, string IniFile)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder(MaxIniKeyNameLen);
            GetPrivateProfileString(section, key, def, str, MaxIniKeyNameLen, IniFile);
            return str.ToString().Replace("\"\"", "\"");
        }

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(
            string section,
            string key,
            int def,
            string filePath);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(int uCode, int uMapType);

        [DllImport("user32.dll")]
        private static extern int GetKeyNameText(uint lParam, System.Text.StringBuilder lpString, int cchSize);
        /// <summary>
        /// The scan code and extended-key flag must sit from bit 16 up, as GetKeysNames places
        /// them.
        /// </summary>
        public static string GetKeyNameText(uint key)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder(MaxIniKeyNameLen);
            GetKeyNameText(key, str, MaxIniKeyNameLen);
            return str.ToString();
        }

        [DllImport("kernel32.dll")]
        private static extern int GetLocaleInfo(uint Locale, int LCType, System.Text.StringBuilder lpString, int cchSize);
        public static string GetLocaleInfo(uint Locale, bool bShort)
        {
            const int LOCALE_SABBREVLANGNAME = 0x003;
            const int LOCALE_SLANGUAGE = 0x002;
            StringBuilder str = new StringBuilder(MaxIniKeyNameLen);
            GetLocaleInfo(Locale, bShort ? LOCALE_SABBREVLANGNAME : LOCALE_SLANGUAGE, str, MaxIniKeyNameLen);
            return str.ToString();
        }

        [DllImport("user32.dll")]
        private static extern int GetKeyboardLayoutList(int nBuff, UIntPtr[] list);
        /// <summary>
        /// At most nBuff layouts come back. The array is shrunk to the count returned, and each
        /// handle is cut to its low 32 bits, the same width P2U uses.
        /// </summary>
        public static UIntPtr[] GetKeyboardLayoutList(int nBuff)
        {
            UIntPtr[] list = new UIntPtr[nBuff];
            int n = GetKeyboardLayoutList(nBuff, list);
            Array.Resize<UIntPtr>(ref list, n);
            for (int i = 0; i < n; i++)
            {
                list[i] = (UIntPtr)((ulong)list[i] & 0xFFFFFFFF);
            }
            return list;
        }

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        public static extern bool AllowSetForegroundWindow(int dwProcessId);
        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, ref int ProcessId);
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, uint wParam, int lp);
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, uint wParam, string lp);
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, uint wParam, int lp);
#endregion

        /// <summary>
        /// lp packs up to three keys in 10-bit fields from the low end. The low 9 bits of each
        /// field move to bit 16 for GetKeyNameText, and names are joined with the lowest field
        /// last. For example, fields k0 and k1 give "name(k1) + name(k0)" with nKeys 2. The loop
        /// stops when the remaining bits are zero, and lp 0 yields "None".
        /// </summary>
        public static string GetKeysNames(uint lp, out int nKeys)
        {
            nKeys = 0;
            string s = "";
            for (int i = 0 ; i < 3 ; i++)
            {
                if (0 == lp)
                    break;
                if (s.Length > 0)
                    s = " + " + s;
                s = Utils.GetKeyNameText((lp & 0x1ffU) << 16) + s;
                lp = lp >> 10;
                nKeys++;
            }
            return 0 == nKeys ? "None" : s;
        }
        public static string GetKeysNames(uint lp)
        {
            int n = 0;
            return GetKeysNames(lp, out n);
        }

        public static ushort LOWORD(uint a)
        {
            return (ushort)(a & 0xffff);
        }
        public static ushort HIWORD(uint a)
        {
            return (ushort)(a >> 16);
        }

        /// <summary>
        /// The three pseudo-locale codes are checked first; any other low word goes to
        /// GetLocaleInfo, so the high word never matters here.
        /// </summary>
        public static string GetLocaleInf(uint kl, bool bShort)
        {
            if (LOWORD(kl) == LocaleKoi8r)
                return "KOI-8";
            if (LOWORD(kl) == LocaleTranslit)
                return "Translit";
            if (LOWORD(kl) == LocaleDosCP866)
                return "DOS-CP866";
            return GetLocaleInfo(LOWORD(kl), bShort);
        }
        

        /// <summary>
        /// Names a layout from its low word (language) and high word (layout). For example,
        /// 0x04090419 gives the name for 0x0419 plus the "layout text" of subkey 00000409. With
        /// equal words, as in 0x04190419, only the language name is returned.
        /// </summary>
        public static String GetKL(UIntPtr _kl)
        {
            uint kl = Utils.P2U(_kl);
            string s;

            // For these high words and these two exact values, the low word is cleared and the
            // language part is left empty, so only layout text can follow.
            if (HIWORD(kl) == 0xF089 || kl == 0x30093009 || HIWORD(kl) == 0xF087 || kl == 0x34093409)
            {
                kl &= 0xFFFF0000;
                s = "";
            }
            else
            {
                s = GetLocaleInf(LOWORD(kl), false);
            }

            if (LOWORD(kl) == HIWORD(kl))
                return s;

            string layout, value;
            // When the high word's top hex digit is F, its low byte becomes a 4-digit id; 0xF002,
            // for example, gives "0002", which is compared with each subkey's "layout id".
            // Otherwise the high word in 8 hex digits names the subkey directly.
            if ((HIWORD(kl) & 0xF000) == 0xF000)
            {
                layout = (HIWORD(kl) & 0xFF).ToString("X4");
            }
            else
            {
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(RegKB + @"\" + HIWORD(kl).ToString("X8"), false))
                {
                    if (subKey != null)
                    {
                        value = subKey.GetValue("layout text", "") as String;
                        s += " - " + value;
                    }
                }
                return s;
            }

            // If the key cannot be opened or no subkey matches, the language part alone is
            // returned.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(RegKB, false);
            if (key == null)
                return s;

            String keybd;

            using (key)
            {
                foreach (string str in key.GetSubKeyNames())
                {
                    keybd = RegKB + @"\" + str;
                    using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(keybd, false))
                    {
                        if (subKey != null)
                        {
                            value = subKey.GetValue("layout id", null) as String;
                            if (value != null && layout == value)
                            {
                                value = subKey.GetValue("layout text", null) as String;
                                if (value != null)
                                    s += " - " + value;
                                return s;
                            }
                        }
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// A fixed en-US number format keeps hex parsing independent of the user's culture.
        /// </summary>
        static NumberFormatInfo NumberFormat = new CultureInfo("en-US").NumberFormat;
        public static int Str2Int(string s, int def)
        {
            int val;
            if (!int.TryParse(s, out val))
                val = def;
            return val;
        }
        /// <summary>
        /// Accepts bare hex digits such as "FF0000"; a "0x" prefix fails and yields def.
        /// </summary>
        public static uint Hex2Int(string s, uint def)
        {
            uint val;
            if (!uint.TryParse(s, System.Globalization.NumberStyles.HexNumber, NumberFormat, out val))
                val = def;
            return val;
        }
        public static string Int2Hex(uint val)
        {
            return val.ToString("X8");
        }
        /// <summary>
        /// Keeps only the low 32 bits of the pointer value.
        /// </summary>
        public static uint P2U(UIntPtr val)
        {
            return (uint)(ulong)val;
        }
        public static string Int2Hex(UIntPtr val)
        {
            return Utils.P2U(val).ToString("X8");
        }
        /// <summary>
        /// Reads 0x00BBGGRR, ignoring the top byte and forcing alpha opaque, so 0xff0000 becomes
        /// blue (R 0, G 0, B 255). Color2Uint packs the same order back and drops alpha.
        /// </summary>
        public static Color Uint2Color(uint _c)
        {
            int c = (int)_c & 0xffffff;
            return Color.FromArgb(0xff, c & 0xff, (c >> 8) & 0xff, (c >> 16) & 0xff);
        }
        public static uint Color2Uint(Color c)
        {
            return (uint)(c.B << 16) + (uint)(c.G << 8) + c.R;
        }
        /// <summary>
        /// Creates the folder under local application data on first use, so callers can write into
        /// the returned path directly.
        /// </summary>
        public static string GetSettingsFolder() 
        {
            string folderName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            folderName = Path.Combine(folderName, "Ruslat95");
            if (!Directory.Exists(folderName))
                Directory.CreateDirectory(folderName);
            return folderName;
        }
    }
}
