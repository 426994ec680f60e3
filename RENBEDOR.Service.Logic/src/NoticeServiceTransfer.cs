/*
 * Converts between the stored NoticeInfoDB and the fuller NoticeInfoEx. NoticeToEx copies the
 * stored fields and adds objects for buy kind, buy type, CpType and position, looked up from their
 * indexes. ExToNotice copies the plain fields back and leaves those objects out.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;

namespace RENBEDOR.Service.Logic
{
    public class NoticeServiceTransfer
    {
        private string tableName;
        private static NoticeServiceTransfer instance;
        public static NoticeServiceTransfer GetInstance()
        {
            if (instance == null) instance = new NoticeServiceTransfer();
            return instance;
        }

        private NoticeServiceTransfer()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<NoticeInfoDB>();
        }



        public NoticeInfoEx NoticeToEx(NoticeInfoDB info)
        {
            // A null input gives null rather than an empty object.
            if (info == null) return null;

            NoticeInfoEx exInfo = new NoticeInfoEx();

            exInfo.BuyKindObj = BuyKindObjService.GetInstance().GetObjByIndex(info.BuyKindIndex);
            // Each enum field is read from its looked-up object, so that lookup decides BuyKind,
            // BuyType and CpType, not a cast of the stored index.
            exInfo.BuyKind = exInfo.BuyKindObj.Type;

            exInfo.BuyTypeObj = BuyTypeObjService.GetInstance().GetObjByIndex(info.BuyTypeIndex);
            exInfo.BuyType = exInfo.BuyTypeObj.Type;

            exInfo.CpTypeObj = CpTypeObjService.GetInstance().GetObjByIndex(info.CpTypeIndex);
            exInfo.CpType = exInfo.CpTypeObj.Type;

            PositionType positionType = (PositionType)info.PositionTypeIndex;

            // 先找专属彩种相关
            if (!string.IsNullOrEmpty(info.PositionId)) exInfo.PositionObj = PositionObjService.GetInstance().GetObjById(info.PositionId);
            else exInfo.PositionObj = PositionObjService.GetInstance().GetObjBy(positionType);
            exInfo.PositionType = exInfo.PositionObj.Type;

            // These plain fields are the same set ExToNotice copies back, so a round trip through
            // both methods keeps them.
            exInfo.KeyID = info.KeyID;
            exInfo.BuyKindIndex = info.BuyKindIndex;
            exInfo.BuyTypeIndex = info.BuyTypeIndex;
            exInfo.BuyTypeText = info.BuyTypeText;
            exInfo.CpTypeIndex = info.CpTypeIndex;
            exInfo.CpTypeText = info.CpTypeText;

            exInfo.PositionTypeIndex = info.PositionTypeIndex;
            exInfo.PositionId = info.PositionId;
            exInfo.PositionName = info.PositionName;
            exInfo.CurrentLost = info.CurrentLost;
            exInfo.Details = info.Details;
            exInfo.NumberCount = info.NumberCount;
            exInfo.LostBeginRank = info.LostBeginRank;
            exInfo.LostEndRank = info.LostEndRank;
            exInfo.UpdateTime = info.UpdateTime;
            exInfo.LargestLost = info.LargestLost;
            exInfo.SecondLost = info.SecondLost;

            return exInfo;
        }

        public NoticeInfoDB ExToNotice(NoticeInfoEx exInfo)
        {
            // Only the stored fields are assigned; the resolved objects and enum values of
            // NoticeInfoEx do not carry over.
            NoticeInfoDB noticeInfo = new NoticeInfoDB();

            noticeInfo.KeyID = exInfo.KeyID;
            noticeInfo.BuyKindIndex = exInfo.BuyKindIndex;
            noticeInfo.BuyTypeIndex = exInfo.BuyTypeIndex;
            noticeInfo.BuyTypeText = exInfo.BuyTypeText;
            noticeInfo.CpTypeIndex = exInfo.CpTypeIndex;
            noticeInfo.CpTypeText = exInfo.CpTypeText;

            noticeInfo.PositionTypeIndex = exInfo.PositionTypeIndex;
            noticeInfo.PositionId = exInfo.PositionId;
            noticeInfo.PositionName = exInfo.PositionName;
            noticeInfo.CurrentLost = exInfo.CurrentLost;
            noticeInfo.Details = exInfo.Details;
            noticeInfo.NumberCount = exInfo.NumberCount;
            noticeInfo.LostBeginRank = exInfo.LostBeginRank;
            noticeInfo.LostEndRank = exInfo.LostEndRank;
            noticeInfo.UpdateTime = exInfo.UpdateTime;
            noticeInfo.LargestLost = exInfo.LargestLost;
            noticeInfo.SecondLost = exInfo.SecondLost;

            return noticeInfo;
        }

    }
}
