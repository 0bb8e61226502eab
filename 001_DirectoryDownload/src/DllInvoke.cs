/*
 * Calls a method by name in an assembly loaded from a file at run time, after creating an instance
 * of the named class with its parameterless constructor. Results and failures come back through
 * one return value: either the method's result or a string describing the error. Callers therefore
 * have to inspect the type or content of what they get back.
 */
using System;
using System.Reflection;

namespace DirectoryDownload
{
    class DllInvoke
    {
        /// <summary>
        /// 托管调用
        /// </summary>
        /// <param name="DllFileName">DLL文件路径</param>
        /// <param name="NameSpace">接口DLL文件的命名空间</param>
        /// <param name="ClassName">DLL文件内定义的类名称</param>
        /// <param name="MethodName">类里定义的方法名称</param>
        /// <param name="ObjArrayParams">参数</param>
        /// <returns></returns>
        public static object ManagedInvoke(string DllFileName, string NameSpace, string ClassName, string MethodName, object[] ObjArrayParams)
        {
            object returnValue = new object();
            string innerErrMessage = "";
            try
            {
                // GetFullPath resolves a relative name against the current directory, because
                // LoadFile needs an absolute path.
                Assembly DllAssembly = Assembly.LoadFile(System.IO.Path.GetFullPath(DllFileName));
                Type DllType = DllAssembly.GetType(NameSpace + "." + ClassName);
                if (DllType == null)
                {
                    returnValue = NameSpace + "." + ClassName + "未获取到DllType";
                    return returnValue;
                }

                // If no public method has this name, nothing is invoked and the plain object
                // created above is returned. An overloaded name makes GetMethod throw, and the
                // outer handler turns that into the exception text.
                MethodInfo DllMethod = DllType.GetMethod(MethodName);
                if (DllMethod != null)
                {
                    //创建类的实例 
                    object ObjInstance = Activator.CreateInstance(DllType);
                    try
                    {
                        if (ObjArrayParams == null)
                        {
                            returnValue = DllMethod.Invoke(ObjInstance, null);
                        }
                        else
                        {
                            // Only the first parameter is passed, converted to a string, so the
                            // target must take exactly one string argument; for example, { 42 }
                            // arrives as "42".
                            returnValue = DllMethod.Invoke(ObjInstance, new object[] { ObjArrayParams[0].ToString() });
                        }
                    }
                    catch (Exception innerEx)
                    {
                        returnValue = innerEx.ToString();
                        if (innerEx.InnerException != null)
                        {
                            // Reflection wraps the target's own exception in
                            // TargetInvocationException, so the reported message is the target's.
                            innerErrMessage = innerEx.InnerException.Message;
                            returnValue = innerErrMessage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue = ex.ToString();
                if (ex.InnerException != null)
                {
                    innerErrMessage = ex.InnerException.Message;
                    returnValue = innerErrMessage;
                }
            }
            return returnValue;
        }
    }
}
