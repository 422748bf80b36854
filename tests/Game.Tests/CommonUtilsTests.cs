/*
 * Checks the CommonUtils conversions from table text and reply values into ints, flags, enums,
 * dates, Base64 text and Vector3. Bad or missing input is expected to give a default rather than
 * throw: 0, the given default, DateTime.MinValue, the text unchanged, or empty.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Xunit;

// The conversions that the table and reply parsers rest on.
public class CommonUtilsTests
{
    [Fact]
    public void ParseIntOfTableText()
    {
        // Spaces around the number are trimmed; text that is no number and null both give 0.
        Assert.Equal(18081, CommonUtils.ParseInt(" 18081 "));
        Assert.Equal(-3, CommonUtils.ParseInt("-3"));
        Assert.Equal(0, CommonUtils.ParseInt("abc"));
        Assert.Equal(0, CommonUtils.ParseInt(null));
    }

    [Fact]
    public void ParseInt16ReadsHexItemIds()
    {
        // The text is read as base 16 with no 0x prefix, and 0x60a00101 still fits a positive int.
        Assert.Equal(0x21202003, CommonUtils.ParseInt16("21202003"));
        Assert.Equal(0x60a00101, CommonUtils.ParseInt16("60a00101"));
        Assert.Equal(0, CommonUtils.ParseInt16("zz"));
    }

    [Fact]
    public void GetValOfEmptyTextOrNoTableGivesDefault()
    {
        // A pet's "store" sent empty stays on the first floor; a section missing from a reply is a null table.
        Hashtable table = new Hashtable { { "store", "" }, { "level", "4" } };

        // Empty text falls back to the given default 1, and a null table gives default(int), 0;
        // table.GetVal is the extension form of the same call.
        Assert.Equal(1, CommonUtils.GetVal<int>(table, "store", 1));
        Assert.Equal(0, CommonUtils.GetVal<int>(null, "level"));
        Assert.Equal(4, table.GetVal<int>("level"));
    }

    [Fact]
    public void GetValReadsFlagsAndEnums()
    {
        // Flags are read from "1", 0 and "true", and the enum is read from its number 2 or from
        // its name.
        Hashtable table = new Hashtable { { "a", "1" }, { "b", 0 }, { "c", "true" }, { "t", 2 }, { "u", "Other" } };

        Assert.True(CommonUtils.GetVal<bool>(table, "a"));
        Assert.False(CommonUtils.GetVal<bool>(table, "b"));
        Assert.True(CommonUtils.GetVal<bool>(table, "c"));
        Assert.Equal(Com.Zalsafen.Game.Manager.ItemTypes.Consumables, CommonUtils.GetVal<Com.Zalsafen.Game.Manager.ItemTypes>(table, "t"));
        Assert.Equal(Com.Zalsafen.Game.Manager.ItemTypes.Other, CommonUtils.GetVal<Com.Zalsafen.Game.Manager.ItemTypes>(table, "u"));
    }

    [Fact]
    public void DateParseReadsServerTimesAndMarksBadOnes()
    {
        // Server times use yyyy-MM-dd HH:mm:ss, and GetFormatDate writes that same form back;
        // empty or unreadable text gives DateTime.MinValue.
        Assert.Equal(new DateTime(2015, 4, 3, 12, 30, 5), CommonUtils.DateParse("2015-04-03 12:30:05"));
        Assert.Equal(DateTime.MinValue, CommonUtils.DateParse(""));
        Assert.Equal(DateTime.MinValue, CommonUtils.DateParse("not a date"));
        Assert.Equal("2015-04-03 12:30:05", new DateTime(2015, 4, 3, 12, 30, 5).GetFormatDate());
    }

    [Fact]
    public void Base64RoundTripOfNamesAndPlainTextKept()
    {
        string name = "\u5c0f\u767d Bo";
        // Twelve Base64 characters stand for 9 bytes: three for each of the two CJK characters
        // plus three for " Bo", which are their UTF-8 sizes.
        string coded = CommonUtils.Base64Encode(name);

        Assert.Equal("5bCP55m9IEJv", coded);
        Assert.Equal(name, CommonUtils.Base64Decode(coded));
        // Text that is not valid Base64 decodes to itself, and null decodes to empty.
        Assert.Equal("Bo!", CommonUtils.Base64Decode("Bo!"));
        Assert.Equal(string.Empty, CommonUtils.Base64Decode(null));
    }

    [Fact]
    public void ParseVector3ReadsTableTextAndVector3ToString()
    {
        // The park sends a position as Vector3.ToString gives it: "(1.5, -2.0, 3.0)".
        Vector3 back = CommonUtils.ParseVector3(new Vector3(1.5f, -2f, 3f).ToString());
        // The parenthesised form with spaces and a bare comma row must both parse; a row of only
        // two numbers leaves z at 0.
        Assert.Equal(1.5f, back.x);
        Assert.Equal(-2f, back.y);
        Assert.Equal(3f, back.z);
        Vector3 row = CommonUtils.ParseVector3("0.5,1,-7");
        Assert.Equal(0.5f, row.x);
        Assert.Equal(1f, row.y);
        Assert.Equal(-7f, row.z);
        Assert.Equal(0f, CommonUtils.ParseVector3("4,5").z);
    }
}
