/*
 * Defines note category keys whose values repeat the constant name without its paramType_ prefix;
 * for example, paramType_SQL is "SQL".
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class ParamNoteEntity
    {
        public const string paramType_YearFail = "YearFail";

        public const string paramType_Program = "Program";

        public const string paramType_ElseNote = "ElseNote";

        public const string paramType_Code = "Code";

        public const string paramType_CSS = "CSS";

        public const string paramType_SQL = "SQL";

        /// <summary>
        /// A prefix test such as StartsWith("SQL") matches both this and paramType_SQL; only an
        /// exact comparison tells them apart.
        /// </summary>
        public const string paramType_SQLTool = "SQLTool";

        public const string paramType_APP = "APP";

        public const string paramType_WeiXinMini = "WeiXinMini";

        public const string paramType_Uniapp = "Uniapp";

        public const string paramType_ImportNumber = "ImportNumber";
    }
}
