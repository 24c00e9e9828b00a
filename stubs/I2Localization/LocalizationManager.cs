// Stand-in for I2 Localization (I2.Loc), written for this project from the game's calls.
// The translations come from one CSV file (columns term,text; header row; standard CSV quoting) shipped
// next to the program as Localization.csv, read at first use. There is one language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
    /// <summary>Looks up translations of terms.</summary>
    public static class LocalizationManager
    {
        private const string FileName = "Localization.csv";

        private static Dictionary<string, string> _translations;

        /// <summary>The translation of the term, or null when the term is unknown.</summary>
        public static string GetTranslation(string Term)
        {
            // This stub takes only the term and never fills parameters or applies right-to-left
            // fixes, which I2's GetTranslation can do through further optional arguments.
            if (string.IsNullOrEmpty(Term))
                return null;
            string translation;
            return Translations.TryGetValue(Term, out translation) ? translation : null;
        }

        private static Dictionary<string, string> Translations
        {
            get
            {
                if (_translations == null)
                    _translations = Load(Path.Combine(AppContext.BaseDirectory, FileName));
                return _translations;
            }
        }

        private static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> table = new Dictionary<string, string>(StringComparer.Ordinal);
            // A missing file leaves an empty table that stays cached, so the file is not looked
            // for again and every term then gives null.
            if (!File.Exists(path))
            {
                UnityEngine.Debug.LogWarning("Localization file not found: " + path);
                return table;
            }
            List<List<string>> rows = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
            for (int i = 1; i < rows.Count; i++)
            {
                List<string> row = rows[i];
                if (row.Count < 2 || row[0].Length == 0)
                    continue;
                // A term listed in more than one row keeps the text of its last row.
                table[row[0]] = row[1];
            }
            return table;
        }

        private static List<List<string>> ParseCsv(string content)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            bool rowHasData = false;
            int i = 0;
            if (content.Length > 0 && content[0] == '\uFEFF')
                i = 1;
            for (; i < content.Length; i++)
            {
                char c = content[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < content.Length && content[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                    continue;
                }
                switch (c)
                {
                    case '"':
                        quoted = true;
                        rowHasData = true;
                        break;
                    case ',':
                        row.Add(field.ToString());
                        field.Clear();
                        rowHasData = true;
                        break;
                    case '\r':
                        break;
                    case '\n':
                        if (rowHasData || field.Length > 0)
                        {
                            row.Add(field.ToString());
                            rows.Add(row);
                        }
                        row = new List<string>();
                        field.Clear();
                        rowHasData = false;
                        break;
                    default:
                        field.Append(c);
                        rowHasData = true;
                        break;
                }
            }
            if (rowHasData || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
