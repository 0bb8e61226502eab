/*
 * Wraps a COM component reached through its ProgID using late binding. Init must run first: it
 * resolves the type and creates the instance kept in the two fields, which Call and Destroy then
 * reuse. Status is reported through a return code or out strings. Errors raised by the component
 * inside InvokeMember are not caught and reach the caller.
 */
using System;
using System.Reflection;

namespace DirectoryDownload
{
    class YinHaiCom
    {
        private string progID = "YinHai.CHS.InterfaceSCS";

        Type YinHaiComType;
        object YinHaiComInstance;

        /// <summary>
        /// Com组件初始化
        /// </summary>
        /// <returns>返回值0成功，非0失败</returns>
        public int Init()
        {
            // GetTypeFromProgID returns null when the ProgID is not registered, which leads to the
            // failure code 1 below.
            YinHaiComType = Type.GetTypeFromProgID(progID);
            if (YinHaiComType != null)
            {
                GlobalVariables.writeLog("开始COM组件Init");
                YinHaiComInstance = Activator.CreateInstance(YinHaiComType);
                if (YinHaiComInstance != null)
                {
                    GlobalVariables.writeLog("Init实例创建成功");
                }

                object[] args = new object[2];
                args[0] = 0;
                args[1] = "";

                // The modifier marks both arguments as by-reference, so the binder copies the
                // component's outputs back into args. Without it, args would keep 0 and the empty
                // string.
                ParameterModifier[] pmArray = new ParameterModifier[1];
                pmArray[0] = new ParameterModifier(2);
                pmArray[0][0] = true;
                pmArray[0][1] = true;

                YinHaiComType.InvokeMember("yh_CHS_init", BindingFlags.InvokeMethod, null, YinHaiComInstance, args, pmArray, null, null);

                string msg = "加载成功：" + args[1].ToString();
                GlobalVariables.writeLog(msg + "___" + args[0].ToString());
                // The unboxing cast needs the written-back value to be a boxed int; any other type
                // throws InvalidCastException.
                return (int)args[0];
            }
            else
            {
                string msg = "YinHaiComType加载失败！";
                GlobalVariables.writeLog(msg);
                return 1;
            }
        }

        /// <summary>
        /// Com组件调用
        /// </summary>
        /// <param name="infno">服务代码</param>
        /// <param name="input">请求XML</param>
        /// <param name="output">返回XML</param>
        public void Call(string infno, string input, out string output)
        {
            if (YinHaiComType != null)
            {
                if (YinHaiComInstance != null)
                {
                    GlobalVariables.writeLog("实例创建成功,准备调用Call服务");
                }
                else
                {
                    output = "实例不存在！";
                    GlobalVariables.writeLog("实例不存在");
                    return;
                }

                GlobalVariables.writeLog("入参infno:" + infno);
                GlobalVariables.writeLog("入参input:" + input);

                object[] param = new object[3];
                param[0] = infno;
                param[1] = input;
                param[2] = "";
                ParameterModifier[] pmArray = new ParameterModifier[1];
                pmArray[0] = new ParameterModifier(3);
                // Only the third argument is by-reference: infno and input go in, and the
                // component's result text is read back from param[2].
                pmArray[0][2] = true;

                YinHaiComType.InvokeMember("yh_CHS_call", System.Reflection.BindingFlags.InvokeMethod, null, YinHaiComInstance, param, pmArray, null, null);
                output = param[2].ToString();
            }
            else
            {
                output = "COM加载失败！";
                GlobalVariables.writeLog("COM加载失败！");
            }
        }

        /// <summary>
        /// Com组件销毁
        /// </summary>
        /// <param name="output"></param>
        public void Destroy(out string output)
        {
            if (YinHaiComType != null)
            {
                if (YinHaiComInstance != null)
                {
                    GlobalVariables.writeLog("实例创建成功,准备调用Call服务");
                }
                else
                {
                    output = "实例不存在！";
                    GlobalVariables.writeLog("实例不存在");
                    return;
                }

                // The destroy method takes no arguments, so an empty array and no modifiers are
                // passed.
                object[] parameters = new object[0];
                ParameterModifier[] pmArray = null;

                YinHaiComType.InvokeMember("yh_CHS_destroy", System.Reflection.BindingFlags.InvokeMethod, null, YinHaiComInstance, parameters, pmArray, null, null);
                // This success text is set whenever InvokeMember returns, without reading any
                // result from the component. Both fields keep their values afterwards.
                output = "destroy成功！";
            }
            else
            {
                output = "COM加载失败！";
                GlobalVariables.writeLog("COM加载失败！");
            }
        }
    }
}
