/*
 * Checks JSONObject's two halves. Parse fills only the recv half, which GetRecd reads, while the
 * send half, set by GenJSONObject or Add, becomes the body SendDataJosn and reads back through
 * ParseSend and GetSend. GetRecd converts between text and numbers and falls back to a default for
 * missing, null or unconvertible values. Text that is not a JSON object parses to null.
 */
using System.Collections;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Xunit;

// The request/reply shape of the HTTP path: the send half goes out as the body, a reply fills the recv half.
public class JSONObjectTests
{
    [Fact]
    public void ParseFillsTheRecvHalfOnly()
    {
        JSONObject reply = JSONObject.Parse("{\"ret_val\":\"0\",\"user_data\":{\"gold\":12,\"pets\":[1,2]}}");

        Assert.Equal("0", reply.GetRecd<string>("ret_val"));
        Assert.Equal(12, CommonUtils.GetVal<int>(reply.GetRecd<Hashtable>("user_data"), "gold"));
        Assert.Equal(2, ((ArrayList)reply.GetRecd<Hashtable>("user_data")["pets"]).Count);
        // ret_val lives in the recv half only.
        Assert.False(reply.SendHasKey("ret_val"));
    }

    [Fact]
    public void GetRecdConvertsTextAndNumbersBothWays()
    {
        JSONObject reply = JSONObject.Parse("{\"a\":\"7\",\"b\":7,\"c\":\"3.0\",\"d\":2.9,\"e\":\"x\"}");

        Assert.Equal(7, reply.GetRecd<int>("a"));
        Assert.Equal("7", reply.GetRecd<string>("b"));
        // The text "3.0" and the number 2.9 both truncate, to 3 and 2; 2.9 is not rounded up to 3.
        Assert.Equal(3, reply.GetRecd<int>("c"));
        Assert.Equal(2, reply.GetRecd<int>("d"));
        // "x" does not convert, so the given default 5 comes back.
        Assert.Equal(5, reply.GetRecd<int>("e", 5));
    }

    [Fact]
    public void MissingOrNullKeyGivesTheDefault()
    {
        JSONObject reply = JSONObject.Parse("{\"n\":null}");

        Assert.Equal(0, reply.GetRecd<int>("none"));
        Assert.Null(reply.GetRecd<string>("none"));
        // A key that is present but holds JSON null counts as missing.
        Assert.Equal(-1, reply.GetRecd<int>("n", -1));
        Assert.Null(reply.GetRecd<Hashtable>("none"));
    }

    [Fact]
    public void DataSentAsJsonTextReadsAsTable()
    {
        // pets_data_json and the like may come as a JSON text inside the reply.
        JSONObject reply = JSONObject.Parse("{\"pets_data_json\":\"{\\\"eat\\\":40,\\\"skin\\\":{\\\"base\\\":\\\"b1\\\"}}\"}");
        // The string value is parsed again as JSON, so its nested tables come out as Hashtables.
        Hashtable data = reply.GetRecd<Hashtable>("pets_data_json");

        Assert.Equal(40, CommonUtils.GetVal<int>(data, "eat"));
        Assert.Equal("b1", CommonUtils.GetVal<string>(CommonUtils.GetVal<Hashtable>(data, "skin"), "base"));
    }

    [Fact]
    public void SendHalfIsTheBodyAndParsesBack()
    {
        JSONObject sub = new JSONObject();
        sub.Add("id", 3);
        // The name holds a quote, a backslash, a newline and a non-ASCII character, and req_id is
        // beyond int range, so escaping and long values are both tested.
        JSONObject req = CommonTool.GenJSONObject("login", "1", "name", "a\"b\\c\n\u4e2d", "req_id", 5000000000L, "sub", sub, "ok", true, "f", 1.5f);
        // This recv entry is added to show that it stays out of the body.
        req.AddRecv("ret_val", "0");

        string body = req.SendDataJosn;
        JSONObject back = JSONObject.ParseSend(body, false);

        Assert.DoesNotContain("ret_val", body);
        Assert.Equal("login", back.GetSend<string>("msg"));
        Assert.Equal("1", back.GetSend<string>("cmd"));
        Assert.Equal("a\"b\\c\n\u4e2d", back.GetSend<string>("name"));
        Assert.Equal(5000000000L, back.GetSend<long>("req_id"));
        Assert.Equal(3, CommonUtils.GetVal<int>(back.GetSend<Hashtable>("sub"), "id"));
        Assert.True(back.GetSend<bool>("ok"));
        Assert.Equal(1.5f, back.GetSend<float>("f"));
    }

    [Fact]
    public void UnicodeEscapesAreRead()
    {
        JSONObject reply = JSONObject.Parse("{\"name\":\"\\u5c0f\\u767d\"}");

        Assert.Equal("\u5c0f\u767d", reply.GetRecd<string>("name"));
    }

    [Fact]
    public void TextThatIsNoJsonObjectGivesNull()
    {
        // HTTPClientManager treats such a reply as an error.
        Assert.Null(JSONObject.Parse("<weather/>"));
        // An unclosed object, a top-level array and empty text all give null.
        Assert.Null(JSONObject.Parse("{\"a\":1"));
        Assert.Null(JSONObject.Parse("[1,2]"));
        Assert.Null(JSONObject.Parse(""));
    }
}
