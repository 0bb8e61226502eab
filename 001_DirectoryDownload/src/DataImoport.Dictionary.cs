namespace DirectoryDownload
{
    using Newtonsoft.Json.Linq;
    using Sunny.UI;
    using System;

    internal partial class DataImoport
    {
        public JObject importDictinary(UIProcessBar uiProcessBar, JArray jaList)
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
                    obj2.updateUserID = GlobalVariables.operatorNO;
                    obj2.HospitalDr = GlobalVariables.hospitalDr;
                    obj2.InterfaceDr = GlobalVariables.interfaceDr_Download;
                    obj2.Type = jaList[i]["type"].ToString();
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
                element = DirectoryDownload.Helper.JsonHelper.getIrisReturnJson(0 - num, str, new JObject());
                datas = element.ToString();
                return element;
            }
            catch (Exception exception)
            {
                element = DirectoryDownload.Helper.JsonHelper.getIrisExceptionJson(-1, "importDictinary", exception.Message);
                datas = element.ToString();
                return element;
            }
            finally
            {
                GlobalVariables.writeLog("importDictinary", jaList.ToString(), datas);
            }
        }
    }
}
