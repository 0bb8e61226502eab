namespace DordaVik
{
    using Newtonsoft.Json.Linq;
    using Sunny.UI;
    using System;
    using DordaVik.Variables;
    using DordaVik.Helper;

    partial class DataImoport
    {
        public JObject importDictionary(UIProcessBar uiProcessBar, JArray jaList, string dictCode)
        {
            int num = 0;
            string str = "";
            string datas = "";
            JObject element = new JObject();
            try
            {
                JArray values = new JArray();
                int count = jaList.Count;
                uiProcessBar.Maximum = count;
                for (int i = 0; i < jaList.Count; i++)
                {
                    uiProcessBar.Value = i + 1;
                    dynamic obj2 = new JObject();
                    obj2.ID = "";
                    obj2.updateUserID = Global.user.ID;
                    obj2.HospitalDr = Global.inf.hospitalDr;
                    obj2.InterfaceDr = Global.inf.interfaceDr;
                    obj2.Type = jaList[i]["type"]?.ToString() ?? dictCode;
                    obj2.Code = jaList[i]["value"].ToString();
                    obj2.Name = jaList[i]["label"].ToString();
                    obj2.Description = jaList[i]["parent_value"].ToString();
                    obj2.PinyinSearchCode = "";
                    obj2.ValiFlag = jaList[i]["vali_flag"].ToString();
                    obj2.UseFlag = 1;
                    values.Add(obj2);
                    int num4 = i + 1;
                    string QueryID = "09010011";
                    if ((num4 % 50) == 0)
                    {
                        if (i != 0)
                        {
                            JObject irisReturnJson = this.applyDataToIris(QueryID, values);
                            if (irisReturnJson["errorCode"].ToString() != "0")
                            {
                                num++;
                                str = str + "\r\n" + irisReturnJson["errorMessage"].ToString();
                            }
                            values = new JArray();
                        }
                    }
                    if (((num4 == count) && ((num4 % 50) != 0)) && (num4 != 0))
                    {
                        JObject obj4 = this.applyDataToIris(QueryID, values);
                        if (obj4["errorCode"].ToString() != "0")
                        {
                            num++;
                            str = str + "\r\n" + obj4["errorMessage"].ToString();
                        }
                        values = new JArray();
                    }
                }
                element = JsonHelper.setIrisReturnValue(0 - num, str, new JObject());
                datas = element.ToString();
                return element;
            }
            catch (Exception exception)
            {
                element = JsonHelper.setExceptionJson(-1, "importDictinary", exception.Message);
                datas = element.ToString();
                return element;
            }
            finally
            {
                Global.writeLog("importDictinary", jaList.ToString(), datas);
            }
        }
    }
}
