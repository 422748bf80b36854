/*
 * Checks the language table against the code that reads it. Texts walks LocalLang, _Global and
 * their nested types by reflection and yields each public static string property along with a
 * deferred reader. The first test reads every text, the FIND_LEVEL keys and the time zone names,
 * and reports any that are empty. The second scans the source files for Format calls whose first
 * argument names such a text, matches each text's numbered placeholders against the argument
 * count, and reports placeholder texts that are never formatted. The third drives the profile
 * dialogs. GameRun.Boot or GameRun.Player runs before any text is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

// The language table (xml/lan/cn/txt): a row for every key that the code reads, and in each row the
// placeholders that its callers fill.
public class LanguageTests
{
    /// <summary>
    /// The dialog test requires that this text never shows up in the log written during its run.
    /// </summary>
    private const string NotFound = "没有找到对应内容";

    // The texts that LocalLang and _Global give: their properties, and the keys that their methods and
    // FamilyDynamicData build from a fixed set.
    private static IEnumerable<(string name, Func<string> read)> Texts()
    {
        // A stack gives a depth-first walk that reaches nested classes at any depth; names join
        // nested types with '.' instead of the reflection '+', so they match the LocalLang.X.Y
        // form that the source scan finds.
        var types = new Stack<Type>(new[] { typeof(LocalLang), typeof(_Global) });
        while (types.Count > 0)
        {
            Type type = types.Pop();
            foreach (Type nested in type.GetNestedTypes())
            {
                types.Push(nested);
            }
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (p.PropertyType == typeof(string))
                {
                    // The reader is a lambda, so the value is read only when called, after the
                    // test has booted the game.
                    yield return (type.FullName.Replace('+', '.') + "." + p.Name, () => (string)p.GetValue(null));
                }
            }
        }
    }

    private static string Src()
    {
        // Walks up from the test output folder until a folder holds src/Game.csproj; such a folder
        // must exist above the output folder.
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "src");
    }

    // The arguments of the call whose "(" ends just before start, split at the top level.
    private static List<string> Args(string code, int start)
    {
        var args = new List<string>();
        int depth = 0;
        int from = start;
        // Skips quoted strings and char literals along with their escapes, and counts nested
        // brackets; a comma at depth 0 ends an argument, and the first closer at depth 0 ends the
        // call. For "a, f(b, c))" the result is "a" and "f(b, c)".
        for (int i = start; i < code.Length; i++)
        {
            char c = code[i];
            if (c == '"' || c == '\'')
            {
                for (i++; i < code.Length && code[i] != c; i++)
                {
                    if (code[i] == '\\')
                    {
                        i++;
                    }
                }
            }
            else if (c == '(' || c == '[' || c == '{')
            {
                depth++;
            }
            else if ((c == ')' || c == ']' || c == '}') && depth-- == 0)
            {
                args.Add(code.Substring(from, i - from).Trim());
                return args;
            }
            else if (c == ',' && depth == 0)
            {
                args.Add(code.Substring(from, i - from).Trim());
                from = i + 1;
            }
        }
        return args;
    }

    private static HashSet<int> Placeholders(string text)
    {
        // Escaped braces {{ and }} are removed first; then each {n}, {n,w} or {n:f} adds its
        // index, so "{0} of {1:D2} {{x}}" gives {0, 1}.
        string plain = text.Replace("{{", "").Replace("}}", "");
        return new HashSet<int>(Regex.Matches(plain, @"\{(\d+)[,:]?[^}]*\}").Select(m => int.Parse(m.Groups[1].Value)));
    }

    [Fact]
    public void EveryKeyTheCodeReadsHasARow()
    {
        GameRun.Boot();
        var missing = new List<string>();
        int count = 0;
        foreach (var text in Texts())
        {
            count++;
            // A null or an empty text counts as a missing row.
            if (string.IsNullOrEmpty(text.read()))
            {
                missing.Add(text.name);
            }
        }
        // FIND_LEVEL cycles through six keys, so levels 1 to 12 read each twice.
        for (int level = 1; level <= 12; level++)
        {
            if (string.IsNullOrEmpty(LocalLang.FIND_LEVEL(level)))
            {
                missing.Add("FIND_LEVEL(" + level + ")");
            }
        }
        foreach (_Global.TimeZone zone in Enum.GetValues(typeof(_Global.TimeZone)))
        {
            if (string.IsNullOrEmpty(_Global.GetTimeZoneName(zone)))
            {
                missing.Add("TimeZone." + zone);
            }
        }
        // The floor on the count stops a reflection walk that found almost nothing from passing
        // the empty check.
        Assert.True(count > 1200, "texts found: " + count);
        Assert.Empty(missing);
    }

    [Fact]
    public void FormattedTextsTakeWhatTheirCallersPass()
    {
        GameRun.Boot();
        var texts = Texts().ToDictionary(t => t.name, t => t.read);
        var bad = new List<string>();
        var formatted = new HashSet<string>();
        int calls = 0;
        foreach (string file in Directory.GetFiles(Src(), "*.cs", SearchOption.AllDirectories))
        {
            if (Path.GetFileName(file).StartsWith("LocalLang"))
            {
                continue;
            }
            string code = File.ReadAllText(file);
            foreach (Match call in Regex.Matches(code, @"\bFormat\s*\("))
            {
                List<string> args = Args(code, call.Index + call.Length);
                // Only calls whose first argument names a LocalLang or _Global member are checked;
                // that argument can name several texts, as in a conditional, and each one is
                // tested.
                string[] refs = args.Count == 0 ? new string[0] : Regex.Matches(args[0], @"\b(?:LocalLang|_Global)(?:\.\w+)+").Select(m => m.Value).ToArray();
                if (refs.Length == 0)
                {
                    continue;
                }
                calls++;
                // The arguments after the text are the values passed: for Format(LocalLang.A, x,
                // y), passed is 2.
                int passed = args.Count - 1;
                var shown = new HashSet<int>();
                // Messages name the file and the 1-based line, which is found by counting the
                // newlines before the call.
                string where = Path.GetFileName(file) + ":" + (code.Take(call.Index).Count(c => c == '\n') + 1);
                foreach (string r in refs)
                {
                    formatted.Add(r);
                    HashSet<int> holes = Placeholders(texts[r]());
                    shown.UnionWith(holes);
                    // A placeholder index at or beyond passed would make string.Format throw.
                    if (holes.Any(n => n >= passed))
                    {
                        bad.Add(where + " " + r + ": a placeholder beyond the " + passed + " arguments");
                    }
                }
                // Every passed argument must show in at least one of the texts: with 2 passed,
                // shown must hold both 0 and 1.
                if (shown.Count(n => n < passed) != passed)
                {
                    bad.Add(where + " " + refs[0] + ": " + passed + " arguments, shown " + shown.Count);
                }
            }
            // A text kept in a local first and formatted later in the same file.
            foreach (Match set in Regex.Matches(code, @"(\w+)\s*=\s*((?:LocalLang|_Global)(?:\.\w+)+)\s*;"))
            {
                if (Regex.IsMatch(code, @"\bFormat\s*\(\s*" + set.Groups[1].Value + @"\s*,"))
                {
                    formatted.Add(set.Groups[2].Value);
                }
            }
        }
        foreach (var text in texts)
        {
            // A text with placeholders must be reached by at least one scanned Format call.
            if (!formatted.Contains(text.Key) && Placeholders(text.Value()).Count > 0)
            {
                bad.Add(text.Key + ": placeholders that no caller fills");
            }
        }
        // Like the count in the first test, a floor of found calls keeps a broken scan from
        // passing.
        Assert.True(calls > 150, "format calls found: " + calls);
        Assert.Empty(bad);

        // FamilyDynamicData formats "FAMILY_DYNAMIC_" + type with the record's parameters (and the
        // new position's name for a promotion or demotion): every one of them shows.
        foreach (FamilyDynamicType type in Enum.GetValues(typeof(FamilyDynamicType)))
        {
            if (type == FamilyDynamicType.TYPE_NONE)
            {
                continue;
            }
            FamilyDynamicData data = (FamilyDynamicData)FamilyDynamicData.GenTestData((int)type);
            // toPostion is set so that promotions and demotions have a position name to show;
            // every entry of paraArr must then appear in the content.
            data.toPostion = (int)FamilyPositionEnum.Member_Normal;
            string content = data.GetDisplayContent;
            Assert.False(string.IsNullOrEmpty(content), type.ToString());
            foreach (string param in data.paraArr)
            {
                Assert.Contains(param, content);
            }
            if (type == FamilyDynamicType.RAISE_POSITION || type == FamilyDynamicType.DEMOTION_POSITION)
            {
                Assert.Contains(FamilyMgr.i.GetFamilyPositionName(data.toPostion), content);
            }
        }
    }

    [Fact]
    public void ProfileSaveDialogsShowTheirTexts()
    {
        GameRun.Player();
        // The log length is taken here, so the last check covers only what gets logged from this
        // point on.
        int logFrom = GameRun.Log.Length;
        MainUI.i.userUI.OnClickUserPhoto();
        GameRun.Frames(5);
        SelfInfoUI info = SelfInfoUI.i;
        info.Modify();

        // The harmless mistake: the nickname emptied.
        string nick = info.nickName.lbValue.text;
        info.nickName.input.value = string.Empty;
        info.OnSave();
        GameRun.Frames(2);
        // The first TipUI found serves all three prompts; each prompt is dismissed through
        // OnBtnClick before the next save.
        TipUI tip = UnityEngine.Object.FindObjectsOfType<TipUI>().First();
        Assert.Equal("Nickname cannot be empty.", tip.m_lblText.text);
        tip.SendMessage("OnBtnClick", tip.m_BtnOK);
        GameRun.Frames(2);

        // 19 characters, beyond the 12 that the tip names.
        info.nickName.input.value = "A name far too long";
        info.OnSave();
        GameRun.Frames(2);
        Assert.Equal("No more than 12 characters.", tip.m_lblText.text);
        tip.SendMessage("OnBtnClick", tip.m_BtnOK);
        GameRun.Frames(2);

        info.nickName.input.value = nick;
        info.sign.input.value = "Signed by the language test";
        // A valid nickname and a changed signature lead to the confirm prompt, which is answered
        // with Cancel.
        info.OnSave();
        GameRun.Frames(2);
        Assert.Equal("Hint", tip.m_lblTitle.text);
        Assert.Equal("Save your changes?", tip.m_lblText.text);
        tip.SendMessage("OnBtnClick", tip.m_BtnCancel);
        GameRun.Frames(2);

        info.Close();
        GameRun.Frames(2);
        // Close must clear SelfInfoUI.i within two frames.
        Assert.Null(SelfInfoUI.i);
        Assert.DoesNotContain(NotFound, GameRun.Log.Substring(logFrom));
    }
}
