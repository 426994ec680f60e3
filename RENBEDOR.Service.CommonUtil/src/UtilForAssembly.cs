/*
 * Loads an assembly by path, finds a type and a public method in it by name, and calls that method
 * with string arguments. InvokeMethod chains GetDll, GetObject and GetMethod in that order, and
 * GetObject and GetMethod return null when handed null, so a lookup miss passes down the chain.
 * Failures inside InvokeMethod are written to UtilForLog instead of being thrown, and the invoked
 * method's return value is discarded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForAssembly
    {
        /// <summary>
        /// 获取DLL文件 可以通过 Assembly.LoadFrom dll路径 或者 Assembly.Load
        /// </summary>
        public static Assembly GetDll(string dllPath)
        {
            // An empty path loads the assembly that contains this class, from its own location.
            if (string.IsNullOrEmpty(dllPath)) dllPath = Assembly.GetExecutingAssembly().Location.ToString();
            return Assembly.LoadFrom(dllPath);
        }

        /// <summary>
        /// 获取类对象 - 类似反射中的Type 类名可以为：NameSpace+ClassName或者ClassName
        /// </summary>
        /// <param name="className">类名：NameSpace+ClassName或者ClassName</param>
        /// <returns></returns>
        public static Type GetObject(Assembly ass, string className)
        {
            if (ass == null) return null;

            // Assembly.GetType needs the namespace-qualified name; when that finds nothing, the
            // scan below matches the bare class name and returns the first such type in GetTypes
            // order, or null if none matches.
            Type serclass = ass.GetType(className);
            if (serclass != null) return serclass;

            //先获取所有类
            var typeArray = ass.GetTypes();
            foreach (Type type in typeArray)
            {
                if (type.Name.Equals(className))
                {
                    serclass = type;
                    break;
                }
            }
            return serclass;
        }

        /// <summary>
        /// 获取方法
        /// </summary>
        /// <param name="classObj">类对象 Type</param>
        /// <param name="methodName">方法名</param>
        public static MethodInfo GetMethod(Type classObj, string methodName)
        {
            // A null type returns null; otherwise only public methods are searched, and a name
            // shared by overloads makes GetMethod throw AmbiguousMatchException.
            if (classObj == null) return null;

            // 方法
            MethodInfo info = classObj.GetMethod(methodName);//类型.Method也可以
            return info;
        }

        /// <summary>
        /// 获取方法
        /// </summary>
        /// <param name="classObj">类对象 Type</param>
        public static MethodInfo[] GetMethods(Type classObj)
        {
            // GetMethods returns all public methods, static and instance, inherited ones such as
            // ToString included.
            if (classObj == null) return null;

            // 方法
            MethodInfo[] infos = classObj.GetMethods();//类型.Method也可以
            return infos;
        }

        #region =========执行方法=========
        /// <summary>
        /// 通过反射调用方法
        /// </summary>
        /// <param name="dllPath">DLL文件 Assembly 路径 例如：“../CommonUtil.dll”</param>
        /// <param name="className">完整类名 例如：UtilForAppConfig</param>
        /// <param name="methodName">方法名 GetConnectionVal </param>
        /// <param name="paramList">要传递的参数值</param>
        public static void InvokeMethod(string dllPath, string className, string methodName, List<string> paramList)
        {
            try
            {
                // 【1】获取DLL文件
                var ass = UtilForAssembly.GetDll(dllPath);

                // 【2】获取类型
                Type serType = UtilForAssembly.GetObject(ass, className);

                // 【3】获取方法
                var targetM = UtilForAssembly.GetMethod(serType, methodName);

                // ============
                Dictionary<string, object> serDic = new Dictionary<string, object>();
                // A type that cannot be found ends the call with nothing logged; a method that
                // cannot be found leaves targetM null, so reading its parameters throws and the
                // catch logs it.
                if (serType != null)
                {
                    // 获取服务实现
                    object serObj = null;
                    if (serDic.ContainsKey(className)) serObj = serDic[className];
                    else
                    {
                        // The instance is created by full type name with case ignored, and it
                        // needs a public parameterless constructor. A static class gets no instance.
                        serObj = (serType.IsAbstract && serType.IsSealed) ? null : ass.CreateInstance(serType.ToString(), true);
                        serDic.Add(className, serObj);
                    }

                    // 调用服务方法
                    var parameters = targetM.GetParameters();
                    if (parameters == null || parameters.Length == 0)
                    {
                        targetM.Invoke(serObj, null);
                        return;
                    }

                    // 参数值
                    object[] parametersValue_Arr = new object[parameters.Length];
                    // Every argument is a string: paramList[i] when present, otherwise "". With
                    // three parameters and paramList ["a"], the arguments are "a", "", "". A
                    // parameter of another type makes Invoke throw, which the catch logs.
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (paramList == null || paramList.Count == 0 || paramList.Count <= i) parametersValue_Arr[i] = "";
                        else if (paramList.Count > i) parametersValue_Arr[i] = paramList[i];
                    }
                    targetM.Invoke(serObj, parametersValue_Arr);
                }
            }
            catch (Exception e)
            {
                // An exception thrown by the invoked method arrives wrapped in
                // TargetInvocationException, so the logged message is the wrapper's, not the inner
                // one.
                string msg = string.Format("dllPath:{0}  className:{1}  methodName:{2}  异常:{3}", dllPath, className, methodName, e.Message);
                UtilForLog.Insert(msg);
            }
        }
        #endregion
        #region GetPropertyArrayT
        public static PropertyInfo[] GetPropertyArray<T>()
        {
            return UtilForPropertyT.GetPropertyArray<T>();
        }
        #endregion
    }
}
