/*
 * Base for parsers mapping XML to items by sId; the default returns null.
 */
using System.Collections.Generic;

public class PristineItem {
    public string sId;

    public virtual Dictionary<string, PristineItem> ParseData(string xml) {
        return null;
    }

}
