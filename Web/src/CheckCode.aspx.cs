/*
 * Serves a four-digit numeric captcha. The digits come from a cryptographic random generator and
 * are stored in Session["CheckCode"] before drawing. They are then rendered into a GIF that
 * replaces the page output.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class A_CheckCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Common.Inc.nocache();
        CreateCheckCodeImage(GenerateCheckCode());
    }

    // 生成验证码
    private string GenerateCheckCode()
    {
        string checkCode = String.Empty;
        byte[] buffer = new byte[4];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            for (int i = 0; i < 4; i++)
            {
                random.GetBytes(buffer);
                // Masking with int.MaxValue clears the sign bit so the modulo is never negative.
                // For example, 1234567 yields the digit 7.
                int number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                char code = (char)('0' + number % 10);
                checkCode += code.ToString();
            }
        Session["CheckCode"] = checkCode;
        return checkCode;
    }

    //画出验证码的图像
    private void CreateCheckCodeImage(string checkCode)
    {
        if (checkCode == null || checkCode.Trim() == String.Empty)
            return;
        // Width is 12.5 pixels per character, rounded up, so four digits give a 50 by 22 image.
        System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling((checkCode.Length * 12.5)), 22);
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
        try
        {
            //清空图片背景色 
            g.Clear(System.Drawing.Color.White);
           
            // Draws the text at (2,2) with a blue-to-dark-red gradient spanning the image. The
            // border then stops at Width - 1 and Height - 1 so its far edges stay inside the
            // bitmap.
            using (System.Drawing.Font font = new System.Drawing.Font("Verdana", 12, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)))
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Color.Blue, System.Drawing.Color.DarkRed, 1.2f, true))
                g.DrawString(checkCode, font, brush, 2, 2);
            //画图片的边框线 
            using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Blue))
                g.DrawRectangle(pen, 0, 0, image.Width - 1, image.Height - 1);

            //保存图片数据
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);

                //输出图片流
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                Response.BinaryWrite(stream.ToArray());
            }
        }
        finally
        {
            // Disposing here frees the bitmap and graphics even when drawing or saving throws.
            g.Dispose();
            image.Dispose();
        }
    }
}
