/*
 * Checks the helpers in Z_Common directly, with no running site: the pager's link building,
 * filtering and sorting of a DataTable, and small text helpers. Each assertion pins down an output
 * format that page code builds on.
 */
using System.Data;
using Xunit;
using Z_Common;

public class CommonTests
{
    [Fact]
    public void PagerAppendsThePageToTheQueryItIsGiven()
    {
        // The query is joined with "&" because the address already carries one, while
        // "sysLog.aspx" gets "?page=". With 5, 5, 3 there is a link to page 4 but none to page 6.
        string withQuery = page.showpagelist("NewsManage.aspx?ChannelID=1", 5, 2, 3);
        Assert.Contains("href=\"NewsManage.aspx?ChannelID=1&page=3\"", withQuery);
        Assert.Contains("href=\"NewsManage.aspx?ChannelID=1&page=1\"", withQuery);
        string plain = page.showpagelist("sysLog.aspx", 5, 5, 3);
        Assert.Contains("href=\"sysLog.aspx?page=4\"", plain);
        Assert.DoesNotContain("page=6", plain);
    }

    [Fact]
    public void TableSearchFiltersSortsAndTakesTheFirstRows()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("id", typeof(int));
        dt.Columns.Add("type", typeof(int));
        foreach (int i in new[] { 3, 1, 4, 2 })
            dt.Rows.Add(i, i % 2);
        // The rows get type i % 2, so the filter keeps ids 3 and 1. Sorting "id desc" then puts 3
        // before 1.
        DataTable odd = Inc.TableSearch(dt, " [type]<>0", 0, "id desc");
        Assert.Equal(new object[] { 3, 1 }, new[] { odd.Rows[0]["id"], odd.Rows[1]["id"] });
        Assert.Equal(2, Inc.TableSearch(dt, "", 2, "").Rows.Count);
    }

    [Fact]
    public void TextHelpersKeepWhatTheCallersRelyOn()
    {
        // A length of 0 leaves the text whole. A length of 2 keeps "ab" and appends the suffix.
        Assert.Equal("标题", Inc.LenStr("标题", 0, "..."));
        Assert.Equal("ab...", Inc.LenStr("abcdef", 2, "..."));
        Assert.Equal("12", Inc.Htmls("12"));
        Assert.Equal("&lt;b&gt;", Inc.Htmls("<b>"));
        Assert.False(Inc.isNum(""));
        Assert.False(Inc.isNum("1a"));
        Assert.Equal(0, Inc.Cint32("x"));
        Assert.Equal("D033E22AE348AEB5660FC2140AEC35850C4DA997", Inc.SHA1("admin"));
    }
}
