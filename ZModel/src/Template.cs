/*
 * Template record made only of public fields. ProjectID ties it to a Project by number alone, and
 * nothing enforces that link.
 */
namespace Z_Model
{
    using System;

    public class Template
    {
        public int ChannelID;
        public System.DateTime AddTime;
        public int TemplateID;
        public string TemplateName;
        public string TemplateContent;
        public int ProjectID;
        public int Type;
        public string TemplateUrl;
        public int IsDefault;
        public string intro;
    }
}
