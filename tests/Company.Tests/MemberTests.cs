/*
 * Tests the member, message, order and resume admin pages. Members are added through the admin
 * form. Messages, orders and resumes are written straight into the database with Site.Sql, since
 * only the public site creates them. Several inserted values contain markup so the tests can check
 * that lists and detail pages show it HTML-encoded.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class MemberTests(Site site)
{
    static Dictionary<string, string> MemberForm(string name, string email) => new()
    {
        ["txtUserName"] = name, ["txtUserPassword"] = "pw", ["txtPhone"] = "139", ["txtTel"] = "", ["txtEmail"] = email,
        ["txtTrueName"] = "", ["txtAddress"] = "", ["txtMailNum"] = "", ["txtUsersType"] = "1",
    };

    /// <summary>
    /// Finds the name as element text in the member list, then takes the last checkbox value before
    /// it, which is the id in that member's row.
    /// </summary>
    string AddMember(Browser b, string name)
    {
        Assert.Contains("成功执行", b.Postback("System/adduserinfo.aspx", "BtnSubmit", MemberForm(name, name + "@example.com")));
        string list = b.Get("System/userinfolist.aspx");
        int at = list.IndexOf(">" + name + "<");
        return Regex.Matches(list.Substring(0, at), "value='(\\d+)'").Last().Groups[1].Value;
    }

    [Fact]
    public void ListAddEditAndDeleteMembers()
    {
        var b = site.Admin();
        Assert.Contains("name=\"txtEmail\"", b.Get("System/adduserinfo.aspx"));
        string id = AddMember(b, "member1");
        // The stored password must differ from the plain pw that was posted.
        Assert.NotEqual("pw", site.Sql("select UserPassword from UserInfo where UserInfoId=" + id));
        // Inserted directly so that the markup in the name never passes through the admin form
        // before the list shows it.
        site.Sql("insert into UserInfo (UserName) values ('m<i>2</i>')");
        Assert.Contains("m&lt;i&gt;2&lt;/i&gt;", b.Get("System/userinfolist.aspx"));
        Assert.Contains("value=\"member1@example.com\"", b.Get("System/userInfo.aspx?userid=" + id));
        var edit = MemberForm("member1", "new@example.com");
        edit["txtAddress"] = "Room <B> 3";
        Assert.Contains("成功执行", b.Postback("System/userInfo.aspx?userid=" + id, "BtnSubmit", edit));
        string shown = b.Get("System/userInfo.aspx?userid=" + id);
        Assert.Contains("value=\"new@example.com\"", shown);
        Assert.Contains("value=\"Room &lt;B&gt; 3\"", shown);
        b.Postback("System/userinfolist.aspx", "Button1", new() { ["id"] = id });
        Assert.DoesNotContain(">member1<", b.Get("System/userinfolist.aspx"));
    }

    [Fact]
    public void MessagesAllOrOneMembersAndAnswer()
    {
        var b = site.Admin();
        string id = AddMember(b, "writer");
        // One message belongs to the new member and one to a guest with UserInfoId 0; both have
        // Type 0, which the summary page counts as unanswered.
        site.Sql("insert into Message (InfoTitle, Info, UserInfoId, Type) values ('会员留言', 'Is 5<x ok? <b>urgent</b>', " + id + ", 0), ('游客<i>留言</i>', '问题', 0, 0)");
        string all = b.Get("System/messagelist.aspx");
        Assert.Equal(2, ContentTests.Ids(all).Length);
        Assert.Contains("游客&lt;i&gt;留言&lt;/i&gt;", all);
        // Passing userid restricts the list to that member's single message.
        string own = b.Get("System/messagelist.aspx?userid=" + id);
        string messageId = Assert.Single(ContentTests.Ids(own));
        Assert.Contains("会员留言", own);
        Assert.Contains("未回复留言：<span style=\"color:#FF0000\">2</span>", b.Get("System/systeminfo.aspx"));
        string page = "System/messageinfo.aspx?id=" + messageId;
        Assert.Contains("Is 5&lt;x ok? &lt;b&gt;urgent&lt;/b&gt;</textarea>", b.Get(page));
        // Answering with txtType 1 changes the message's status in the member's list; the reply
        // text is stored and shown back unchanged, including the bar.
        Assert.Contains("成功执行", b.Postback(page, "BtnSubmit", new() { ["txtInfoTitle"] = "会员留言", ["txtInfo"] = "Is 5<x ok? <b>urgent</b>", ["txtPeoper"] = "客服", ["txtType"] = "1", ["txtReInfo"] = "已处理|稍后回电" }));
        Assert.Contains("已处理|稍后回电</textarea>", b.Get(page));
        Assert.Contains("生效", b.Get("System/messagelist.aspx?userid=" + id));
    }

    [Fact]
    public void OrdersListAndShow()
    {
        var b = site.Admin();
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("商城", "4", "shop"));
        string top = ItemTests.IdOf(b, "商城");
        b.Postback("System/addInfo.aspx?type=4&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("茶叶", new() { ["txtProductMoney"] = "20" }));
        string productId = ContentTests.Ids(b.Get("System/modlist.aspx?type=4&itemid=" + top + "&itembigid=" + top)).Single();
        // Adds a Note field for type 10 before the insert below writes a Note value into
        // OrderList.
        b.Postback("System/addfield.aspx?type=10", "BtnSubmit", new() { ["txtFieldName"] = "Note", ["txtFieldMarker"] = "备注", ["radFieldType"] = "1", ["txtFieldText"] = "", ["txtGradation"] = "1", ["rblPostion"] = "1", ["slIsNullColumn"] = "0" });
        // The UserID matches no member, so the order is listed as unregistered. ShopID and ShopNum
        // are comma-terminated lists, so this single product with quantity 3 appears as the
        // product times 3. The price of 60 equals 3 at 20.
        site.Sql("insert into OrderList (UserID, ShopID, ShopNum, Price, AddTime, Note) values ('abcdefghijklmnop', '" + productId + ",', '3,', 60, datetime('now','localtime'), 'call <b>me</b>')");
        string list = b.Get("System/orderlist.aspx");
        Assert.Contains("未注册用户", list);
        Assert.Contains("茶叶&nbsp;&nbsp;*&nbsp;&nbsp;<strong>3</strong>", list);
        Assert.Contains("今日订单：<span style=\"color:#FF0000\">1</span>", b.Get("System/systeminfo.aspx"));
        string link = Regex.Match(list, "href=\"(orderInfo.aspx\\?id=\\d+)\"").Groups[1].Value;
        string order = b.Get("System/" + link);
        Assert.Contains("茶叶", order);
        Assert.Contains("60", order);
        Assert.Contains("call &lt;b&gt;me&lt;/b&gt;", order);
    }

    [Fact]
    public void ResumesPagedUnreadThenReadWithTheirJob()
    {
        var b = site.Admin();
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("招聘", "7", "jobs"));
        string top = ItemTests.IdOf(b, "招聘");
        b.Postback("System/addInfo.aspx?type=7&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("工程师"));
        b.Postback("System/addInfo.aspx?type=7&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("设计师"));
        string[] jobs = ContentTests.Ids(b.Get("System/modlist.aspx?type=7&itemid=" + top + "&itembigid=" + top));
        // 24 resumes for jobs[1] and then one for jobs[0] make 25 rows. At 20 a page that gives
        // pages 1 of 2, with 5 rows behind the next-page link.
        site.Sql("insert into Resume (JobId, ItemId, UserInfoId) values " + string.Join(", ", Enumerable.Repeat("(" + jobs[1] + ", " + top + ", 0)", 24)) + ", (" + jobs[0] + ", " + top + ", 0)");
        string list = b.Get("System/resumelist.aspx");
        Assert.Contains("工程师", list);
        Assert.Contains("未阅", list);
        Assert.Contains("共25条 第1/2页", list);
        Assert.Equal(20, ContentTests.Ids(list).Length);
        Assert.Equal(5, ContentTests.Ids(b.Get("System/resumelist.aspx" + Regex.Match(list, "<a href=\"([^\"]+)\">下一页</a>").Groups[1].Value)).Length);
        string resumeId = ContentTests.Ids(list)[0];
        // Takes the resume listed first and expects its job select to show jobs[0] labelled with
        // the later-added title, the job of the last inserted resume.
        Assert.Contains("<option value=\"" + jobs[0] + "\" selected=\"selected\">设计师</option>", b.Get("System/resumeinfo.aspx?id=" + resumeId + "&itemid=" + top));
        // Opening the detail page marks the resume as read.
        Assert.Contains("已阅", b.Get("System/resumelist.aspx"));
    }
}
