/*
 * Plain record of public fields in which IsDefault is an int, not a bool.
 */
namespace Z_Model
{
    public class Project
    {
        public int ProjectID;
        public string ProjectName;
        public string Intro;
        public string ProjectPath;
        public int IsDefault;
    }
}
