using System;
using System.Collections.Generic;
using UnityEngine;

namespace Allanex.Service
{
    /// <summary>
    /// Words per language from the Words text asset: one word a line as id, language name and
    /// word separated by tabs; lines starting with # are comments.
    /// </summary>
    public class LanguageService
    {
        #region Member

        public Dictionary<eLang, Dictionary<int, string>> LanguageWord { get; private set; }

        #endregion

        public LanguageService()
        {
            LanguageWord = new Dictionary<eLang, Dictionary<int, string>>();
            TextAsset words = Resources.Load<TextAsset>("Words");
            if (words == null)
                return;

            foreach (string line in words.text.Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split('\t');
                eLang lang;
                int id;
                if (parts.Length < 3 || line.StartsWith("#") || !Enum.TryParse(parts[1], out lang) || !int.TryParse(parts[0], out id))
                    continue;
                if (!LanguageWord.ContainsKey(lang))
                    LanguageWord.Add(lang, new Dictionary<int, string>());
                LanguageWord[lang][id] = parts[2];
            }
        }

        /// <summary>
        /// The word in the player's language, else in English, else the id itself.
        /// </summary>
        public string Word(int id)
        {
            string word;
            foreach (eLang lang in new[] { PhoneInfo.Language, eLang.EN })
            {
                if (LanguageWord.ContainsKey(lang) && LanguageWord[lang].TryGetValue(id, out word))
                    return word;
            }
            return id.ToString();
        }
    }
}
