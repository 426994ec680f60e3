/*
 * Chooses the scraping service for a lottery type. History requests go through a fixed list of
 * types. Other requests look up the type's configured current source label and match it by
 * substring against known source names, returning that service's shared instance. Callers get null
 * for manual or imported sources, for unmatched labels, and for types with no match.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class GrapFactory
    {
        private static GrapFactory instance;
        public static GrapFactory GetInstance()
        {
            if (instance == null) instance = new GrapFactory();
            return instance;
        }



        public IGrapService GetFactoryInstance( CpType cpType , GrapUrlType urlPathType  )
        {
            if (urlPathType == GrapUrlType.ForHistory) return GetFactoryForHistory(cpType, urlPathType);

            IGrapService service = null;
            // The Test service is kept only when Test has no entry in StaticEntity.cpTypeList.
            // Otherwise the source lookup replaces it, possibly with null.
            if (cpType == CpType.Test) service = ApiTestService.GetInstance();
            string enumName = cpType.ToString();

            EnumAttrCpType objType = StaticEntity.cpTypeList.Find(c => c.EnumName.Equals(enumName));
            if (objType != null)
            {
                service = GetFactoryByStr(cpType, objType.CpTypeConfig.CurrSource );
            }

            return service;
        }

        private IGrapService GetFactoryByStr( CpType cpType , string currSourceStr)
        {
            // An empty label, or one marked as manual, imported or hand-entered, returns null so
            // nothing is scraped.
            if (string.IsNullOrEmpty(currSourceStr) || currSourceStr.Contains("手动") || currSourceStr.Contains("导入") || currSourceStr.Contains("人工"))  return null;

            // The checks run in order and the first name contained in the label wins. A label
            // holding two names goes to the earlier check.
            if (currSourceStr.Contains("彩经")) return ApiCaiJingService.GetInstance();
            if (currSourceStr.Contains("河内外网")) return ApiHeNeiSiService.GetInstance() ;
            if (currSourceStr.Contains("腾讯")) return ApiTengXunService.GetInstance();
            if (currSourceStr.Contains("东京")) return ApiDongJingService.GetInstance();
            if (currSourceStr.Contains("台湾宾果")) return ApiTaiWanService.GetInstance();
            if (currSourceStr.Contains("爱彩乐")) return ApiAcaileService.GetInstance();
            if (currSourceStr.Contains("网易")) return ApiWangYiService.GetInstance();
            if (currSourceStr.Contains("开门彩")) return ApiKaiMenCaiService.GetInstance();
            if (currSourceStr.Contains("内蒙古")) return ApiNeiMengGuService.GetInstance();
            

            // This source covers only two types; any other type with this label falls through to
            // null.
            if (currSourceStr.Contains("360彩"))
            {
                if (cpType == CpType.BeiJing) return Api360CaiService_BeiJing.GetInstance();
                if (cpType == CpType.重庆欢乐生肖) return Api360CaiService_ChongQing.GetInstance();
            }
            else if (currSourceStr.Contains("彩票控"))
            {
                // The two listed types get the 3/5 service, and every other type with this label
                // gets the 20-number service.
                if (cpType == CpType.江苏快3 || cpType == CpType.安徽快3) return ApiCaiPiaoKongService_3_5.GetInstance();
                return ApiCaiPiaoKongService_20.GetInstance();
            }

            return null;
        }


        private IGrapService GetFactoryForHistory(CpType cpType, GrapUrlType urlPathType )
        {
            // Only these six types have a history source; every other type gets null.
            if (cpType == CpType.重庆欢乐生肖 || cpType == CpType.广东快乐十分 || cpType == CpType.天津快乐十分 || cpType == CpType.重庆幸运农场 || cpType == CpType.江苏快3 || cpType == CpType.安徽快3 ) return ApiCaiJingService.GetInstance();
            return null;
        }

    }
}
