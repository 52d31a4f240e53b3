using System;
using System.Collections.Generic;
using System.Linq;

namespace torlara.libAudit
{
    public abstract class Inflections
    {
        internal static List<string> fromCamelCase(string s)
        {
            List<string> words = new List<string>();
            string word = string.Empty;

            foreach (Char letter in s)
            {
                if (Char.IsUpper(letter) && word.Length > 0)
                {
                    words.Add(word);
                    word = string.Empty;
                }

                word += letter;
            }

            words.Add(word);

            return words;
        }

        internal static List<string> fromHuman(string s)
        {
            return s.Split(' ').ToList<string>();
        }

        internal static List<string> fromHypenated(string s)
        {
            return s.Split('-').ToList<string>();
        }

        internal static string toHuman(List<string> words)
        {
            string human = "";
            foreach (var word in words)
            {
                human = human + word.ToLower() + " ";
            }

            human = human.Substring(0, 1).ToUpper() + human.Substring(1).Trim();

            return human;
        }

        internal static string toHypenated(List<string> words)
        {
            return string.Join("-", words.ToArray());
        }

        internal static string toCamelCase(List<string> words)
        {
            string camelCase = string.Empty;
            foreach (var word in words)
            {
                camelCase += word.Substring(0, 1).ToUpper() + word.Substring(1).ToLower();
            }
            camelCase = camelCase.Substring(0, 1).ToLower() + camelCase.Substring(1).Trim();

            return camelCase;
        }

        internal static bool IsHypenated(string p)
        {
            if(p.Contains(" ")) { return false; }
            if(p.ToLower() != p) { return false; }
            return true;
        }

        internal static void RequireCamelCase(string nameSystem)
        {
            if (!IsCamelCase(nameSystem))
            {
                throw new ArgumentException("Camel case string required, got: " + nameSystem);
            }
        }

        internal static bool IsCamelCase(string nameSystem)
        {
            if (nameSystem.Contains(" ")) { return false; }
            if (nameSystem.Substring(0, 1) != nameSystem.Substring(0, 1).ToLower()) { return false; }
            return true;
        }

        internal static void RequireHuman(string nameHuman)
        {
            if (!IsHuman(nameHuman))
            {
                throw new ArgumentException("Human string required, got: " + nameHuman);
            }
        }

        internal static bool IsHuman(string nameHuman)
        {
            if (nameHuman.Substring(0, 1) != nameHuman.Substring(0, 1).ToUpper()) { return false; }
            return true;
        }
    }
}
