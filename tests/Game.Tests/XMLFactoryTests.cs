using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Xunit;

// The shape that the managers' table loops rely on: the rows as elements, in order, with their attributes.
public class XMLFactoryTests
{
    private const string Table = "\uFEFF<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<items>\n  <!-- food -->\n"
        + "  <item item_id=\"20301001\" max_num=\"99\" />\n  <item item_id=\"20301002\"><sub v=\"1\"/></item>\n</items>";

    [Fact]
    public void GetChildNodesGivesTheRowsOnly()
    {
        XmlNodeList rows = XMLFactory.GetChildNodes(Table);
        List<XmlNode> asList = XMLFactory.GetChildNodes(Table);

        Assert.Equal(2, rows.Count);
        Assert.Equal("20301001", rows[0].Attributes["item_id"].Value);
        Assert.Equal("99", rows.Item(0).Attributes["max_num"].Value);
        Assert.Equal("20301002", asList[1].Attributes["item_id"].Value);
        foreach (XmlNode row in rows)
        {
            Assert.Equal(XmlNodeType.Element, row.NodeType);
        }
    }

    [Fact]
    public void ParseXMLGivesTheRootWithoutComments()
    {
        XmlNode root = XMLFactory.ParseXML(Table);

        Assert.Equal("items", root.Name);
        Assert.Equal(2, root.ChildNodes.Count);
        Assert.Equal("1", root.ChildNodes[1].FirstChild.Attributes["v"].Value);
    }

    [Fact]
    public void MissingOrBadTableGivesNoRows()
    {
        // A table that is not there must leave the managers' loops empty, not throw.
        Assert.Empty(XMLFactory.GetChildNodes(null));
        Assert.Empty(XMLFactory.GetChildNodes("<items><item></items>"));
        Assert.Null(XMLFactory.ParseXML("not xml"));
    }
}
