/*
 * Signs in at the center and then records the sign-in number in the platform's sign-in table,
 * reporting each outcome.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using System;

namespace DordaVik.Business
{
    internal class SignInProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            JObject jo = new JObject();
            //1、Center签到
            string err = "";
            //2、插入签到表

            if (cBus.signIn(out jo) != 0)
            {
                // On failure, err_msg from the center's reply becomes the exception's param, with
                // code -1.
                return Exception("签到异常", jo["err_msg"].ToString());
            }
            else
            {
                if (mIS.saveSignRecord(Global.curEvt.signno, out err) != 0)
                {
                    // A failed table insert still returns code 0; only the message reports the
                    // insert error.
                    return IrisReturn("中心签到成功但插入签到表失败:" + err, null);
                }
                else
                {
                    // The center's sign-in reply is returned as the data object.
                    return IrisReturn("签到成功", jo);
                }
            }
        }

    }
}
