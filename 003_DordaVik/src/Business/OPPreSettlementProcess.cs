/*
 * Runs outpatient pre-settlement. It sums the platform fees, then builds a request from the
 * caller's settlement member plus the visit ID, certificate number and fee total, and sends it to
 * the center. The center's setlinfo then goes through four steps in order: HIS notification,
 * insurance code conversion, a cross-check of the summed amounts, and a display form. Each step
 * reads or refills outParam, and any failure ends the chain with code -1.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business
{
    /// <summary>
    /// 门诊预结算
    /// </summary>
    internal class OPPreSettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject joReg)
        {
            JObject jo = new JObject();
            //0.费用查询
            if (mIS.getSumFee(out outParam) != 0)
            {
                return Error(-1, "获取医保费用各项汇总金额");
            }
            //2、中心费用上传_门诊预结算
            JObject joSumFee = JObject.Parse(outParam);
            // The settlement member holds JSON text, which is parsed into the request body.
            JObject input = JObject.Parse(JsonHelper.getDestValue(joReg, "settlement"));
            input["mdtrt_id"] = Global.pat.mdtrtID;
            input["mdtrt_cert_no"] = Utils.ConvertMdtrtcertNo(false);//需要是行数字转换的证件号码里带字母之类
            input["medfee_sumamt"] = JsonHelper.getDestValue(joSumFee, "data.Sumamt");
            //构建需要调用后台的参数
            JObject joTemp = new JObject();
            joTemp.Add("data", input);
            JObject joSettlInfo = invoker.invokeCenterService(TradeEnum.OutpatientPreSettlement, joTemp);
            // outParam now holds the center's parsed reply, which replaces the fee summary.
            if (JsonHelper.parseCenterRtnValue(joSettlInfo, out outParam) != 0)
            {
                return Exception(-1, "出院预结算", outParam);
            }
            //3、返回HIS结算信息接口
            JObject joCoreRtn = JObject.Parse(JsonHelper.getDestValue(joSettlInfo, "output.setlinfo"));
            if (hIS.preSettlement(input, joCoreRtn, out outParam) != 0)
            {
                return Exception(-1, "返回结算信息给HIS", outParam);
            }
            //4、将中心值转换成HIS自己知道的结果内容
            if (mIS.convertSettlementWithInsuCode(joSettlInfo, out outParam) != 0)
            {
                return Exception(-1, "结算信息转换", outParam);
            }
            //5.汇总各类型费用
            /*
                yb_pay:medfee_sumamt
                个人账户:acct_pay
                现金支付:cash_payamt
                减免:hifes_parm.
             */
            string errorMessage = "";
            // A second, separate parse of output.setlinfo; this object is cross-checked and then
            // attached to the returned JSON.
            JObject joPreSetl = JObject.Parse(JsonHelper.getDestValue(joSettlInfo, "output.setlinfo"));
            // joSumFee is reused as the out target; its fee total has already been copied into
            // input.
            if (hIS.sumInsuRtnSettlInfo(joPreSetl, out joSumFee, out errorMessage) != 0)
            {
                return Exception(-1, "勾稽关系不符合标准，请联系管理员！", errorMessage);
            }
            //6、显示前端页面
            JObject joOutPut = JObject.Parse(outParam);
            if (hBus.showSettlementForm(joOutPut, out outParam) != 0)
            {
                return Exception(-1, "结算信息展示", outParam);
            }

            // The result is a copy of the request plus setlinfo, with the certificate number taken
            // from ConvertMdtrtcertNo(true) instead of the value that was sent.
            jo = (JObject)input.DeepClone();
            jo.Add("setlinfo", joPreSetl);
            jo["mdtrt_cert_no"] = Utils.ConvertMdtrtcertNo(true);
            outParam = jo.ToString();
            return Success();
        }
    }
}
