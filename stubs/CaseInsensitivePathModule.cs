// Stand-in for IIS, which maps a URL to its file without regard to letter case; the code's links
// rely on that (news/newsadd.aspx for News/NewsAdd.aspx). On BeginRequest a path that does not
// exist is rewritten to the entry that matches it case-insensitively, segment by segment.
using System;
using System.IO;
using System.Web;

public class CaseInsensitivePathModule : IHttpModule
{
    public void Init(HttpApplication app)
    {
        app.BeginRequest += delegate
        {
            HttpContext context = app.Context;
            string path = context.Request.FilePath;
            string root = context.Request.PhysicalApplicationPath;
            if (File.Exists(context.Request.PhysicalPath) || Directory.Exists(context.Request.PhysicalPath))
                return;
            string appPath = context.Request.ApplicationPath.TrimEnd('/');
            string found = root;
            foreach (string segment in path.Substring(appPath.Length).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string match = null;
                if (Directory.Exists(found))
                    foreach (string entry in Directory.GetFileSystemEntries(found))
                        if (string.Equals(Path.GetFileName(entry), segment, StringComparison.OrdinalIgnoreCase))
                            match = entry;
                if (match == null)
                    return;
                found = match;
            }
            context.RewritePath(appPath + "/" + found.Substring(root.Length).TrimStart('/').Replace('\\', '/') + (path.EndsWith("/") ? "/" : ""), context.Request.PathInfo, context.Request.QueryString.ToString());
        };
    }

    public void Dispose() { }
}
