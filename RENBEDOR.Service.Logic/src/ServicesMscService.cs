/*
 * Joins Windows service information with a configuration table of AppServicesMsc rows, and starts,
 * stops or restarts services by name. The constructor takes one snapshot of the local services,
 * and ToEntity uses it to decide whether a configured service is installed. Live status is then
 * read per service through a new ServiceController, and the install folder comes from the
 * service's ImagePath in the registry. GetConfig and GetLocalServices both produce entities with
 * State and DirPath filled in, using "无" as the no-folder marker that OpenDirectoryPath
 * recognises.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.Logic
{
    public class ServicesMscService
    {
        private string tableName;
        /// <summary>
        /// The snapshot is taken once, at construction; services installed or removed later are not
        /// reflected in it for the life of the shared instance.
        /// </summary>
        private List<ServiceController> allLocalService;
        private static ServicesMscService instance;

        /// <summary>
        /// The instance is created on the first call, and that is when the service snapshot is
        /// taken.
        /// </summary>
        public static ServicesMscService GetInstance()
        {
            if (instance == null)
                instance = new ServicesMscService();
            return instance;
        }
        private ServicesMscService()
        {
            tableName = UtilForDbMapper.GetDbTableName<AppServicesMsc>();
            allLocalService = this.GetAllService();
        }

        /// <summary>
        /// 获取数据库配置
        /// </summary>
        public List<AppServicesMsc> GetConfig()
        {
            try
            {
                // Null is returned both when the conversion gives null and on any exception while
                // reading or converting.
                System.Data.DataTable dt = DbEntry.GetDataTableByName(tableName, "");
                IList<AppServicesMsc> list = UtilForT.ToList<AppServicesMsc>(dt);
                if (list == null)
                    return null;
                AppServicesMsc entity = null;
                List<AppServicesMsc> resultList = new List<AppServicesMsc>();
                for (int i = 0; i < list.Count; i++)
                {
                    // ToEntity fills State and DirPath in place, so the returned list holds the
                    // same row objects.
                    entity = this.ToEntity(list[i]);
                    resultList.Add(entity);
                }
                return resultList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取本地服务
        /// </summary>
        public List<AppServicesMsc> GetLocalServices()
        {
            try
            {
                // An empty snapshot returns null rather than an empty list.
                if (allLocalService == null || allLocalService.Count == 0)
                    return null;
                List<AppServicesMsc> resultList = new List<AppServicesMsc>();
                AppServicesMsc entity = null;
                for (int i = 0; i < allLocalService.Count; i++)
                {
                    entity = new AppServicesMsc();
                    // ParamKey takes the service name and ParamValue the display name, matching
                    // how configured rows are keyed by service name.
                    entity.ParamKey = allLocalService[i].ServiceName;
                    entity.ParamValue = allLocalService[i].DisplayName;
                    entity.State = this.GetWindowsServiceState(entity.ParamKey);
                    entity.DirPath = GetWindowsServiceInstallPath(entity.ParamKey);
                    entity.Remarks = "";
                    resultList.Add(entity);
                }
                return resultList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 实体转换
        /// </summary>
        private AppServicesMsc ToEntity(AppServicesMsc info)
        {
            if (info == null)
                return null;
            info.Remarks = string.IsNullOrEmpty(info.Remarks) ? "" : info.Remarks;
            // The match ignores case by upper-casing both names, so a configured key "spooler"
            // finds the service "Spooler".
            ServiceController serv = allLocalService
                   .Find(delegate (ServiceController c) { return c.ServiceName.ToUpper().Equals(info.ParamKey.ToUpper()); });

            // A service missing from the snapshot is reported as not installed, without querying
            // the service itself.
            if (serv == null)
            {
                info.State = ConstEntity.UnInstallStr;
                info.DirPath = "无";
            }
            else
            {
                info.State = this.GetWindowsServiceState(info.ParamKey);
                info.DirPath = GetWindowsServiceInstallPath(info.ParamKey);
            }
            return info;
        }
        /// <summary>
        /// 获取服务状态
        /// </summary>
        public string GetWindowsServiceState(string serviceKey)
        {
            try
            {
                // The ServiceController constructor does not check that the service exists;
                // reading Status for an unknown name throws InvalidOperationException, which the
                // catch turns into the not-installed text.
                ServiceController serviceController = new ServiceController(serviceKey);
                if (serviceController == null)
                    return ConstEntity.UnInstallStr;
                return GetWindowsServiceState(serviceController.Status);
            }
            catch (Exception ex)
            {
                return ConstEntity.UnInstallStr;
            }
        }
        /// <summary>
        /// 获取服务状态
        /// </summary>
        public string GetWindowsServiceState(ServiceControllerStatus status)
        {
            // Paused and pause-pending count as stopped, and start-pending counts as running; any
            // other status, such as ContinuePending, returns null.
            if (status == ServiceControllerStatus.Stopped
                || status == ServiceControllerStatus.StopPending
                || status == ServiceControllerStatus.Paused
                || status == ServiceControllerStatus.PausePending
                )
                return ConstEntity.StopStr;
            else if (status == ServiceControllerStatus.Running
                || status == ServiceControllerStatus.StartPending
                )
                return ConstEntity.RunningStr;
            return null;
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService(List<string> serviceList)
        {
            if (serviceList == null || serviceList.Count == 0)
                return;
            ServiceController serviceController = null;
            // Each service is handled in its own try, so a failure on one name does not prevent
            // the rest; Stop is requested without waiting for the service to stop.
            for (int i = 0; i < serviceList.Count; i++)
            {
                try
                {
                    serviceController = new ServiceController(serviceList[i]);
                    // Services already stopped, stopping, paused or pausing are left alone, so
                    // only running or starting ones get Stop.
                    if (serviceController != null
                        && serviceController.Status != ServiceControllerStatus.Stopped
                        && serviceController.Status != ServiceControllerStatus.StopPending
                        && serviceController.Status != ServiceControllerStatus.Paused
                        && serviceController.Status != ServiceControllerStatus.PausePending
                    )
                        serviceController.Stop();
                }
                catch (Exception ex)
                {
                }
            }
            if (serviceController != null)
                serviceController.Close();
        }
        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService(List<string> serviceList)
        {
            if (serviceList == null || serviceList.Count == 0)
                return;
            ServiceController serviceController = null;
            for (int i = 0; i < serviceList.Count; i++)
            {
                try
                {
                    serviceController = new ServiceController(serviceList[i]);
                    // Start is requested only for services that are neither running nor starting;
                    // the method returns without waiting for them to come up.
                    if (serviceController != null && serviceController.Status != ServiceControllerStatus.Running
                         && serviceController.Status != ServiceControllerStatus.StartPending
                   )
                        serviceController.Start();
                }
                catch (Exception ex)
                {
                }
            }
            if (serviceController != null)
                serviceController.Close();
        }
        /// <summary>
        /// 重启服务
        /// </summary>
        public void ReStartService(List<string> serviceList)
        {
            if (serviceList == null || serviceList.Count == 0)
                return;
            ServiceController serviceController = null;
            for (int i = 0; i < serviceList.Count; i++)
            {
                try
                {
                    serviceController = new ServiceController(serviceList[i]);
                    // A running service is restarted; any other state is simply started. A service
                    // that does not reach the state within 30 seconds throws a TimeoutException,
                    // which the catch below passes over, so the loop goes on to the next service.
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        serviceController.Stop();
                        serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                        serviceController.Start();
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        serviceController.Close();
                    }
                    else
                    {
                        serviceController.Start();
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        serviceController.Close();
                    }
                }
                catch (Exception ex)
                {
                }
            }
            if (serviceController != null)
                serviceController.Close();
        }
        /// <summary>
        /// 获取所有服务
        /// </summary>
        public List<ServiceController> GetAllService()
        {
            // GetServices lists the local services other than device drivers.
            ServiceController[] ServiceList = ServiceController.GetServices();
            return ServiceList.ToList();
        }

        /// <summary>
        /// 获取服务安装路径
        /// </summary>
        public static string GetWindowsServiceInstallPath(string ServiceName)
        {
            try
            {
                string fullServiceName = @"SYSTEM\CurrentControlSet\Services\" + ServiceName;
                // ImagePath may be quoted; the quotes are removed and the directory of the
                // resulting path is returned, e.g. "C:\Svc\app.exe" gives C:\Svc. Any failure,
                // such as a missing key or value, returns "无".
                string ImagePath = Registry.LocalMachine.OpenSubKey(fullServiceName).GetValue("ImagePath").ToString();
                ImagePath = ImagePath.Replace("\"", string.Empty);
                FileInfo f = new FileInfo(ImagePath);
                return f.Directory.ToString();
            }
            catch (Exception ex)
            {
                return "无";
            }
        }

        /// <summary>
        /// 打开路径
        /// </summary>
        public string OpenDirectoryPath(string dirPath)
        {
            string msg = string.Empty;
            // An empty return means the folder was opened; otherwise the text says why, and "无"
            // from the path lookup is treated as an unregistered service.
            if (string.IsNullOrEmpty(dirPath) || dirPath.Equals("无"))
                return "服务未注册";
            // The folder path is handed to Process.Start, which opens it through the shell.
            if (Directory.Exists(dirPath))
                Process.Start(dirPath);
            else
                msg = "配置目录不存在";
            return msg;
        }
    }
}
