/*
 * Bundles file-search arguments: a root directory, single and listed search patterns, skip
 * patterns, a path list, and a nullable DeleteQueue flag that can be null, true or false.
 */
using System.Collections.Generic;

namespace RENBEDOR.Core.Entity
{
    public class FileParam
    {
        public string RootDirPath { get; set; }
        public string FilePath { get; set; }
        public string SearchPattern { get; set; }
        public List<string> SearchPatternList { get; set; }
        public List<string> SkipPatternList { get; set; }

        public List<string> FilePathList { get; set; }


        public bool? DeleteQueue { get; set; }
    }
}
