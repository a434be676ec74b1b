/*
 * Provides an image upload widget that a host page configures through its properties before the
 * first load. On first load the widget shows the stored image path in PicUrl and offers only
 * Button4. Button4 deletes the file named in PicUrl and reveals the file picker and Button3.
 * Button3 checks the browser-reported MIME type, the extension and the size against InceptMaxFile.
 * It then saves the file under SitePath + "UploadFiles/" plus an optional subfolder, using a
 * unique name prefix. The saved virtual path goes back into a read-only PicUrl, where the host can
 * read it.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class Admin_ImgUpload : System.Web.UI.UserControl
{
    //【upfilePath】上传文件的保存目录
    private string _upfilePath;
    //【oldfilePath】此前已存在的文件的路径
    private string _oldfilePath;
    //【upname】上传文件的功能描述名称
    private string _upname;
    //【intro】文件上传的介绍
    private string _intro;
    //【InceptFileType】接受的文件类型，请以*.gif|*.png|*.jpg等形式给出，多个文件类型以“|”隔开
    private string _inceptFileType;
    //【InceptMaxFile】设置可允许上传的图片大小，以KB为单位
    private int _inceptMaxFile;
    /// <summary>
    /// Read once per control instance from AppSettings. The setting must exist, because calling
    /// ToString on the null returned for a missing key throws. With "/" the upload root becomes
    /// "/UploadFiles/".
    /// </summary>
    protected string SitePath = System.Configuration.ConfigurationManager.AppSettings["SitePath"].ToString();//取站点路径
    /// <summary>
    /// A null or empty value saves files directly in the UploadFiles folder. Otherwise the value
    /// becomes one extra path segment.
    /// </summary>
    public string upfilePath
    {
        set { _upfilePath = value; }
        get { return _upfilePath; }

    }
    public string oldfilePath
    {
        set { _oldfilePath = value; }
        get { return _oldfilePath; }
    }
    public string upname
    {
        set { _upname = value; }
        get { return _upname; }
    }
    public string intro
    {
        set { _intro = value; }
        get { return _intro; }
    }
    public string InceptFileType
    {
        set { _inceptFileType = value; }
        get { return _inceptFileType; }
    }
    /// <summary>
    /// Given in kilobytes and compared as InceptMaxFile * 1024 bytes, so 200 allows up to 204800
    /// bytes. The default of 0 rejects any non-empty file.
    /// </summary>
    public int InceptMaxFile
    {
        set { _inceptMaxFile = value; }
        get { return _inceptMaxFile; }
    }
    /// <summary>
    /// The host's property values are copied into the controls only on the first load. Values set
    /// after that have no effect on the displayed text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            eupname.Text = upname;
            eintro.Text = intro;
            // Starts with the picker and Button3 hidden, so the user must click Button4 before a
            // file can be chosen.
            FileUpload1.Visible = false;
            Button3.Visible = false;
            PicUrl.Text = oldfilePath;
            Button4.Text = "点此上传文件";//重写上传按钮附上文字
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            string newFilePath;
            // Both tests must pass after lowercasing. "photo.JPG" sent as "image/jpeg" is
            // accepted, but "a.gif" sent as "text/plain" is rejected even though its extension
            // matches.
            string contentType = FileUpload1.PostedFile.ContentType.ToLower();//判断上传文件的类型 
            string fileExt = Path.GetExtension(FileUpload1.FileName).ToLower();

            //筛选的上传文件的图片格式
            if ((contentType != "image/gif" && contentType != "image/pjpeg" && contentType != "image/jpeg" && contentType != "image/x-png" && contentType != "image/png" && contentType != "image/bmp") || !IsImageExtension(fileExt))
            {
                eUpload.Text = "*只允许上传jpg,gif,png,bmp类型的图片";
                // On rejection PicUrl is cleared and made editable, and the picker stays visible
                // for another try.
                PicUrl.Text = "";
                PicUrl.ReadOnly = false;
                Button4.Visible = false;
                Button3.Visible = true;
                FileUpload1.Visible = true;
            }
            //限制图片文件的大小
            else if (FileUpload1.PostedFile.ContentLength > InceptMaxFile * 1024)
            {
                eUpload.Text = "*上传文件的大小请控制在" + InceptMaxFile + "KB以内";
                PicUrl.Text = "";
                PicUrl.ReadOnly = false;
                Button4.Visible = false;
                Button3.Visible = true;
                FileUpload1.Visible = true;
            }
            else
            {
                //上传文件的保存路径
                newFilePath = SitePath + "UploadFiles/";
                // The subfolder is appended and the folder is created before the name prefix is
                // added, so only the directory part goes to Directory.CreateDirectory.
                if (!string.IsNullOrEmpty(upfilePath))
                {
                    newFilePath += upfilePath + "/";
                }
                if (!Directory.Exists(Server.MapPath(newFilePath)))
                    Directory.CreateDirectory(Server.MapPath(newFilePath));
                // The name prefix is a yyyyMMddHHmmss timestamp followed by the value of
                // Z_Common.Inc.RndNum(4). The client's original file name is appended after it.
                newFilePath += System.DateTime.Now.ToString("yyyyMMddHHmmss");
                newFilePath += Z_Common.Inc.RndNum(4);
                bool isOk = false;
                // While prefix + file name already exists, a "1" is appended to the prefix. If P +
                // "a.jpg" exists, the name becomes P1a.jpg, then P11a.jpg, and so on until a free
                // name is found.
                do
                {
                    if (System.IO.File.Exists(Server.MapPath(newFilePath + FileUpload1.FileName)))
                        newFilePath += 1;
                    else
                        isOk = true;
                } while (!isOk);
                FileUpload1.SaveAs(Server.MapPath(newFilePath + FileUpload1.FileName));
                Z_BLL.Log.insertLog("上传文件 " + newFilePath + FileUpload1.FileName, 3);
                // PicUrl holds the virtual path, not the mapped disk path, and is locked so the
                // stored value matches the saved file.
                PicUrl.Text = newFilePath + FileUpload1.FileName;
                PicUrl.ReadOnly = true; 
                Button3.Visible = false;
                FileUpload1.Visible = false;
                eUpload.Text = "上传成功，无需手动修改图片地址";
                Button4.Text = "重新上传";
                Button4.Visible = true;
            }
        }
        else
        {
            eUpload.Text = "请先选者需要上传的文件";
            eintro.Text = "请先从下方选者文件后点上传按钮";
            PicUrl.Text = "";
            PicUrl.ReadOnly = false;
            Button4.Visible = false;
            Button3.Visible = true;
            FileUpload1.Visible = true;
        }
    }
    /// <summary>
    /// Expects a lowercase extension that includes the dot, as Path.GetExtension returns it. A file
    /// with no extension yields "", which returns false.
    /// </summary>
    private static bool IsImageExtension(string ext)
    {
        return ext == ".jpg" || ext == ".jpeg" || ext == ".gif" || ext == ".png" || ext == ".bmp";
    }
    /// <summary>
    /// On the first click PicUrl still holds oldfilePath, so the previously stored image is removed
    /// before a new one is chosen. The widget then returns to the picker state.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        //删除上传目录之内的本地文件（http://形式的除外）
        Z_Common.Inc.DelPicUrl(PicUrl.Text.Trim());
        PicUrl.Text = "";
        PicUrl.ReadOnly = false;
        eUpload.Text = "";
        Button4.Visible = false;
        Button3.Visible = true;
        FileUpload1.Visible = true;
    }
}
