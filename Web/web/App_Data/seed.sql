-- The rows that the site needs to run: the administrator (admin / admin) and the default template set.
INSERT INTO Admin(UserName, Password, Purview, MultiLogin) VALUES('admin', 'D033E22AE348AEB5660FC2140AEC35850C4DA997', 2, 1);
INSERT INTO Project(ProjectName, Intro, IsDefault, ProjectPath) VALUES('默认模板', '系统默认模板', 1, 'Template/Default/');
-- The default channels that the default home page template lists: 1 articles, 2 products, 3 a single page.
INSERT INTO Channel(ChannelID, ChannelName, ItemName, Type, Intro, Display, ShowClass, OrderID, ChannelUrl, Target, ChannelKey) VALUES(1, '新闻中心', '文章', 1, '', 1, 1, 1, '', '', '');
INSERT INTO Channel(ChannelID, ChannelName, ItemName, Type, Intro, Display, ShowClass, OrderID, ChannelUrl, Target, ChannelKey) VALUES(2, '产品展示', '产品', 3, '', 1, 1, 2, '', '', '');
INSERT INTO Channel(ChannelID, ChannelName, ItemName, Type, Intro, Display, ShowClass, OrderID, ChannelUrl, Target, ChannelKey) VALUES(3, '关于我们', '单页', 2, '', 1, 1, 3, '', '', '');
-- One label class and the labels that the default templates use: the page head (with the channel menu) and foot.
INSERT INTO LabelClass(LabelClassName, Intro) VALUES('页面公共部分', '各页共用的页头和页尾');
INSERT INTO Label(ClassID, LabelName, Intro, LabelContent, Sort, AddTime) VALUES(1, '[Z:User_Head]', '页头和导航', '<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>[Z:PageTitle]</title>
<meta name="keywords" content="[Z:SiteMetaKey]"><meta name="description" content="[Z:SiteMetaDescription]"></head>
<body>
<h1><a href="[Z:SitePath]">[Z:SiteTitle]</a></h1>
<p><a href="[Z:SitePath]">首页</a> [Z:Channel_List(0,0,OrderID,10,)]| <a href="[Z:Channel_Url]" target="[Z:Channel_Target]">[Z:Channel_Name]</a> [/Z:Channel_List]| <a href="GuestBook.aspx">留言本</a> | <a href="Write.aspx">发表留言</a> | <a href="Order.aspx">订单查询</a> | <a href="Friendlinks.aspx">友情链接</a></p>
<p>当前位置：[Z:PageNav]</p>
<hr>', 0, '2009-04-05 12:00:00');
INSERT INTO Label(ClassID, LabelName, Intro, LabelContent, Sort, AddTime) VALUES(1, '[Z:User_Foot]', '页尾', '<hr>
<p>[Z:CopyRight] [Z:SiteTitle] 电话：[Z:Tel] 传真：[Z:Fax] 邮箱：[Z:Email] 地址：[Z:Address]</p>
</body>
</html>', 0, '2009-04-05 12:00:00');
-- The default template of each type (Template.cs: 1 home, 2 single page, 3-5 article channel/list/detail,
-- 6-8 product channel/list/detail, 9 friend links, 10 guest book, 11 write a message, 12 order search,
-- 13 order view). Written here as HTML; the UPDATE at the end stores them HtmlEncoded, as the admin does.
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '首页', '网站首页', 1, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>最新文章</h2>
<ul>[Z:ArticleLoop(1,0,10,30,...,all,ArticleID desc)]<li><a href="[Z:Article_Url]">[Z:Article_Title]</a> [Z:Article_Elite] ([Z:Article_Year]-[Z:Article_Month]-[Z:Article_Day])</li>[/Z:ArticleLoop]</ul>
<h2>文章分类</h2>
<ul>[Z:Class_List(1,channel,0,ClassSort,20,)]<li><a href="[Z:Class_Url]">[Z:Class_Name]</a></li>[/Z:Class_List]</ul>
<h2>最新产品</h2>
<ul>[Z:ProductLoop(2,0,8,20,...,all,ProductID desc)]<li><a href="[Z:Product_Url]">[Z:Product_Name]</a> 价格：[Z:Product_Price] <a href="[Z:Product_OrderUrl]" target="_blank">订购</a></li>[/Z:ProductLoop]</ul>
<h2>最新留言</h2>
<ul>[Z:BookLoop(5,true,both,30,...,GuestBookID desc)]<li>[Z:Book_Title] - [Z:Book_UserName] ([Z:Book_AddTime])</li>[/Z:BookLoop]</ul>
<h2>友情链接</h2>
<p>[Z:LinkLoop(0,text,true,true,OrderID)]<a href="[Z:Link_Url]" target="_blank">[Z:Link_Name]</a> [/Z:LinkLoop]</p>
<p>[Z:LinkLoop(0,logo,true,true,OrderID)]<a href="[Z:Link_Url]" target="_blank"><img src="[Z:Link_LogoUrl]" alt="[Z:Link_Name]" width="88" height="31" border="0"></a> [/Z:LinkLoop]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '单页', '单页图文', 2, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<table width="100%"><tr>
<td valign="top" width="200"><h3>[Z:Channel_Name]</h3><ul>[Z:Simple_ClassList]</ul></td>
<td valign="top"><h2>[Z:Simple_Title]</h2>
<div>[Z:Simple_Content]</div>
<ul>[Z:Simple_List(1,0)]<li><a href="[Z:Simple_Url]">[Z:Simple_Title]</a></li>[/Z:Simple_List]</ul></td>
</tr></table>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '文章频道', '文章频道首页', 3, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Channel_Name]</h2>
<ul>[Z:Class_List(0,channel,0,ClassSort,20,)]<li><a href="[Z:Class_Url]">[Z:Class_Name]</a></li>[/Z:Class_List]</ul>
<ul>[Z:ArticleLoopPage(0,20,40,...,all,ArticleID desc)]<li>[<a href="[Z:Article_ClassUrl]">[Z:Article_ClassName]</a>] <a href="[Z:Article_Url]">[Z:Article_Title]</a> [Z:Article_Elite] ([Z:Article_Year]-[Z:Article_Month]-[Z:Article_Day])</li>[/Z:ArticleLoopPage]</ul>
<p>共[Z:RecordCount]条 每页[Z:PageSize]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage] [Z:DropDownList]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '文章列表', '文章分类列表', 4, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Class_Name]</h2>
<p>[Z:Class_Content]</p>
<ul>[Z:Class_List(0,0,0,ClassSort,20,)]<li><a href="[Z:Class_Url]">[Z:Class_Name]</a></li>[/Z:Class_List]</ul>
<ul>[Z:ArticleLoopPage(AllClass,20,40,...,all,ArticleID desc)]<li><a href="[Z:Article_Url]">[Z:Article_Title]</a> [Z:Article_Elite] ([Z:Article_Year]-[Z:Article_Month]-[Z:Article_Day])</li>[/Z:ArticleLoopPage]</ul>
<p>共[Z:RecordCount]条 每页[Z:PageSize]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage] [Z:DropDownList]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '文章内容', '文章内容页', 5, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Article_Title]</h2>
<h3>[Z:Article_SubTitle]</h3>
<p>作者：[Z:Article_Author] 来源：[Z:Article_CopyFrom] 时间：[Z:Article_AddTime] 点击：[Z:Article_Hits] 分类：<a href="[Z:Article_ClassUrl]">[Z:Article_ClassName]</a> [Z:Article_Elite]</p>
<div>[Z:Article_Content]</div>
<p>上一篇：[Z:Article_Prev]<br>下一篇：[Z:Article_Next]</p>
<h3>最新文章</h3>
<ul>[Z:ArticleLoop(0,0,5,30,...,all,ArticleID desc)]<li><a href="[Z:Article_Url]">[Z:Article_Title]</a></li>[/Z:ArticleLoop]</ul>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '产品频道', '产品频道首页', 6, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Channel_Name]</h2>
<ul>[Z:Class_List(0,channel,0,ClassSort,20,)]<li><a href="[Z:Class_Url]">[Z:Class_Name]</a></li>[/Z:Class_List]</ul>
<ul>[Z:ProductLoopPage(0,12,20,...,all,ProductID desc)]<li><a href="[Z:Product_Url]"><img src="[Z:Product_PicUrl]" width="120" alt="[Z:Product_Name]"></a><br><a href="[Z:Product_Url]">[Z:Product_Name]</a> [Z:Product_Elite] [<a href="[Z:Product_ClassUrl]">[Z:Product_ClassName]</a>] 价格：[Z:Product_Price] <a href="[Z:Product_OrderUrl]" target="_blank">订购</a></li>[/Z:ProductLoopPage]</ul>
<p>共[Z:RecordCount]条 每页[Z:PageSize]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage] [Z:DropDownList]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '产品列表', '产品分类列表', 7, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Class_Name]</h2>
<p>[Z:Class_Content]</p>
<ul>[Z:Class_List(0,0,0,ClassSort,20,)]<li><a href="[Z:Class_Url]">[Z:Class_Name]</a></li>[/Z:Class_List]</ul>
<ul>[Z:ProductLoopPage(AllClass,12,20,...,all,ProductID desc)]<li><a href="[Z:Product_Url]"><img src="[Z:Product_PicUrl]" width="120" alt="[Z:Product_Name]"></a><br><a href="[Z:Product_Url]">[Z:Product_Name]</a> [Z:Product_Elite] 价格：[Z:Product_Price] <a href="[Z:Product_OrderUrl]" target="_blank">订购</a></li>[/Z:ProductLoopPage]</ul>
<p>共[Z:RecordCount]条 每页[Z:PageSize]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage] [Z:DropDownList]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '产品内容', '产品内容页', 8, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>[Z:Product_Name] [Z:Product_Elite]</h2>
<p><img src="[Z:Product_PicUrl]" width="300" alt="[Z:Product_Name]"></p>
<p>编号：[Z:Product_No] 分类：<a href="[Z:Product_ClassUrl]">[Z:Product_ClassName]</a> 价格：[Z:Product_Price] 单位：[Z:Product_Units] 点击：[Z:Product_Hits] 时间：[Z:Product_AddTime]</p>
<p><a href="[Z:Product_ShopUrl]" target="_blank">订购此产品</a></p>
<div>[Z:Product_Content]</div>
<p>上一个：[Z:Product_Prev]<br>下一个：[Z:Product_Next]</p>
<h3>最新产品</h3>
<ul>[Z:ProductLoop(0,0,5,20,...,all,ProductID desc)]<li><a href="[Z:Product_Url]">[Z:Product_Name]</a></li>[/Z:ProductLoop]</ul>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '友情链接', '友情链接页', 9, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>文字链接</h2>
<ul>[Z:LinkLoopPage(20,text,true,both,OrderID)]<li><a href="[Z:Link_Url]" target="_blank">[Z:Link_Name]</a> [Z:Link_Intro]</li>[/Z:LinkLoopPage]</ul>
<p>共[Z:RecordCount]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage]</p>
<h2>LOGO链接</h2>
<p>[Z:LinkLoop(0,logo,true,both,OrderID)]<a href="[Z:Link_Url]" target="_blank"><img src="[Z:Link_LogoUrl]" alt="[Z:Link_Name]" width="88" height="31" border="0"></a> [/Z:LinkLoop]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '留言本', '查看留言', 10, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<p><a href="Write.aspx">发表留言</a></p>
[Z:BookLoopPage(10,true,both,0,,GuestBookID desc)]<table border="1" width="100%">
<tr><td><b>[Z:Book_Title]</b> 留言人：[Z:Book_UserName] 性别：[Z:Book_Sex] 时间：[Z:Book_Time]</td></tr>
<tr><td>[Z:Book_Content]</td></tr>
<tr><td>回复：[Z:Book_ReplyContent] [Z:Book_ReplyUserName] [Z:Book_ReplyTime]</td></tr>
</table>
[/Z:BookLoopPage]
<p>共[Z:RecordCount]条 第[Z:CurrentPage]/[Z:PageCount]页 [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage]</p>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '发表留言', '发表留言页', 11, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
[Z:Book_Post]<h2>发表留言</h2>
[Z:Book_PostForm]<table>
<tr><td>标题：</td><td>[Z:Book_Post_Title]</td></tr>
<tr><td>姓名：</td><td>[Z:Book_Post_UserName]</td></tr>
<tr><td>性别：</td><td>[Z:Book_Post_Sex]</td></tr>
<tr><td>QQ：</td><td>[Z:Book_Post_QQ]</td></tr>
<tr><td>Email：</td><td>[Z:Book_Post_Email]</td></tr>
<tr><td>电话：</td><td>[Z:Book_Post_Tel]</td></tr>
<tr><td>手机：</td><td>[Z:Book_Post_Phone]</td></tr>
<tr><td>内容：</td><td>[Z:Book_Post_Content]</td></tr>
<tr><td></td><td>[Z:Book_Post_Submit] [Z:Book_Post_Reset]</td></tr>
</table>[/Z:Book_PostForm][/Z:Book_Post]
[Z:Book_Success]<p>留言发表成功，管理员审核后显示。<a href="GuestBook.aspx">返回留言本</a></p>[/Z:Book_Success]
[Z:Book_Err]<p>发表留言出错：</p><ul>[Z:Book_ErrContent]</ul><p><a href="javascript:history.back();">返回</a></p>[/Z:Book_Err]
<h3>最新留言</h3>
<ul>[Z:BookLoop(5,true,both,30,...,GuestBookID desc)]<li>[Z:Book_Title] - [Z:Book_UserName]</li>[/Z:BookLoop]</ul>
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '订单查询', '订单查询页', 12, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
[Z:Order_Post]<h2>订单查询</h2>
[Z:Order_PostForm]<p>收货人：[Z:Order_Post_UserName] 密码：[Z:Order_Post_PassWord] [Z:Order_Post_Submit] [Z:Order_Post_Reset]</p>[/Z:Order_PostForm][/Z:Order_Post]
[Z:Order_Err]<p>查询订单出错：</p><ul>[Z:Order_ErrContent]</ul><p><a href="Order.aspx">重新查询</a></p>[/Z:Order_Err]
[Z:Order_Success]<h2>你的订单</h2>
<table border="1"><tr><th>订单号</th><th>收货人</th><th>下单时间</th><th>状态</th><th>处理说明</th><th>处理时间</th><th></th></tr>
[Z:OrderResultLoopPage(10,OrderID desc)]<tr><td>[Z:Order_ID]</td><td>[Z:Order_UserName]</td><td>[Z:Order_Time]</td><td>[Z:Order_State]</td><td>[Z:Order_StateContent]</td><td>[Z:Order_StateTime]</td><td><a href="[Z:Order_Url]">查看</a></td></tr>[/Z:OrderResultLoopPage]
</table>
<p>共[Z:RecordCount]条 第[Z:CurrentPage]/[Z:PageCount]页</p>[/Z:Order_Success]
[Z:User_Foot]');
INSERT INTO Template(ChannelID, ProjectID, TemplateName, Intro, Type, TemplateURL, IsDefault, AddTime, TemplateContent) VALUES(0, 1, '查看订单', '订单浏览页', 13, '', 1, '2009-04-05 12:00:00', '[Z:User_Head]
<h2>订单 [Z:Order_ID]</h2>
<p>收货人：[Z:Order_UserName]<br>地址：[Z:Order_Address] 邮编：[Z:Order_Zip]<br>电话：[Z:Order_Tel] 手机：[Z:Order_Phone] Email：[Z:Order_Email]<br>送货方式：[Z:Order_Way]<br>备注：[Z:Order_Content]<br>下单时间：[Z:Order_Time] IP：[Z:Order_IP]</p>
<table border="1"><tr><th>产品</th><th>单价</th><th>数量</th><th>小计</th></tr>
[Z:OrderItemLoop]<tr><td><a href="[Z:Product_Url]">[Z:Product_Name]</a></td><td>[Z:Product_Price]</td><td>[Z:Product_Number]</td><td>[Z:Product_Total]</td></tr>[/Z:OrderItemLoop]
</table>
<p>总金额：[Z:Order_Total]</p>
<p>状态：[Z:Order_State] 处理人：[Z:Order_StateUserName] 处理时间：[Z:Order_StateTime] 处理说明：[Z:Order_StateContent]</p>
<p><a href="Order.aspx">返回订单查询</a></p>
[Z:User_Foot]');
UPDATE Template SET TemplateContent = replace(replace(replace(replace(TemplateContent, '&', '&amp;'), '<', '&lt;'), '>', '&gt;'), '"', '&quot;');
