using RENBEDOR.Service.WELREDEX;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Web;

namespace WebApi_Ashx
{
    /// <summary>
    /// ESC接口
    /// </summary>
    public class WelredexHandler : BaseHandler
    {
        String connName = "WelredexDB";

        /// <summary>
        /// 接口方法分发
        /// </summary>
        /// <param name="context"></param>
        public override void ProcessRequest(HttpContext context)
        {
            // Every exception from the base dispatch, including those thrown inside the service
            // calls below, ends here, so callers only ever see one fixed failure message and
            // cannot tell causes apart.
            try
            {
                base.ProcessRequest(context);
            }
            catch (Exception)
            {
                // The exception is discarded without being logged or passed on. Anything that must
                // survive a failure has to be recorded before it is thrown.
                ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// 取白名单函数列表
        /// </summary>
        /// <returns></returns>
        public override List<string> GetWhiteFunctionList()
        {
            // A new list is built on every call. Entries are plain strings, so renaming a method
            // does not update them. What the list permits is decided by the base class.
            return new List<string>()
            {
                "UploadFile",  //上传文件
            };
        }

        #region 基础管理-人员管理
        /// <summary>
        /// 编辑人员(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateUser(HttpContext context, JObject jsonObj)
        {
            // This handler writes nothing itself, so the response comes from the service call. All
            // endpoints below follow the same pattern and keep the (HttpContext, JObject)
            // signature.
            WelredexUserService.GetInstance().UpdateUser(context, jsonObj);
        }

        /// <summary>
        /// 更新用户密码
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateUserPassword(HttpContext context, JObject jsonObj)
        {
            WelredexUserService.GetInstance().UpdateUserPassword(context, jsonObj);
        }

        /// <summary>
        /// 获取人员列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUserList(HttpContext context, JObject jsonObj)
        {
            WelredexUserService.GetInstance().GetUserList(context, jsonObj);
        }

        /// <summary>
        /// 删除人员信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveUser(HttpContext context, JObject jsonObj)
        {
            WelredexUserService.GetInstance().RemoveUser(context, jsonObj);
        }
        #endregion

        #region 基础管理-机构管理
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateArea(HttpContext context, JObject jsonObj)
        {
            WelredexAreaService.GetInstance().UpdateArea(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetAreaList(HttpContext context, JObject jsonObj)
        {
            WelredexAreaService.GetInstance().GetAreaList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveArea(HttpContext context, JObject jsonObj)
        {
            WelredexAreaService.GetInstance().RemoveArea(context, jsonObj);
        }
        #endregion

        #region 进度管理-状态跟踪类别
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateStatusFollow(HttpContext context, JObject jsonObj)
        {
            WelredexStatusFollowService.GetInstance().UpdateStatusFollow(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetStatusFollowList(HttpContext context, JObject jsonObj)
        {
            WelredexStatusFollowService.GetInstance().GetStatusFollowList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveStatusFollow(HttpContext context, JObject jsonObj)
        {
            WelredexStatusFollowService.GetInstance().RemoveStatusFollow(context, jsonObj);
        }
        #endregion

        #region 进度管理-状态大类
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateStatusMain(HttpContext context, JObject jsonObj)
        {
            WelredexStatusMainService.GetInstance().UpdateStatusMain(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetStatusMainList(HttpContext context, JObject jsonObj)
        {
            WelredexStatusMainService.GetInstance().GetStatusMainList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveStatusMain(HttpContext context, JObject jsonObj)
        {
            WelredexStatusMainService.GetInstance().RemoveStatusMain(context, jsonObj);
        }
        #endregion

        #region 进度管理-桥型管理
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateBridgeType(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeTypeService.GetInstance().UpdateBridgeType(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetBridgeTypeList(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeTypeService.GetInstance().GetBridgeTypeList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveBridgeType(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeTypeService.GetInstance().RemoveBridgeType(context, jsonObj);
        }
        #endregion

        #region 进度管理-桥型种类
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateBridgeKind(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeKindService.GetInstance().UpdateBridgeKind(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetBridgeKindList(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeKindService.GetInstance().GetBridgeKindList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveBridgeKind(HttpContext context, JObject jsonObj)
        {
            WelredexBridgeKindService.GetInstance().RemoveBridgeKind(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-方案联系情况
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetProRecordList(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordService.GetInstance().GetProRecordList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateProRecord(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordService.GetInstance().UpdateProRecord(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveProRecord(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordService.GetInstance().RemoveProRecord(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-设计院管理
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCompanyList(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyService.GetInstance().GetCompanyList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateCompany(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyService.GetInstance().UpdateCompany(context, jsonObj);
        }

        /// <summary>
        /// 检查是否存在重名情况
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void CheckRepeatCompany(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyService.GetInstance().CheckRepeatCompany(context, jsonObj);
        }

        /// <summary>
        /// 合并设计院
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void MergeCompany(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyService.GetInstance().MergeCompany(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveCompany(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyService.GetInstance().RemoveCompany(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-设计院与经办人
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCompanyUserList(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyUserService.GetInstance().GetCompanyUserList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateCompanyUser(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyUserService.GetInstance().UpdateCompanyUser(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveCompanyUser(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyUserService.GetInstance().RemoveCompanyUser(context, jsonObj);
        }

        /// <summary>
        /// 设计院对度对人-拓展
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateCompanyUserEx(HttpContext context, JObject jsonObj)
        {
            // This one goes to WelredexCompanyUserExService, not WelredexCompanyUserService like
            // the rest of its region, so changes to that service do not affect it.
            WelredexCompanyUserExService.GetInstance().UpdateCompanyUserEx(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-投招标情况
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTenderList(HttpContext context, JObject jsonObj)
        {
            WelredexTenderService.GetInstance().GetTenderList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTender(HttpContext context, JObject jsonObj)
        {
            WelredexTenderService.GetInstance().UpdateTender(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTender(HttpContext context, JObject jsonObj)
        {
            WelredexTenderService.GetInstance().RemoveTender(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-月度情况汇报
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetMonthRemarkList(HttpContext context, JObject jsonObj)
        {
            WelredexMonthRemarkService.GetInstance().GetMonthRemarkList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateMonthRemark(HttpContext context, JObject jsonObj)
        {
            WelredexMonthRemarkService.GetInstance().UpdateMonthRemark(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveMonthRemark(HttpContext context, JObject jsonObj)
        {
            WelredexMonthRemarkService.GetInstance().RemoveMonthRemark(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-备忘录
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetNoteList(HttpContext context, JObject jsonObj)
        {
            WelredexNoteService.GetInstance().GetNoteList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateNote(HttpContext context, JObject jsonObj)
        {
            WelredexNoteService.GetInstance().UpdateNote(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveNote(HttpContext context, JObject jsonObj)
        {
            WelredexNoteService.GetInstance().RemoveNote(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-互动情况-投标信息及拦标价
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTenderExList(HttpContext context, JObject jsonObj)
        {
            WelredexTenderExService.GetInstance().GetTenderExList(context, jsonObj);
        }

        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTenderEx(HttpContext context, JObject jsonObj)
        {
            WelredexTenderExService.GetInstance().UpdateTenderEx(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTenderEx(HttpContext context, JObject jsonObj)
        {
            WelredexTenderExService.GetInstance().RemoveTenderEx(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-互动情况-业务谈判情况
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetContractList(HttpContext context, JObject jsonObj)
        {
            WelredexContractService.GetInstance().GetContractList(context, jsonObj);
        }
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateContract(HttpContext context, JObject jsonObj)
        {
            WelredexContractService.GetInstance().UpdateContract(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveContract(HttpContext context, JObject jsonObj)
        {
            WelredexContractService.GetInstance().RemoveContract(context, jsonObj);
        }
        #endregion

        #region 登录相关
        /// <summary>
        /// 微信静默登录,获取登录名
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetWeiXinMobile(HttpContext context, JObject jsonObj)
        {
            WelredexLoginService.GetInstance().GetWeiXinMobile(context, jsonObj);
        }
        /// <summary>
        /// 检测是否能登录
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void CheckLogin(HttpContext context, JObject jsonObj)
        {
            WelredexLoginService.GetInstance().CheckLogin(context, jsonObj);
        }
        #endregion

        #region 出差人员
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTalkOut(HttpContext context, JObject jsonObj)
        {
            WelredexTalkOutService.GetInstance().UpdateTalkOut(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTalkOutList(HttpContext context, JObject jsonObj)
        {
            WelredexTalkOutService.GetInstance().GetTalkOutList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTalkOut(HttpContext context, JObject jsonObj)
        {
            WelredexTalkOutService.GetInstance().RemoveTalkOut(context, jsonObj);
        }

        /// <summary>
        /// 获取出差记录
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTalkOutListEx(HttpContext context, JObject jsonObj)
        {
            WelredexTalkOutService.GetInstance().GetTalkOutListEx(context, jsonObj);
        }
        #endregion

        #region 市场开拓接待拜访-邀请人员
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTalkIn(HttpContext context, JObject jsonObj)
        {
            WelredexTalkInService.GetInstance().UpdateTalkIn(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTalkInList(HttpContext context, JObject jsonObj)
        {
            WelredexTalkInService.GetInstance().GetTalkInList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTalkIn(HttpContext context, JObject jsonObj)
        {
            WelredexTalkInService.GetInstance().RemoveTalkIn(context, jsonObj);
        }
        #endregion

        #region 市场开拓-目标发送情况
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTargetSend(HttpContext context, JObject jsonObj)
        {
            WelredexTargetSendService.GetInstance().UpdateTargetSend(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTargetSendList(HttpContext context, JObject jsonObj)
        {
            WelredexTargetSendService.GetInstance().GetTargetSendList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTargetSend(HttpContext context, JObject jsonObj)
        {
            WelredexTargetSendService.GetInstance().RemoveTargetSend(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-重点关注
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateFocusOn(HttpContext context, JObject jsonObj)
        {
            WelredexFocusOnService.GetInstance().UpdateFocusOn(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetFocusOnList(HttpContext context, JObject jsonObj)
        {
            WelredexFocusOnService.GetInstance().GetFocusOnList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveFocusOn(HttpContext context, JObject jsonObj)
        {
            WelredexFocusOnService.GetInstance().RemoveFocusOn(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-设计院-关联
        /// <summary>
        /// 新增设计院
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void InsertCompanyEx(HttpContext context, JObject jsonObj)
        {
            // Only insert and remove exist for this relation, and both go to
            // WelredexCompanyExService, not WelredexCompanyService.
            WelredexCompanyExService.GetInstance().InsertCompanyEx(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveCompanyEx(HttpContext context, JObject jsonObj)
        {
            WelredexCompanyExService.GetInstance().RemoveCompanyEx(context, jsonObj);
        }
        #endregion

        #region 项目跟踪-产品信息
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateProduct(HttpContext context, JObject jsonObj)
        {
            // All product endpoints, including SaveSumPriceFact, go through
            // WelredexProductExService.
            WelredexProductExService.GetInstance().UpdateProduct(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetProductList(HttpContext context, JObject jsonObj)
        {
            WelredexProductExService.GetInstance().GetProductList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveProduct(HttpContext context, JObject jsonObj)
        {
            WelredexProductExService.GetInstance().RemoveProduct(context, jsonObj);
        }

        /// <summary>
        /// 批量签约金额
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SaveSumPriceFact(HttpContext context, JObject jsonObj)
        {
            WelredexProductExService.GetInstance().SaveSumPriceFact(context, jsonObj);
        }
        #endregion

        #region 附件信息
        /// <summary>
        /// 编辑(更新、新增)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateProFile(HttpContext context, JObject jsonObj)
        {
            WelredexFileService.GetInstance().UpdateProFile(context, jsonObj);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetProFileList(HttpContext context, JObject jsonObj)
        {
            WelredexFileService.GetInstance().GetProFileList(context, jsonObj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveProFile(HttpContext context, JObject jsonObj)
        {
            WelredexFileService.GetInstance().RemoveProFile(context, jsonObj);
        }
        #endregion

        #region 消息通知
        /// <summary>
        /// 获取近3天消息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUserMessageBy(HttpContext context, JObject jsonObj)
        {
            WelredexMessageService.GetInstance().GetUserMessageBy(context, jsonObj);
        }

        /// <summary>
        /// 获取未读消息数量
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUnReadCount(HttpContext context, JObject jsonObj)
        {
            WelredexMessageService.GetInstance().GetUnReadCount(context, jsonObj);
        }

        /// <summary>
        /// 全部消息设置为已读
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SetAllToRead(HttpContext context, JObject jsonObj)
        {
            WelredexMessageService.GetInstance().SetAllToRead(context, jsonObj);
        }

        /// <summary>
        /// 消息设置为已读
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SetMessageRead(HttpContext context, JObject jsonObj)
        {
            WelredexMessageService.GetInstance().SetMessageRead(context, jsonObj);
        }
        #endregion

        #region 报表相关
        /// <summary>
        /// 获取首页统计参数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCountForIndex(HttpContext context, JObject jsonObj)
        {
            WelredexReportService.GetInstance().GetCountForIndex(context, jsonObj);
        }

        /// <summary>
        /// 获取报表统计参数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCountForReport(HttpContext context, JObject jsonObj)
        {
            WelredexReportService.GetInstance().GetCountForReport(context, jsonObj);
        }
        #endregion

        #region 其它
        /// <summary>
        /// webtoken换取用户信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUserByWebToken(HttpContext context, JObject jsonObj)
        {
            // Unlike the other endpoints, the response is built here. A null entity makes the
            // first header line throw, which ProcessRequest turns into the generic failure
            // response.
            WelredexUserEntity userEntity = WelredexUserService.GetInstance().GetUserEntity(context, jsonObj);

            Dictionary<String, String> header = new Dictionary<String, string>();
            // The keys are distinct constants, so Dictionary.Add cannot throw on a duplicate. A
            // null TrueName or RoleName is stored as a null value.
            header.Add("userId", userEntity.UserId.ToString());
            header.Add("trueName", userEntity.TrueName);
            header.Add("roleId", userEntity.RoleId.ToString());
            header.Add("roleName", userEntity.RoleName);
            // The flag is sent as the string "1" or "0", not as a boolean, so clients must compare
            // strings.
            header.Add("isAdmin", userEntity.IsAdmin ? "1" : "0");
            // The user fields travel only in the header dictionary. The other two arguments are
            // passed as null.
            ToJsonResultDic(context, null, header, null);
        }
        #endregion

        /// <summary>
        /// 获取登录日志列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetLoginLogWeb(HttpContext context, JObject jsonObj)
        {
            // Login logs come from the same WelredexLoginService that handles CheckLogin and the
            // WeChat login.
            WelredexLoginService.GetInstance().GetLoginLogWeb(context, jsonObj);
        }

        #region 项目信息删除审核功能
        /// <summary>
        /// 插入项目信息删除日志
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void InsertProRecordDeleteLog(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordDeleteService.GetInstance().InsertProRecordDeleteLog(context, jsonObj);
        }

        /// <summary>
        /// 取消删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void CancelDelete(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordDeleteService.GetInstance().CancelDelete(context, jsonObj);
        }

        /// <summary>
        /// 接受删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void AcceptDelete(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordDeleteService.GetInstance().AcceptDelete(context, jsonObj);
        }

        /// <summary>
        /// 拒绝删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RejectDelete(HttpContext context, JObject jsonObj)
        {
            WelredexProRecordDeleteService.GetInstance().RejectDelete(context, jsonObj);
        }
        #endregion
    }
}
