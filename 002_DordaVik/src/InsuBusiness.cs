using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using DordaVik;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.Common;
using DordaVik.Business;
using DordaVik.Forms;

namespace DordaVik
{
    public class InsuBusiness : IInsuBusiness
    {

        private CenterBusiness cBus = new CenterBusiness();

        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
        private MIIrisServices mIS = new MIIrisServices();

        private InvokeHelper invoker = new InvokeHelper();




        Patients patient;
        Fees fee;
        Settlements settlement;

        JObject joInParam;
        JArray jaSession;
        JArray jaParams;
        JObject joParam;
        JObject joInterface;
        string businessType;

        public InsuBusiness()
        {
            Global.curEvt.path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);       
            ComputerInfo info = new ComputerInfo();
            Global.curEvt.mac = info.GetMAC();
            Global.curEvt.ip = info.GetIP();
            Global.pat.insuplc_admdvs = "";
        }


        private int parseInparam(string inParam, out string errMsg)
        {
            errMsg = "";
            try
            {
                joInParam = JObject.Parse(inParam);
                jaSession = JArray.Parse(JsonHelper.getDestValue(joInParam, "session"));
                Global.curEvt.jaSession = jaSession;
                jaParams = JArray.Parse(JsonHelper.getDestValue(joInParam, "params"));
                joParam = JObject.FromObject(jaParams[0]);
                joInterface = JObject.Parse(JsonHelper.getDestValue(joInParam, "interfaceinfo"));
                businessType = JsonHelper.getDestValue(joInParam, "businessType");

                return 0;
            }
            catch (Exception e)
            {
                errMsg = "parseInparam 解析入参异常：" + errMsg;
                return -1;
            }
        }
        public string Init(string InParam)
        {
            string errMsg;
            string retStr = "";
            JObject retJoSigninInfo = new JObject();
            try
            {
                if (hBus.initEnvironment(InParam, out errMsg) != 0)
                {
                    return JsonHelper.setExceptionJson(-100,"initEnvironment 失败",errMsg).ToString();
                }
                if (!mIS.isSigned(ref Global.curEvt.signno))
                {

                    if (cBus.signIn(out retJoSigninInfo) != 0)
                    {
                        retStr = JsonHelper.setExceptionJson(-1, "签到异常", (string)retJoSigninInfo["err_msg"]).ToString();
                        return retStr;
                    }
                    else
                    {
                        Global.curEvt.signno = JsonHelper.getDestValue(retJoSigninInfo, "output.signinoutb.sign_no");
                        if (mIS.saveSignRecord(Global.curEvt.signno,out errMsg) != 0)
                        {
                            retStr = JsonHelper.setIrisReturnValue(0, "中心签到成功但插入签到表失败:" + errMsg,null).ToString();
                        }
                        else
                        {
                            retStr = JsonHelper.setIrisReturnValue(0, "签到成功", retJoSigninInfo).ToString();
                        }
                    }

                }
                else
                {
                    retStr = JsonHelper.setIrisReturnValue(0, "初始化成功！", null).ToString();
                }
                return retStr;
            }
            catch (Exception e)
            {
                retStr = JsonHelper.setExceptionJson(-100,"Init 异常",e.Message).ToString();
                return retStr;
            }
            finally
            {
                Global.writeLog("初始化结果：" + retStr);
            }
        }

        #region GetPatInfo

        private int init(string inParam, out string outParam)
        {

            outParam = "";
            try
            {
                string errMsg;
                JObject joRetValue = JObject.Parse(Init(inParam));
                if(JsonHelper.parseIrisRtnValue(joRetValue,out errMsg) != 0) 
                {
                    outParam = JsonHelper.setExceptionJson(-100,"GetPatientInfo(读卡)","初始化失败："+errMsg).ToString();
                    return -1;
                }
                return 0;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-100,"GetPatientInfo(读卡)","初始化异常："+e.Message).ToString();
                return -1;
            }
        }
        public string GetPatientInfo(string InParam)
        {
            Global.writeLog("GetPatientInfo入参:" + JsonHelper.Compress(InParam));

            string outParam = "";

            if (init(InParam, out outParam) != 0)
            {
                outParam = outParam;
                return outParam;
            }
            JObject joInParam = JObject.Parse(InParam);
            string sBusinessType = JsonHelper.getDestValue(joInParam, "businessType");

            try
            {
                switch (sBusinessType)
                {
                    case "M1":
                        if(hBus.readCard(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-100, "读卡失败！", outParam).ToString();
                            return outParam;
                        }

                        if (hBus.showPatInfo(outParam,out outParam) != 0)
                        {
                            outParam = outParam;
                        }
                        else
                        {
                            outParam = outParam;
                        }

                        break;
                    case "Z1":
                        if(hBus.readCard(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-100, "读卡失败！", outParam).ToString();
                            return outParam;
                        }

                        if (hBus.showPatInfo(outParam, out outParam) != 0)
                        {
                            outParam = outParam;
                        }
                        else
                        {
                            outParam = JsonHelper.setIrisReturnValue(0, "", JObject.Parse(outParam)).ToString();
                        }
                         
                        
                        break;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setIrisReturnValue(-1, "GetPatientInfo发生异常;" + e.Message, null).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("GetPatientInfo出参:" + JsonHelper.Compress(outParam));
            }
        }
        #endregion

        #region Register

        public string Register(string InParam)
        {
            Global.writeLog("Register 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    outParam = outParam;
                    return outParam;
                }

                hBus.GetRegPatInfo(businessType,joInParam,out Global.pat);

                switch (businessType)
                {

                    case "M2":
                        break;
                    case "M2C":
                        break;
                    case "Z0":
                        break;
                    case "Z2":
                        Global.writeLog(Global.pat.insuType);
                        string strBalc = "";
                        if (hBus.showInPatRegisterForm(out strBalc) == 0)
                        {
                            JObject joInpar_2401 = JObject.Parse(JsonHelper.setCenterInpar("2401",strBalc));
                            JObject ret = invoker.invokeCenterService("2401", joInpar_2401);
                            if (JsonHelper.parseCenterRtnValue(ret, out errMsg) == 0)
                            {
                                ret.Add("validflag", 1);
                                ret.Add("regstate", 1);
                                ret.Add("type", 1);
                                Global.pat.mdtrtID = JsonHelper.getDestValue(ret, "output.result.mdtrt_id");
                                if (hBus.insertPatCurInsuInfo(JsonHelper.getDestValue(joParam, "patientInfo"),out outParam) != 0)
                                {
                                    var dialogForm = MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo);
                                    if (DialogResult.Yes == dialogForm)
                                    {
                                        
                                    }
                                    else
                                    {
                                        outParam = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！", outParam).ToString();
                                        return outParam;
                                    }
                                }
                                if (mIS.saveInpatRegisterInfo(joInpar_2401, ret, out outParam) != 0)
                                {
                                    outParam = JsonHelper.setExceptionJson(-1, "云平台保存登记信息", outParam).ToString();
                                    return outParam;
                                }
                                if(hIS.returnRegisterInfo(joInpar_2401, ret, out outParam) != 0)
                                {
                                    outParam = JsonHelper.setExceptionJson(-1, "HIS平台保存登记信息", outParam).ToString();
                                    return outParam;
                                }
                                outParam = JsonHelper.setIrisReturnValue(0, "登记成功", null).ToString();

                            }
                            else
                            {
                                outParam = JsonHelper.setExceptionJson(-1, "展示登记界面", errMsg).ToString();
                                return outParam;
                            }
                        }
                        else
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "展示登记界面", strBalc).ToString();
                            return outParam;
                        }
                        
                        break;

                    case "Z2C":
                        var dialogForm2 = MessageBox.Show("即将进行取消中心医保登记，确定继续吗？", " 询问？ ", MessageBoxButtons.YesNo);
                        if (DialogResult.Yes == dialogForm2)
                        {

                        }
                        else
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "收费员撤销取消登记操作！", outParam).ToString();
                            return outParam;
                        }

                        string strJypt = "2404";
                        if (cBus.cancleRegister(strJypt,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心取消登记失败，", outParam).ToString();
                            return outParam;
                        }
                        if(mIS.cancleRegister(1,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心取消登记成功，但云医保平台取消失败，", outParam).ToString();
                            return outParam;
                        }
                        if(hIS.cancleRegister(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心和云医保平台取消登记成功，但HIS取消失败，", outParam).ToString();
                            return outParam;
                        }

                        outParam = JsonHelper.setIrisReturnValue(0, "取消医保登记成功",null).ToString();

                        break;
                    case "Z6":
                        
                        break;
                    case "Z6C":
                        strJypt = "2405";
                        if(cBus.cancleRegister(strJypt, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消出院登记",errMsg).ToString();
                            return outParam;
                        }
                        outParam = JsonHelper.setIrisReturnValue(0, "取消出院登记成功",null).ToString();
                        break;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "Register 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setIrisReturnValue(-1, "Register 发生异常;" + e.Message, null).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Register 出参:" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region FeeUPLoad

        public string FeeUpload(string InParam)
        {
            Global.writeLog("FeeUpload 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";
            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    outParam = outParam;
                    return outParam;
                }
                hBus.GetFeeHisInfo(businessType, joInParam, out Global.pat);

                switch (businessType)
                {
                    case "M3":

                    case "M3C":
                        return outParam;
                    case "Z3":
                        if (mIS.queryRegisterInfo(1, out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                            return outParam;
                        }

                        break;
                    case "Z3C":
                        if(cBus.cancleFeeUpload("2302",out errMsg)!=0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消中心费用",errMsg).ToString();
                            return outParam;
                        }
                        else
                        {
                            if (mIS.deleteFee(out errMsg) != 0)
                            {
                                outParam = JsonHelper.setExceptionJson(-1, "删除医保平台费用", errMsg).ToString();
                                return outParam;
                            }
                            else
                            {
                                outParam = JsonHelper.setIrisReturnValue(0, "住院费用上传取消成功", null).ToString();
                                return outParam;
                            }
                        }
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                JObject joPat = JObject.Parse(outParam);
                Global.pat.medType = JsonHelper.getDestValue(joPat, "data.MedicalType");
                Global.pat.insuType = JsonHelper.getDestValue(joPat, "data.InsuType");

                cBus.cancleFeeUpload("2302", out errMsg);
                mIS.deleteFee(out errMsg);

                if (hIS.getHisFee(Global.pat, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "获取HIS费用", outParam).ToString();
                    return outParam;
                }
                JObject joFee = JObject.Parse(outParam);

                if (mIS.convertHisFeeWithInsuCode(joFee, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "转换HIS费用", outParam).ToString();
                    return outParam;
                }

                JArray jaFeeInfo = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam), "data"));
                if (hBus.uploadFeeToCenter("2301", 10, jaFeeInfo, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "上传费用", outParam).ToString();
                    return outParam;
                }

                outParam = JsonHelper.setIrisReturnValue(0, "住院费用上传成功", null).ToString();

                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("FeeUpload 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region SettLement

        public string Settlement(string InParam)
        {
            Global.writeLog("Settlement 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    outParam = outParam;
                    return outParam;
                }
                hBus.GetSettlementHisInfo(businessType,joInParam, out Global.pat);

                switch (businessType)
                {
                    case "M4":
                        OutpatientRegistration op = new OutpatientRegistration();
                        if (op.ShowDialog() == DialogResult.OK)
                        {
                            outParam = "调用结束";
                        }
                        break;
                    case "M4C":
                        break;

                    case "M5":

                        //读卡获取经办人姓名、登记号等参保人信息
                        string strData = "";
                        if(hBus.readCard(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-100, "读卡失败！", outParam).ToString();
                            return outParam;
                        }
                        strData = outParam;

                        //调用病人选择界面
                        if (hBus.showPatInfo(strData,out outParam) != 0)
                        {
                            outParam = outParam;
                            return outParam;
                        }
                        strData = outParam;
                        //从病人选择界面获取选择的病人的信息

                        if(hBus.setGlobalPatAfaterShowPatInfo(strData, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "setGlobalPatAfaterShowPatInfo", errMsg).ToString();
                            return outParam;
                        }
                       
                        //显示登记界面
                        Global.writeLog(Global.pat.insuplc_admdvs);
                        if (Global.pat.insuplc_admdvs.Substring(0, 4) != Global.inf.areaCode.Substring(0, 4))
                        {
                            Global.inf.areaCode = "369900";
                        }

                        if(hBus.showOutPatRegisterForm(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1,"显示登记面板",outParam).ToString();
                            return outParam;
                        }

                        JObject joResult = JObject.Parse(outParam);
                        JObject joInfos =JObject.Parse(JsonHelper.getDestProperty(joResult, "data"));
                        joInfos = JObject.Parse(JsonHelper.setCenterInpar("2201",joInfos));//门诊登记信息

                        JObject joFeeInfo = new JObject();
                        joFeeInfo.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(joResult, "mdtrtinfo")));
                        joFeeInfo.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(joResult, "diseinfo")));
                        joFeeInfo = JObject.Parse(JsonHelper.setCenterInpar("2203", joFeeInfo));//门诊就诊信息上传
                        JObject retJoFeeInfo = invoker.invokeCenterService("2201", joInfos);
                        if (JsonHelper.parseCenterRtnValue(retJoFeeInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "医保挂号", errMsg).ToString();
                            return outParam;
                        }

                        
                        Global.pat.mdtrtID = JsonHelper.getDestValue(retJoFeeInfo, "output.data.mdtrt_id");
                        if(hBus.insertPatCurInsuInfo(strData, out outParam) != 0)
                        {
                            var dialogForm = MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo);
                            if (DialogResult.Yes == dialogForm)
                            {
                                
                            }
                            else
                            {
                                outParam = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！是否继续？", outParam).ToString();
                                return outParam;
                            }
                        }

                        joFeeInfo["input"]["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
                        retJoFeeInfo.Add("validflag", 1);
                        retJoFeeInfo.Add("regstate", 1);
                        retJoFeeInfo.Add("type", 3);
                        if (mIS.saveOutpatRegisterInfo(joInfos, retJoFeeInfo, joFeeInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心登记成功但医保平台保存失败，请联系管理员！", errMsg).ToString();
                            return outParam;
                        }

                        JObject retJoMdtrtInfo = invoker.invokeCenterService("2203", joFeeInfo);
                        if (JsonHelper.parseCenterRtnValue(retJoMdtrtInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "门诊就诊信息上传", errMsg).ToString();
                            return outParam;
                        }

                        if (hBus.uploadFee("2204", 50,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "费用上传", outParam).ToString();
                            return outParam;
                        }

                        if (mIS.getSumFee(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", outParam).ToString();
                            return outParam;
                        }
                        JObject joSumFee = JObject.Parse(outParam);

                        JObject joSettlement = JObject.Parse(JsonHelper.getDestValue(joResult, "settlement"));
                        joSettlement["mdtrt_id"] = Global.pat.mdtrtID;
                        joSettlement["medfee_sumamt"] = JsonHelper.getDestValue(joSumFee, "data.Sumamt");


                        //获取中心预结算信息
                        if (hBus.preSettlement_OutPat(joSettlement, out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                            return outParam;
                        }
                        JObject joSettleInfo = new JObject();
                        joSettleInfo.Add("data", joSettlement);
                        JObject retJoSettleInfo = invoker.invokeCenterService("2207", JsonHelper.setCenterInpar("2207", joSettleInfo));


                        if (JsonHelper.parseCenterRtnValue(retJoSettleInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                            return outParam;
                        }
                        if (mIS.saveSettlement(retJoSettleInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                            return outParam;
                        }
                        if (mIS.saveSettlementDetail(retJoSettleInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
                            Global.writeLog(outParam);
                            MessageBox.Show(errMsg);
                        }


                        JObject joSetlinfo = JObject.Parse(JsonHelper.getDestValue(retJoSettleInfo, "output.setlinfo"));//返回给HIS的字段
                        if (hIS.returnOutpatSettlementInfo(joSettlement, joSetlinfo, out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                            return outParam;
                        }
                        JObject joReturn = JObject.Parse(outParam);

                        hBus.returnToFrontEndAfterSettlement(retJoSettleInfo, joReturn, out outParam);

                        outParam = JsonHelper.setIrisReturnValue(0, "结算成功", JObject.Parse(outParam)).ToString();
                        return outParam;

                    case "M5C"://门特解除结算
                        if(cBus.cancleSettlement("2208",out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消中心结算", outParam).ToString();
                            return outParam;
                        }
                        if(mIS.cancleSettlement(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消平台结算信息", outParam).ToString();
                        }
                        if (cBus.cancleFeeUpload("2205",out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消中心费用", errMsg).ToString();
                            return outParam;
                        }
                        if (mIS.deleteFee(out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "删除医保平台费用", errMsg).ToString();
                            return outParam;
                        }
                        if(cBus.cancleRegister("2202",out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心取消登记失败，", outParam).ToString();
                            return outParam;
                        }
                        if (mIS.cancleRegister(3,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心取消登记成功，但云医保平台取消失败，", outParam).ToString();
                            return outParam;
                        }
                        if (hIS.cancleSettlementInfo(joParam,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消HIS结算信息", outParam).ToString();
                            return outParam;
                        }
                        outParam = JsonHelper.setIrisReturnValue(0, "取消结算成功", null).ToString();
                        return outParam;
                    case "Z4":

                            //获取中心预结算信息
                            JObject joPreSettle = new JObject();
                            if (hBus.preSettlement("2303", out joPreSettle, out outParam) != 0)
                            {
                                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                                return outParam;
                            }

                        outParam = JsonHelper.setIrisReturnValue(0, "预结算成功", null).ToString();


                        return outParam;

                    case "Z4C":
                        outParam = JsonHelper.setExceptionJson(-100, "该接口不支持预结算取消！", null).ToString();
                        return outParam;


                    case "Z5":

                        //获取中心预结算信息
                        JObject joPreSettleInfo;
                        if (hBus.preSettlement("2303", out joPreSettleInfo, out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                            return outParam;
                        }
                        //获取预结算信息（上一步已经获取）
                        JObject joSettleParamInfo = JObject.Parse(JsonHelper.getDestValue(joPreSettleInfo, "Settlement"));
                        joSettleParamInfo.Add("data", joSettleParamInfo);//住院结算信息
                        JObject joOperateInfo = JObject.Parse(JsonHelper.getDestValue(joPreSettleInfo, "DischargeRegister"));
                                                    
                        JObject retJoChuYuanDengJi = invoker.invokeCenterService("2402",JsonHelper.setCenterInpar("2402",joOperateInfo));
                        if (JsonHelper.parseCenterRtnValue(retJoChuYuanDengJi, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                            return outParam;
                        }

                        JObject retJoInpatSettleInfo = invoker.invokeCenterService("2304", JsonHelper.setCenterInpar("2304",joSettleParamInfo));
                         
                        if (JsonHelper.parseCenterRtnValue(retJoInpatSettleInfo, out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                            cBus.cancleRegister("2405", out errMsg);
                            return outParam;
                        }
                        if(mIS.saveSettlement(retJoInpatSettleInfo,out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                            return outParam;
                        }
                        if(mIS.saveSettlementDetail(retJoInpatSettleInfo,out errMsg) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
                            Global.writeLog(outParam);
                            MessageBox.Show(errMsg);
                        }

                        JObject joInpatSetlinfo = JObject.Parse(JsonHelper.getDestValue(retJoInpatSettleInfo, "output.setlinfo"));//返回给HIS的字段
                        if (hIS.returnInpatSettlementInfo(joParam, joInpatSetlinfo,out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                            return outParam;
                        }
                        JObject joInpatReturn = JObject.Parse(outParam);

                        hBus.returnToFrontEndAfterSettlement(retJoInpatSettleInfo, joInpatReturn, out outParam);

                        outParam = JsonHelper.setIrisReturnValue(0, "结算成功", JObject.Parse(outParam)).ToString();
                        return outParam;

                    case "Z5C":
                        //住院解除结算
                        if (cBus.cancleSettlement("2305",out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "取消中心结算信息失败！", outParam).ToString();
                            return outParam;
                        }
                        if(mIS.cancleSettlement(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心结算取消成功，医保平台结算信息取消失败！", outParam).ToString();
                            return outParam;
                        }
                        if(hIS.cancleSettlementInfo(joParam, out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", outParam).ToString();
                            return outParam;
                        }
                        if (cBus.cancleRegister("2405", out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(0, "中心，医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！", outParam).ToString();
                            return outParam;
                        }

                        outParam = JsonHelper.setIrisReturnValue(0, "取消结算成功", null).ToString();
                        return outParam;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "Settlement 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "Settlement 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Settlement 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region AgentFun

        public string AgentFun(string InParam)
        {
            Global.writeLog("AgentFun 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    outParam = outParam;
                    return outParam;
                }
                switch (businessType)
                {
                    case "BasicData":
                        MessageBox.Show(businessType);
                        break;
                    case "Exception":

                        HandleException he = new HandleException();
                        if (he.ShowDialog() == DialogResult.OK)
                        {
                        }
                        break;
                    case "CheckAndClearing":
                        MessageBox.Show(businessType);
                        break;
                    case "Print":
                        SettlementChecklist sc;
                        string strPrintData = JsonHelper.getDestValue(joInParam, "insuAdmObj");
                        if (strPrintData == "")//如果为空则走list界面
                        {
                            sc = new SettlementChecklist();
                            sc.ShowDialog();
                        }
                        else
                        {
                            JObject pData = JObject.Parse(strPrintData);      //transform the string into a jObject
                            sc = new SettlementChecklist(pData);
                            string strWinName = JsonHelper.getDestValue((JObject)Global.curEvt.jaSession[0], "groupID");//窗口名称：患者姓名groupID
                            DataTable dtRecord = (DataTable)sc.dgvSettlRecord.DataSource;
                            if (dtRecord.Rows.Count == 1)
                            {
                                sc.btnPrint_Click(null, null);
                            }
                            else
                            {
                                sc.ShowDialog();
                            }
                        }
                        return JsonHelper.setIrisReturnValue(0, "",null).ToString();

                    case "Log":

                        MessageBox.Show(businessType);
                        break;
                    case "RecordUpload":
                        MessageBox.Show(businessType);
                        break;
                    case "HospitalRegister":
                        MessageBox.Show(businessType);
                        break;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "AgentFun 交易", "传入的业务编码不对！").ToString();
                        return outParam;


                }

                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "AgentFun 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("AgentFun 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region Download

        public string Download(string InParam)
        {

            Global.writeLog("Download 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    outParam = outParam;
                    return outParam;
                }

                dynamic jo = new JObject();
                jo.data = joParam["data"];
                string funNO = (string)joParam["funNO"];
                string strInpar;
                switch (businessType)
                {
                    case "DirectoryDownload":
                        strInpar = JsonHelper.setCenterInpar(funNO, jo.ToString());
                        outParam = hBus.Download(funNO, strInpar);
                        break;
                    case "DictionayDownload":
                        strInpar = JsonHelper.setCenterInpar(funNO, jo.ToString());
                        outParam = hBus.downDictionary(strInpar);
                        break;
                    default:

                        break;
                }

                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-100, "Download", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Download 出参：" + outParam);
            }
        }

        #endregion



    }
}
