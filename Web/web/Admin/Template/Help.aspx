<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Template_Help" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>标签帮助</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
<table width="100%" cellspacing="1">
<tr><td colspan="2" class="title">模板标签说明</td></tr>
<tr><td class="td" width="160">模板类型</td><td class="td">1 首页(Default.aspx)，2 单页(Simple.aspx)，3/4/5 文章频道/列表/内容(Article.aspx、ShowArticle.aspx)，6/7/8 产品频道/列表/内容(Product.aspx、ShowProduct.aspx)，9 友情链接，10 留言本，11 发表留言，12 订单查询，13 查看订单。频道模板找不到本频道的就用同类型的默认模板。</td></tr>
<tr><td class="td">系统标签</td><td class="td">[Z:SiteTitle] [Z:SiteIntro] [Z:SiteUrl] [Z:SitePath] [Z:SiteLogo] [Z:SiteBanner] [Z:CopyRight] [Z:QQ1] [Z:QQ2] [Z:Email] [Z:Tel] [Z:Fax] [Z:Phone] [Z:Address] [Z:PageNav] 当前位置 [Z:PageTitle] 页面标题 [Z:SiteMetaKey] [Z:SiteMetaDescription]；方案：[Z:ProjectPath] [Z:ProjectName] [Z:ProjectIntro]</td></tr>
<tr><td class="td">自定义标签</td><td class="td">[Z:User_名称] 换成“标签管理”中该标签的内容（先于其他标签替换，内容里可以再用标签）。[Z:SQL(SELECT语句,每组条数,分组间插入的HTML)]…[Z:Field(字段名,长度,截断后缀)]…[/Z:SQL]（SELECT语句中不能有逗号）。</td></tr>
<tr><td class="td">频道、分类</td><td class="td">[Z:Channel_List(频道类型0全部,条数0不限,排序字段,名称长度,后缀)]…[/Z:Channel_List]，内用 [Z:Channel_ID] [Z:Channel_Name] [Z:Channel_ItemName] [Z:Channel_Url] [Z:Channel_Target] [Z:Channel_Intro]；当前频道：[Z:Channel_Name] [Z:Channel_Url] [Z:Channel_Intro] [Z:ChannelKey]。<br />
[Z:Class_List(频道ID 0为当前,上级：channel顶级/0当前分类/分类ID,1含下级,排序字段,名称长度,后缀)]…[/Z:Class_List]，内用 [Z:Class_ID] [Z:Class_Name] [Z:Class_Url] [Z:Class_Content] [Z:Class_ImageUrl]；当前分类同名标签及 [Z:ClassKey]。</td></tr>
<tr><td class="td">文章</td><td class="td">[Z:ArticleLoop(频道ID 0为当前,分类ID 0全部 可写1|2,条数,标题长度,后缀,all/Elite/Index,排序)]…[/Z:ArticleLoop]；分页列表 [Z:ArticleLoopPage(0当前/AllClass/分类ID,每页条数,标题长度,后缀,all/Elite/Index,排序)]…[/Z:ArticleLoopPage]。<br />
内用 [Z:Article_Title] [Z:Article_Url] [Z:Article_ClassName] [Z:Article_ClassUrl] [Z:Article_SubTitle] [Z:Article_Author] [Z:Article_Editor] [Z:Article_CopyFrom] [Z:Article_Hits] [Z:Article_AddTime] [Z:Article_Year] [Z:Article_Month] [Z:Article_Day] [Z:Article_Elite] [Z:Article_Intro] [Z:Article_Content] [Z:Article_PicUrl]；内容页另有 [Z:Article_Prev] [Z:Article_Next] [Z:ArticleKey]。</td></tr>
<tr><td class="td">产品</td><td class="td">[Z:ProductLoop(…同文章…)]…[/Z:ProductLoop]，[Z:ProductLoopPage(…同文章…)]…[/Z:ProductLoopPage]。内用 [Z:Product_Name] [Z:Product_Url] [Z:Product_ClassName] [Z:Product_ClassUrl] [Z:Product_Price] [Z:Product_Units] [Z:Product_KeyWords] [Z:Product_Hits] [Z:Product_AddTime] [Z:Product_Year] [Z:Product_Month] [Z:Product_Day] [Z:Product_Elite] [Z:Product_Intro] [Z:Product_Content] [Z:Product_PicUrl] [Z:Product_DB1] [Z:Product_DB2] [Z:Product_DB3] [Z:Product_OrderUrl] 订购；内容页另有 [Z:Product_No] [Z:Product_ShopUrl] [Z:Product_Prev] [Z:Product_Next] [Z:ProductKey]。</td></tr>
<tr><td class="td">分页</td><td class="td">带 Page 的循环之后可用 [Z:RecordCount] [Z:PageSize] [Z:PageCount] [Z:CurrentPage] [Z:FirstPage] [Z:PrevPage] [Z:NextPage] [Z:LastPage] [Z:DropDownList]。</td></tr>
<tr><td class="td">单页</td><td class="td">[Z:Simple_Title] [Z:Simple_Content] [Z:Simple_Url] [Z:Simple_ID] [Z:SimpleKey]；[Z:Simple_ClassList] 本频道顶级单页菜单；[Z:Simple_List(1当前单页的下级/0顶级,频道ID 0为当前)]…[/Z:Simple_List]。</td></tr>
<tr><td class="td">留言</td><td class="td">[Z:BookLoop(条数,true/false/both 审核,true/false/both 有内容,标题长度,后缀,排序)]…[/Z:BookLoop]，[Z:BookLoopPage(同上)]…[/Z:BookLoopPage]。内用 [Z:Book_Title] [Z:Book_UserName] [Z:Book_Sex] [Z:Book_QQ] [Z:Book_Email] [Z:Book_Tel] [Z:Book_Phone] [Z:Book_Content] [Z:Book_AddTime]（分页中为 [Z:Book_Time]） [Z:Book_isChecked] [Z:Book_ReplyContent] [Z:Book_ReplyUserName] [Z:Book_ReplyTime]。<br />
发表留言：[Z:Book_Post]…[/Z:Book_Post] 表单时显示，[Z:Book_Success]…[/Z:Book_Success] 成功后，[Z:Book_Err]…[Z:Book_ErrContent]…[/Z:Book_Err] 出错时；表单 [Z:Book_PostForm]…[/Z:Book_PostForm] 内用 [Z:Book_Post_Title] [Z:Book_Post_UserName] [Z:Book_Post_Sex] [Z:Book_Post_QQ] [Z:Book_Post_Email] [Z:Book_Post_Tel] [Z:Book_Post_Phone] [Z:Book_Post_Content] [Z:Book_Post_Submit] [Z:Book_Post_Reset]。</td></tr>
<tr><td class="td">友情链接</td><td class="td">[Z:LinkLoop(条数,text/logo/both,true/false/both 显示,true/false/both 首页,排序)]…[/Z:LinkLoop]，[Z:LinkLoopPage(同上)]…[/Z:LinkLoopPage]。内用 [Z:Link_Name] [Z:Link_Url] [Z:Link_LogoUrl] [Z:Link_Intro] [Z:Link_UserName] [Z:Link_AddTime]。</td></tr>
<tr><td class="td">订单</td><td class="td">查询页：[Z:Order_Post]…[/Z:Order_Post]，[Z:Order_Success]…[/Z:Order_Success]，[Z:Order_Err]…[Z:Order_ErrContent]…[/Z:Order_Err]；表单 [Z:Order_PostForm]…[/Z:Order_PostForm] 内用 [Z:Order_Post_UserName] [Z:Order_Post_PassWord] [Z:Order_Post_Submit] [Z:Order_Post_Reset]；查询结果 [Z:OrderResultLoopPage(每页条数,排序)]…[/Z:OrderResultLoopPage]（须放在 [Z:Order_Success] 中）。<br />
内用 [Z:Order_ID] [Z:Order_Url] [Z:Order_UserName] [Z:Order_Address] [Z:Order_Zip] [Z:Order_Tel] [Z:Order_Phone] [Z:Order_Email] [Z:Order_Way] [Z:Order_Content] [Z:Order_IP] [Z:Order_Time] [Z:Order_State] [Z:Order_StateUserName] [Z:Order_StateContent] [Z:Order_StateTime]；查看订单页另有 [Z:Order_Total] 和 [Z:OrderItemLoop]…[/Z:OrderItemLoop]（[Z:Product_Name] [Z:Product_Url] [Z:Product_Price] [Z:Product_Number] [Z:Product_Total]）。</td></tr>
<tr><td class="td">说明</td><td class="td">循环标签的参数个数不对时显示“参数不正确”；排序等参数直接写进SQL（SQLite语法），参数中不能有逗号。</td></tr>
</table>
</body>
</html>
