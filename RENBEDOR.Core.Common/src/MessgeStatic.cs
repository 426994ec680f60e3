/*
 * Holds user-facing result messages as Chinese string constants, each a success and failure pair,
 * for a general outcome and for save, insert, update, delete, handle, operate, execute and export.
 * Because they are const, each value is copied into calling assemblies at compile time, so
 * changing a message means rebuilding those callers.
 */
namespace RENBEDOR.Core.Common
{
    public class MessgeStatic
    {
        //请求处理结果状态
        public const string success = "成功";   //成功
        public const string fail = "失败";      //失败

        public const string saveSuccess = "保存成功";   //成功
        public const string saveFail = "保存失败";      //失败


        public const string insertSuccess = "添加成功";   //成功
        public const string insertFail = "添加失败";      //失败

        public const string updateSuccess = "修改成功";   //成功
        public const string updateFail = "修改失败";      //失败


        public const string deleteSuccess = "删除成功";   //成功
        public const string deleteFail = "删除失败";      //失败


        public const string handleSuccess = "处理成功";   //成功
        public const string handleFail = "处理失败";      //失败


        public const string operateSuccess = "操作成功";   //成功
        public const string operateFail = "操作失败";      //失败

        public const string executeSuccess = "执行成功";   //成功
        public const string executeFail = "执行失败";      //失败


        public const string exportSuccess = "导出成功";   //成功
        public const string exportFail = "导出失败";      //失败

    }
}
