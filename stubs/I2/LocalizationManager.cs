// Stand-in for I2 Localization (the localization plug-in for Unity): the terms and languages come from the plain terms
// file Localization.tsv shipped in the Game assembly (a header "Key<TAB>English<TAB>Português", a "Code" line with the
// language codes, then one line per term). The language in use starts as the file's first language and lasts for the
// run; the game keeps the player's choice itself (PlayerInfo.Language) and sets it here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>The languages of the terms file and the one in use.</summary>
    public static class LocalizationManager
    {
        const string FileName = "Localization.tsv";

        static string[] s_languages, s_codes;
        static Dictionary<string, string[]> s_terms;
        static int s_current = -1;

        /// <summary>The name of the language in use ("English", "Português").</summary>
        public static string CurrentLanguage
        {
            get
            {
                int current = Current;
                return s_languages[current];
            }
            set
            {
                int index = IndexOf(value);
                if (index < 0)
                {
                    Debug.LogWarning("I2 Localization: no language '" + value + "'");
                    return;
                }
                s_current = index;
            }
        }

        /// <summary>The code of the language in use ("en", "pt").</summary>
        public static string CurrentLanguageCode
        {
            get
            {
                int current = Current;
                return s_codes[current];
            }
        }

        /// <summary>Whether the terms file has the language; with allowDiscardingRegion "English (Canada)" finds "English".</summary>
        public static bool HasLanguage(string language, bool allowDiscardingRegion = true)
        {
            Load();
            if (Array.IndexOf(s_languages, language) >= 0) return true;
            return allowDiscardingRegion && IndexOf(language) >= 0;
        }

        /// <summary>The term's text in the language in use; null for an unknown term.</summary>
        internal static string Translate(string term)
        {
            Load();
            string[] texts;
            if (term == null || !s_terms.TryGetValue(term, out texts)) return null;
            return texts[Current];
        }

        static int Current
        {
            get
            {
                Load();
                if (s_current < 0) s_current = 0;
                return s_current;
            }
        }

        /// <summary>The language by its name, regions ignored ("English(United States)" is "English"); -1 if none.</summary>
        static int IndexOf(string language)
        {
            Load();
            if (string.IsNullOrEmpty(language)) return -1;
            int exact = Array.IndexOf(s_languages, language);
            if (exact >= 0) return exact;
            string bare = WithoutRegion(language);
            return Array.FindIndex(s_languages, l => WithoutRegion(l) == bare);
        }

        static string WithoutRegion(string language)
        {
            int open = language.IndexOf('(');
            return (open < 0 ? language : language.Substring(0, open)).Trim();
        }

        static void Load()
        {
            if (s_terms != null) return;
            string text = EmbeddedText.Read(FileName);
            if (text == null) throw new InvalidOperationException("I2 Localization: the terms file " + FileName + " is not embedded in the Game assembly");
            string[] lines = text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split('\t');
            string[] codes = lines[1].Split('\t');
            s_languages = new string[header.Length - 1];
            s_codes = new string[header.Length - 1];
            Array.Copy(header, 1, s_languages, 0, s_languages.Length);
            Array.Copy(codes, 1, s_codes, 0, s_codes.Length);
            Dictionary<string, string[]> terms = new Dictionary<string, string[]>();
            for (int i = 2; i < lines.Length; i++)
            {
                if (lines[i].Length == 0) continue;
                string[] cells = lines[i].Split('\t');
                string[] texts = new string[s_languages.Length];
                for (int l = 0; l < texts.Length; l++) texts[l] = l + 1 < cells.Length ? cells[l + 1] : "";
                terms[cells[0]] = texts;
            }
            s_terms = terms;
        }

        /// <summary>Back to the file's first language, as a new run starts (the engine reset calls it).</summary>
        internal static void Reset()
        {
            s_current = -1;
        }
    }

    /// <summary>Term lookups from scripts.</summary>
    public static class ScriptLocalization
    {
        /// <summary>The term's text in the current language; null when the terms file lacks it.</summary>
        public static string Get(string term)
        {
            return LocalizationManager.Translate(term);
        }
    }
}
