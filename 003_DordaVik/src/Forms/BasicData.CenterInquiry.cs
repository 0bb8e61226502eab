/*
 * Builds the JSON request body and picks the transaction type for a catalogue query chosen by a
 * numeric index. GetInput switches on the index, sets the out parameter to the matching TradeEnum
 * value and fills a dynamic JObject with that query's fields. The code, name, update time, page
 * number and page size come from the form's text boxes, and the remaining filter fields are sent
 * as empty strings. Index 20 differs: it queries institutions by name and ignores the shared code,
 * date and paging boxes.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        /// <summary>
        /// Only Index values 14 through 20 select a query; any other value matches no case and
        /// returns an empty JObject with trade left at MedicalServiceDirectory.
        /// </summary>
        private JObject GetInput(int Index, out TradeEnum trade)
        {
            // An out parameter must be assigned on every path, so this default is what unmatched
            // indexes hand back to the caller.
            trade = TradeEnum.MedicalServiceDirectory;
            // Declared dynamic so each member assignment below adds a property of that name to the
            // JObject, in assignment order.
            dynamic input = new JObject();
            switch (Index)
            {
                case 14://国家药品目录
                    {
                        trade = TradeEnum.NationalityDrug;
                        // For example, with index 14 the directory code box fills med_list_codg
                        // and the name box fills drug_prodname, while filters such as version and
                        // operation times go out empty.
                        input.med_list_codg = tbDirectoryCode.Text;
                        input.genname_codg = "";
                        input.drug_genname = "";
                        input.drug_prodname = tbDircetoryName.Text;
                        input.reg_name = "";
                        input.tcmherb_name = "";
                        input.mlms_name = "";
                        input.vali_flag = "";
                        input.rid = "";
                        input.ver = "";
                        input.ver_name = "";
                        input.opt_begn_time = "";
                        input.opt_end_time = "";
                        // The update time and paging values are passed as the raw text box
                        // strings, not parsed into dates or numbers, so whatever the user typed is
                        // sent unchanged.
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 15://医保药品目录
                    {
                        trade = TradeEnum.InsuDirectory;
                        input.query_date = "";
                        input.hilist_code = tbDirectoryCode.Text;
                        input.insu_admdvs = "";
                        input.begndate = "";
                        // Unlike the match and institution queries that follow, this query also
                        // sends the name box, here as hilist_name.
                        input.hilist_name = tbDircetoryName.Text;
                        input.wubi = "";
                        input.pinyin = "";
                        input.med_chrgitm_type = "";
                        input.chrgitm_lv = "";
                        input.lmt_used_flag = "";
                        input.list_type = "";
                        input.med_use_flag = "";
                        input.matn_used_flag = "";
                        input.hilist_use_type = "";
                        input.lmt_cpnd_type = "";
                        input.vali_flag = "";
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 16://医疗目录与医保目录匹配信息
                    {
                        trade = TradeEnum.MedicalAndInsuDirectory;
                        input.query_date = "";
                        input.medins_list_codg = "";
                        // Only the code box is read here; the name box has no field in this query.
                        input.hilist_code = tbDirectoryCode.Text;
                        input.list_type = "";
                        input.insu_admdvs = "";
                        input.begndate = "";
                        input.vali_flag = "";
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 17://医疗机构目录
                    {
                        trade = TradeEnum.MedcineOrgDirectory;
                        input.query_date = "";
                        input.fixmedins_code = "";
                        input.medins_list_codg = "";
                        input.medins_list_name = "";
                        input.insu_admdvs = "";
                        input.list_type = "";
                        // The code box fills med_list_codg here, whereas the other queries from 15
                        // on put it in hilist_code.
                        input.med_list_codg = tbDirectoryCode.Text;
                        input.begndate = "";
                        input.vali_flag = "";
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 18://医保目录限价信息
                    {
                        trade = TradeEnum.InsuPriceLimitDirectory;
                        input.query_date = "";
                        input.hilist_code = tbDirectoryCode.Text;
                        input.hilist_lmtpric_type = "";
                        input.overlmt_dspo_way = "";
                        input.insu_admdvs = "";
                        input.begndate = "";
                        input.enddate = "";
                        input.vali_flag = "";
                        input.rid = "";
                        input.tabname = "";
                        input.poolarea_no = "";
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 19://医保目录先自付比例信息
                    {
                        trade = TradeEnum.PrepayPercentDirectory;
                        input.query_date = "";
                        input.hilist_code = tbDirectoryCode.Text;
                        input.selfpay_prop_psn_type = "";
                        input.selfpay_prop_type = "";
                        input.insu_admdvs = "";
                        input.begndate = "";
                        input.enddate = "";
                        input.vali_flag = "";
                        input.rid = "";
                        input.tabname = "";
                        input.poolarea_no = "";
                        input.updt_time = TexDate.Text;
                        input.page_num = TexDQYS.Text;
                        input.page_size = TexBYSJL.Text;
                        break;
                    }
                case 20:
                    {
                        trade = TradeEnum.MedicalOrgination;
                        // The institution type is fixed at "1" rather than read from the form, and
                        // the institution number is left empty so the search is by name.
                        input.fixmedins_type = "1";//医疗机构代码
                        input.fixmedins_name = TexYYMC.Text;//医疗机构名称
                        input.fixmedins_code = "";//定点医药机构编号
                        break;
                    }
            }

            // The cast turns the dynamic value back into its JObject type, holding only the
            // properties set by the matched case.
            return (JObject)input;
        }
    }
}
