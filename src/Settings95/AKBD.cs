/*
 * Collects hotkey bindings: each uint key maps to a list of UIntPtr lang values, built by Add,
 * which creates the list on first use and skips values already present.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;

namespace Settings95
{
    //
    // Класс, описывающий виртуальную раскладку
    //
    class AKBD
    {
        public AKBD()
        {
        }
        public void Add(uint key, UIntPtr lang)
        {
            List<UIntPtr> l;
            if (hotkeys.ContainsKey(key))
                l = hotkeys[key];
            else
            {
                l = new List<UIntPtr>();
                hotkeys.Add(key, l);
            }
            if (!l.Contains(lang))
                l.Add(lang);
        }


        public Dictionary<uint, List<UIntPtr>> hotkeys = new Dictionary<uint, List<UIntPtr>>();
    }
}
