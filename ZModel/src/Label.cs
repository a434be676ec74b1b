/*
 * Declares two records made of public fields with no logic. A Label points to its class only by
 * the int ClassID.
 */
namespace Z_Model
{
    using System;
    public class LabelClass
    {
        public string ClassName;
        public string ClassIntro;
    }
    public class Label
    {
        public string LabelName;
        public string LabelContent;
        public int ClassID;
        public int Sort;
        public System.DateTime AddTime;
        public string Intro;
    }
}
