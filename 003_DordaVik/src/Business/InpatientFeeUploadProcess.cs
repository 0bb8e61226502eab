/*
 * Uploads the fee details of an inpatient stay. The platform registration supplies the medical and
 * insurance type and previous uploads are cleared. HIS fees are then fetched, converted to
 * insurance codes and sent to the center.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 住院费用明细上传
    /// </summary>
    class InpatientFeeUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string strLog = "";

            if (mIS.queryRegisterInfo(1, out outParam) != 0)
            {
                return Exception("查询患者云平台登记信息", outParam);
            }
            JObject patJson = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(patJson, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(patJson, "data.InsuType");

            // Earlier uploads are withdrawn at the center and on the platform without checking the
            // results. A repeat upload therefore does not stack on old fees, and a patient with
            // nothing uploaded yet is not blocked.
            cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out strLog);
            mIS.deleteFee(out strLog);

            // Pre-analysis runs only when analysis is switched on for the current event. If it
            // fails, the upload stops before any HIS fees are read.
            if (Global.curEvt.ext.isOpenAnalysis) {
                if (hBus.PreAnalysis("4", "", out strLog) != 0) {
                    return Exception("事前分析", strLog);
                }
            }

            //从HIS平台取住院费用明细
            if (hIS.getHisFee(Global.pat, out outParam) != 0)
            {
                return Exception("获取HIS费用", outParam);
            }

            //平台费用转换为医保费用
            JObject hisFee = JObject.Parse(outParam);
            if (mIS.convertHisFeeWithInsuCode(hisFee, out outParam) != 0) {
                return Exception("转换HIS费用", outParam);
            }
            JArray jaFee = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam), "data"));

            //上传费用
            if (hBus.uploadFeeToCenter(TradeEnum.InpatientFeeUpload, 50, jaFee, out outParam) != 0)
            {
                return Exception("上传费用", outParam);
            }
            return IrisReturn("住院费用上传成功");
        }

    }

}
