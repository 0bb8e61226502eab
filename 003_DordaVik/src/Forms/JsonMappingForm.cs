/*
 * Turns two JSON samples into flat lists of field paths, lets the user build a list of field
 * mappings from them, and hands that list to a JsonMapper for a test conversion or a save.
 * parseJsonToList flattens each text box into dotted paths, and lstBase and lstLocal show the
 * fields that are not yet mapped. AddMapping, fixValue_Click, AddGlobalVar and saveToExpand_Click
 * each add entries to fieldMappings and a matching "source>target" row to lstMap.
 * lstMap_DoubleClick and QuerySelectedField later split that row text on the separator to find the
 * entry again, so the row text and the entry must stay in step. The radio buttons set baseToLocal,
 * which picks whether the mapper's input or output mapping is loaded; the loaded list is tested
 * and saved under the direction it was loaded in.
 */
namespace DordaVik.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Helper;
    using Common;
    using MessageBox = System.Windows.Forms.MessageBox;
    using Newtonsoft.Json.Linq;
    using Microsoft.VisualBasic;

    public partial class JsonMappingForm : Form
    {
        /// <summary>
        /// The working mapping list. loadConfig replaces it with the mapper's list. A path under an
        /// array is stored as a parent entry such as "data.list[]" whose Child list holds paths
        /// relative to it, such as "name".
        /// </summary>
        private List<FieldMapping> fieldMappings = new List<FieldMapping>();

        /// <summary>
        /// True means input mapping (base to local) and false means output mapping. It is reread
        /// from radioInput on map, on load and whenever the radio changes.
        /// </summary>
        bool baseToLocal = true;
        /// <summary>
        /// Holds the direction passed to the constructor and is not changed when the radio button
        /// later changes baseToLocal.
        /// </summary>
        bool orginInputFlag = true;
        /// <summary>
        /// The direction of the list in fieldMappings: set when it is loaded and turned by
        /// btnChange_Click. Test and save hand the list to the mapper under it, so switching the
        /// radio after a load does not store one direction's list as the other's.
        /// </summary>
        bool mappingInput = true;
        /// <summary>
        /// Joins source and target in lstMap rows. Rows are split back apart on this character, so
        /// a path that contains "&gt;" would split into more than two parts.
        /// </summary>
        string separator = ">";

        public JsonMappingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null only after the parameterless constructor, until loadConfig creates it from
        /// txtName.Text. There the name stays editable, so each load builds it anew.
        /// </summary>
        JsonMapper mapper ;

        /// <summary>
        /// Suffix added to the path of an array property, e.g. "c" holding an array becomes
        /// "a.c[]". It is also the marker AddMapping and fixValue_Click look for when grouping
        /// array children.
        /// </summary>
        string arrayPattern = "[]";

        public JsonMappingForm(string baseJson, string localJson, string tradeName, bool inputFlag=true)
        {
            // txtName is disabled below so that the trade name shown always matches the one the
            // mapper was built with.
            InitializeComponent();
            this.txtBase.Text = baseJson;
            this.txtLocal.Text = localJson;
            this.txtName.Text = tradeName;
            this.baseToLocal = inputFlag;
            this.orginInputFlag = inputFlag;
            mapper = new JsonMapper(txtName.Text);
            txtName.Enabled = false;
        }

        private void JsonMappingForm_Load(object sender, EventArgs e)
        {
            // loadFieldMapping below sets this back to true.
            btnMap.Enabled =false;
            // Checking radioOutput unchecks radioInput, which fires radioInput_CheckedChanged.
            // This must happen before loadConfig, because loadConfig reads radioInput.Checked.
            if (!baseToLocal)
            {
                this.radioOutput.Checked = true;
            }
            // The field lists must be filled first, because loadConfig removes paths that are
            // already mapped from them.
            loadFieldMapping();
            loadConfig();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
           loadFieldMapping();
        }

        /// <summary>
        /// Rebuilds both path lists from the text boxes and skips a box that is blank.
        /// JObject.Parse throws on invalid JSON or a root that is not an object, and this method
        /// does not catch it.
        /// </summary>
        private void loadFieldMapping()
        {
            lstBase.Items.Clear();
            lstLocal.Items.Clear();
            btnMap.Enabled =true;
            if (!string.IsNullOrEmpty(txtBase.Text.Trim()))
            {
                JObject jsonObj = JObject.Parse(txtBase.Text);
                parseJsonToList(jsonObj, lstBase, new StringBuilder());
            }
            if (!string.IsNullOrEmpty(txtLocal.Text.Trim()))
            {
                JObject jsonObj = JObject.Parse(txtLocal.Text);
                parseJsonToList(jsonObj, lstLocal, new StringBuilder());
            }
        }

        /// <summary>
        /// 解析为属性树
        /// </summary>
        /// <param name="jToken"></param>
        /// <param name="lstBox"></param>
        /// <param name="sb"></param>
        private void parseJsonToList(JToken jToken, ListBox lstBox, StringBuilder sb)
        {
            // A property adds ".name" to the path prefix (just "name" at the root) and then walks
            // its value. Example: {"a":{"b":1,"c":[{"d":2}]}} lists "a.b" and "a.c[].d".
            if (jToken is JProperty)
            {
                JProperty jProperty = (JProperty)jToken;
                if (sb.Length > 0)
                {
                    sb.Append(".");
                }

                sb.Append(jProperty.Name);
                parseJsonToList(jProperty.Value, lstBox, sb);
            }
            else if (jToken is JArray)
            {
                JArray jArray = (JArray)jToken;
                // An array adds "[]" to the path. Only its first element is walked, so an empty
                // array lists nothing and elements after the first are ignored.
                sb.Append(arrayPattern);
                if (jArray.Count > 0)
                {
                    JToken firstElement = jArray[0];
                    // The first element gets a copy of the prefix, so an array of scalars such as
                    // [1,2] lists the single path "a.c[]".
                    parseJsonToList(firstElement, lstBox, new StringBuilder(sb.ToString()));
                }
            }
            else if (jToken is JObject)
            {
                JObject jObject = (JObject)jToken;
                foreach (JProperty jProp in jObject.Properties())
                {
                    // Each property gets its own copy of the parent prefix. With one shared
                    // builder, sibling names would pile up, e.g. "a.b.c" instead of "a.c". An
                    // empty object lists nothing.
                    parseJsonToList(jProp, lstBox, new StringBuilder(sb.ToString()));
                }
            }
            else
            {
                // Any other token, including a JSON null, is a leaf and its full path is listed.
                lstBox.Items.Add(sb.ToString());
            }
        }

        /// <summary>
        /// 基线版与地方版属性映射
        /// </summary>
        private void btnMap_Click(object sender, EventArgs e)
        {
            // Both lists need a selection before AddMapping can read SelectedItem.
            baseToLocal = radioInput.Checked;
            if (this.lstBase.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中基线版属性!");
                return;
            }
            if (this.lstLocal.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中地方版属性!");
                return;
            }

            AddMapping();
        }

        private void AddMapping()
        {
            FieldMapping fieldMapping = new FieldMapping();
            // The base path starts as Source and the local path as Target.
            string txtKey = lstBase.SelectedItem.ToString();
            string txtValue = lstLocal.SelectedItem.ToString();
            fieldMapping.Source = txtKey;
            fieldMapping.Target = txtValue;

            string txt = fieldMapping.Source + separator + fieldMapping.Target;
            // For output mapping the local path becomes Source. The row text is built before the
            // swap so that it still reads Source>Target after it.
            if (!baseToLocal)
            {
                txt = fieldMapping.Target + separator + fieldMapping.Source;
                fieldMapping.Source = this.lstLocal.SelectedItem.ToString();
                fieldMapping.Target = this.lstBase.SelectedItem.ToString();
            }

            if ("saveToExpand".Equals(fieldMapping.Expression))
            {
                txt += "(*)";
            }

            FieldMapping arrayField = null;
            List<FieldMapping> arrayFieldMapping = null;
            // Array grouping runs only when both paths contain "[]". Split on the characters '['
            // and ']' keeps the text before the first '['. Example: "data.list[].name" gives the
            // parent "data.list[]" and, after the Replace below, the child "name". For nested
            // arrays such as "a[].b[].c", only the outer array is grouped, leaving the child
            // "b[].c".
            if (fieldMapping.Source.Contains(arrayPattern) && fieldMapping.Target.Contains(arrayPattern))
            {
                txtKey = fieldMapping.Source.Split(arrayPattern.ToCharArray())[0] + arrayPattern;
                txtValue = fieldMapping.Target.Split(arrayPattern.ToCharArray())[0] + arrayPattern;
                // Reuses the parent entry that has the same parent Source and Target pair, so
                // several children collect under one entry.
                arrayField = fieldMappings.FirstOrDefault(m => m.Source == txtKey && m.Target == txtValue) ?? new FieldMapping();
                arrayFieldMapping = arrayField.Child ?? new List<FieldMapping>();
                arrayField.Source = txtKey;
                arrayField.Target = txtValue;

                fieldMapping.Source = fieldMapping.Source.Replace((txtKey + "."), "");
                fieldMapping.Target = fieldMapping.Target.Replace((txtValue + "."), "");
            }

            if (arrayFieldMapping != null)
            {
                if (!arrayFieldMapping.Contains(fieldMapping))
                {
                    arrayFieldMapping.Add(fieldMapping);
                    arrayField.Child = arrayFieldMapping;
                    // A parent is added to the top-level list only once, the first time it gets a
                    // child.
                    if (!fieldMappings.Contains(arrayField))
                    {
                        fieldMappings.Add(arrayField);
                    }
                }
            }
            else
            {
                fieldMappings.Add(fieldMapping);
            }

            // The row shows full paths even for array children, and both paths leave their lists
            // so each one is mapped at most once.
            this.lstMap.Items.Add(txt);
            this.lstLocal.Items.Remove(this.lstLocal.SelectedItem);
            this.lstBase.Items.Remove(this.lstBase.SelectedItem);
        }

        /// <summary>
        /// 已映射的属性双击返回一级菜单
        /// </summary>
        private void lstMap_DoubleClick(object sender, EventArgs e)
        {
            if (this.lstMap.SelectedItem == null)
                return;
            // Row text is split on '>'. In input mode fields[0] is the base path, and in output
            // mode it is the local path, which the branches below follow.
            string txtMap = lstMap.SelectedItem.ToString();
            string[] fields = txtMap.Split(separator.ToCharArray());
            // A fixed-value row ("path>【value】") holds no base path, so no path is put back into
            // the lists for it.
            if (!fields[1].Contains("【"))
            {
                if (baseToLocal)
                {
                    if (!this.lstBase.Items.Contains(fields[0])) this.lstBase.Items.Add(fields[0]);
                    if (!this.lstLocal.Items.Contains(fields[1])) this.lstLocal.Items.Add(fields[1]);
                }
                else
                {
                    if (!this.lstBase.Items.Contains(fields[1])) this.lstBase.Items.Add(fields[1]);
                    if (!this.lstLocal.Items.Contains(fields[0])) this.lstLocal.Items.Add(fields[0]);
                }
            }

            fields[1] = fields[1].Replace("【】", "");
            // The matching entry, if any, is dropped from fieldMappings along with the row.
            var field = QuerySelectedField();   
            if (field != null)
            {
                //删除映射对象
                fieldMappings.Remove(field);
            }
            else
            {
                // An array child sits in its parent's Child list with relative paths, so its row
                // is rebuilt as loadChildMapping shows it; a parent goes with its last child.
                fieldMappings.RemoveAll(p => p.Child != null && p.Child.RemoveAll(c => txtMap == (string.IsNullOrEmpty(c.Source)
                    ? p.Target + "." + c.Target + separator + "【" + c.Value + "】"
                    : p.Source + "." + c.Source + separator + p.Target + "." + c.Target)) > 0 && p.Child.Count == 0);
            }
            this.lstMap.Items.Remove(lstMap.SelectedItem);
        }

        /// <summary>
        /// 获取已映射属性列表的选中节点
        /// </summary>
        /// <returns></returns>
        private FieldMapping QuerySelectedField()
        {
            // Returns null when no row is selected, so the conversion menu items do nothing in
            // that case.
            if (this.lstMap.SelectedItem == null)
                return null;
            string txtMap = lstMap.SelectedItem.ToString();
            string[] fields = txtMap.Split(separator.ToCharArray());
            // Strips the brackets so that a fixed-value row "x.y>【01】" gives the value "01".
            string txtValue = fields[1].Replace("【", "").Replace("】", "");
            // Matches a path pair by Source and Target, or a fixed value by Target and Value. Only
            // top-level entries are searched, so an array child, stored with relative paths, does
            // not match its full-path row; lstMap_DoubleClick looks for that child itself.
            var field = fieldMappings.FirstOrDefault(m => (m.Source == fields[0] && m.Target == fields[1]) || (m.Target == fields[0] && m.Value == txtValue));
            return field;
        }

        /// <summary>
        /// 加载转换配置
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            // A trade name is required before a load.
            if (string.IsNullOrEmpty(this.txtName.Text))
            {
                MessageBox.Show("请输入交易名称!");
                return;
            }

            //加载配置前提示
            if (lstMap.Items.Count > 0)
            {
                // Asks for confirmation only when rows already exist. loadConfig clears lstMap
                // either way.
                if (!Utils.Confirm("加载配置将清除已有配置，您确定要加载吗？"))
                {
                    return;
                }

                lstMap.Items.Clear();
            }
            loadConfig();
            
        }

        private void loadConfig()
        {
            // The direction is taken from the radio button at load time, not from the constructor
            // flag.
            baseToLocal = radioInput.Checked;
            mappingInput = baseToLocal;
            // txtName is enabled only after the parameterless constructor, where the name the
            // mapper was built with may have been changed since.
            if (mapper == null || txtName.Enabled)
            {
                mapper = new JsonMapper(txtName.Text);
            }

            // Reload runs before every read. Assigning the returned list drops any unsaved edits
            // held in the previous fieldMappings.
            mapper.reload();
            if (baseToLocal)
            {
                this.fieldMappings = mapper.GetInputMapping();
                loadConfigMapping();

            }
            else
            {
                this.fieldMappings = mapper.GetOutputMapping();
                loadConfigMapping();
            }
        }
 
        /// <summary>
        /// 加载配置到界面显示
        /// </summary>
        private void loadConfigMapping(bool clearFlag = true)
        {
            // A null or empty list leaves lstMap empty.
            lstMap.Items.Clear();
            if (this.fieldMappings?.Count > 0)
            {
                this.fieldMappings.ForEach(map =>
                {
                    // A parent entry gets no row of its own. Its children are shown with the
                    // parent paths as prefixes, e.g. parent "data.list[]" and child "name" show as
                    // "data.list[].name".
                    if (map.Child != null)
                    {
                        map.Child.ForEach(m => loadChildMapping(m, clearFlag, map.Source + ".", map.Target + "."));
                    }
                    else
                    {
                        loadChildMapping(map);
                    }
                });
            }
        }

        private void loadChildMapping(FieldMapping map, bool clearFlag = true, string srcRoot = "", string destRoot = "")
        {
            string txt = srcRoot + map.Source + separator + (destRoot) + map.Target;

            if ("SaveToExpand".Equals(map.Expression))
            {
                txt += "(*)";
            }

            // An entry with no Source is a fixed value and is shown as "target>【value】". Its paths
            // are not removed from the lists.
            if (string.IsNullOrEmpty(map.Source))
            {
                txt = destRoot + map.Target + separator + "【" + map.Value + "】";
            }
            else
            {
                // Removal uses the full prefixed path. ListBox.Items.Remove does nothing when the
                // item is absent. btnChange_Click passes false so that the lists are left as they
                // are.
                if (clearFlag)
                {
                    this.lstBase.Items.Remove(srcRoot + map.Source);
                    this.lstLocal.Items.Remove(destRoot + map.Target);
                }
            }
            lstMap.Items.Add(txt);
        }

        /// <summary>
        /// 测试转换效果
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Returns without any message when no mapper exists.
            if (this.mapper == null)
            {
                return;
            }
            try
            {
                // If fieldMappings is null, the output box gets this empty object.
                JObject joResult = new JObject();
                if (mappingInput)
                {
                    if (fieldMappings != null)
                    {
                        // The list is pushed into the mapper before mapping, so a test uses
                        // unsaved edits. Both directions read their input from txtBase and write
                        // the result over txtLocal.
                        mapper.SetInputMapping(fieldMappings);
                        joResult = mapper.MapRequest<JObject, JObject>(JObject.Parse(txtBase.Text));
                    }

                }
                else
                {
                    if (fieldMappings != null)
                    {
                        mapper.SetOutputMapping(fieldMappings);
                        joResult = mapper.MapResponse<JObject, JObject>(JObject.Parse(txtBase.Text));
                    }
                }
                txtLocal.Clear();
                txtLocal.AppendText(JsonHelper.toJsonString(joResult));
            }
            catch (Exception ex)
            {
                // Parse and mapping errors are shown as a message, and txtLocal is left unchanged.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 保存映射
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            //覆盖前弹出提示
            if (!Utils.Confirm("将覆盖原有数据，您确定要保存吗？"))
            {
                return;
            }

            // The list is stored as input or output mapping according to the direction it was
            // loaded under (or turned to by btnChange_Click), whatever the radio shows since.
            if (mappingInput)
            {
                mapper.SetInputMapping(this.fieldMappings);
            }
            else
            {
                mapper.SetOutputMapping(this.fieldMappings);
            }
            mapper.Save();
            MessageBox.Show("保存成功!");
        }

        private void radioInput_CheckedChanged(object sender, EventArgs e)
        {
            // This fires both when radioInput is checked and when it is unchecked, since checking
            // radioOutput unchecks it. That keeps the flag in step either way.
            baseToLocal = radioInput.Checked;
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            // Passes the current list to the mapper's ChangeDirection and then redraws the rows
            // without removing anything from the path lists.
            mapper.ChangeDirection(fieldMappings);
            mappingInput = !mappingInput;
            if (orginInputFlag)
            {
                loadConfigMapping(false);
            }
            else
            {
                loadConfigMapping(false);
            }
        }

        private void btnMockLocal_Click(object sender, EventArgs e)
        {
            this.txtLocal.Clear();
            // Fills the local JSON box with mock data for the current direction and trade name,
            // replacing what was there.
            this.txtLocal.AppendText(Utils.MockData(this.radioInput.Checked, this.txtName.Text));
        }

        private void txtLocalName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // FindString does a prefix match that ignores case and returns -1 when nothing
                // matches. Setting -1 clears the selection.
                int i =this.lstLocal.FindString(txtLocalName.Text.Trim());
                this.lstLocal.SelectedIndex = i;
            }
        }

        private void btnExchange_Click(object sender, EventArgs e)
        {
            // Only the texts are swapped. The path lists change only after the next load.
            string temp = txtBase.Text ;
            this.txtBase.Text = this.txtLocal.Text;
            this.txtLocal.Text = temp;
        }

        private void txtBaseName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                int i = this.lstBase.FindString( txtBaseName.Text.Trim() );
                this.lstBase.SelectedIndex = i;
            }
        }

        private void fixValue_Click(object sender, EventArgs e)
        {
            if (this.lstLocal.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中地方版属性!");
                return;
            }
            // InputBox returns an empty string when cancelled, so a cancel still adds a fixed
            // value of "".
            string text = Interaction.InputBox("请输入", "", "");
            string txt = lstLocal.SelectedItem?.ToString() + separator + "【" + text + "】";
            this.lstMap.Items.Add(txt);

            string target = lstLocal.SelectedItem.ToString();
            if (target.Contains(arrayPattern))
            {
                // Keeps the path up to and including "[]" (IndexOf plus the two characters).
                // Example: "data.list[].code" gives the root "data.list[]" and the subKey "code".
                string root = target.Substring(0, target.IndexOf(arrayPattern) + 2);
                // The parent is found by Target alone, so a fixed value can join an array entry
                // that already holds path mappings.
                var (isExist, fieldMapping) = GetFieldMappingByTarget(root);
                if (!isExist)
                {
                    fieldMappings.Add(fieldMapping);
                }
                fieldMapping.Target = root;
                List<FieldMapping> arrayFieldMapping = fieldMapping.Child ?? new List<FieldMapping>();
                fieldMapping.Child = arrayFieldMapping;
                string subKey = target.Replace((root + "."), "");
                // A child that already has the same relative Target is overwritten rather than
                // duplicated.
                var subMapping = arrayFieldMapping.FirstOrDefault(m => m.Target == subKey);
                if (subMapping == null)
                {
                    subMapping = new FieldMapping();
                    arrayFieldMapping.Add(subMapping);
                }
                // A null Source is what loadChildMapping and QuerySelectedField treat as a fixed
                // value.
                subMapping.Source = null;
                subMapping.Target = subKey;
                subMapping.Value = text;
            }
            else
            {
                // An entry that already has this Target is reused, and only its Target and Value
                // are set.
                var (isExist, fieldMapping) = GetFieldMappingByTarget(target);
                if (!isExist)
                {
                    fieldMappings.Add(fieldMapping);
                }
                fieldMapping.Target = target;
                fieldMapping.Value = text;
            }
            this.lstLocal.Items.Remove(lstLocal.SelectedItem);
        }

        /// <summary>
        /// Returns whether an entry with this Target exists. On a miss it returns a new entry that
        /// is not in the list, and the caller must add it.
        /// </summary>
        private (bool, FieldMapping) GetFieldMappingByTarget(string target)
        {
            var fieldMapping = fieldMappings.FirstOrDefault(m => m.Target == target);
            if (fieldMapping == null)
            {
                fieldMapping = new FieldMapping();
                return (false, fieldMapping);
            }

            return (true, fieldMapping);
        }

        /// <summary>
        /// Example: key "age" gives Source "Global_age" and the row "Global_age&gt;x.y". The target
        /// is always the selected local path, whatever the direction.
        /// </summary>
        private void AddGlobalVar(string key)
        {
            if (this.lstLocal.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中地方版属性!");
                return;
            }
            FieldMapping fieldMapping = new FieldMapping();
            fieldMapping.Target = this.lstLocal.SelectedItem.ToString();
            fieldMapping.Source = "Global_" + key;
            fieldMapping.Expression = "GlobaVariables";

            fieldMappings.Add(fieldMapping);
            string txt = fieldMapping.Source + separator + fieldMapping.Target;
            this.lstMap.Items.Add(txt);
            this.lstLocal.Items.Remove(this.lstLocal.SelectedItem);
        }

        /// <summary>
        /// Each handler below passes a fixed key, and that key, not the menu item's name, becomes
        /// the Source. For example, insuadm_admvs writes "Global_mdtrtarea".
        /// </summary>
        private void medtrt_id_Click(object sender, EventArgs e)
        {
            AddGlobalVar("mdtrtid");
        }

        private void insuplc_admvs_Click(object sender, EventArgs e)
        {
            AddGlobalVar("insuplc");
        }

        private void insuadm_admvs_Click(object sender, EventArgs e)
        {
            AddGlobalVar("mdtrtarea");
        }

        private void pns_no_Click(object sender, EventArgs e)
        {
            AddGlobalVar("psn");
        }

        private void psn_name_Click(object sender, EventArgs e)
        {
            AddGlobalVar("name");
        }

        private void gender_Click(object sender, EventArgs e)
        {
            AddGlobalVar("gender");
        }

        private void age_Click(object sender, EventArgs e)
        {
            AddGlobalVar("age");
        }

        private void btnBaseMock_Click(object sender, EventArgs e)
        {
            this.txtBase.Clear();
            this.txtBase.AppendText(Utils.MockData(this.radioInput.Checked, this.txtName.Text));
        }

        private void medtype_Click(object sender, EventArgs e)
        {
            AddGlobalVar("medtype");
        }

        private void insutype_Click(object sender, EventArgs e)
        {
            AddGlobalVar("insutype");
        }

        private void birthday_Click(object sender, EventArgs e)
        {
            AddGlobalVar("birthday");
        }

        private void stringToDate_Click(object sender, EventArgs e)
        {
            // Tags the mapping behind the selected row and overwrites any earlier Expression. The
            // row text stays the same, and the tag is used at the next test or save.
            var field = QuerySelectedField();
            if (field != null)
            {
                field.Expression = "ShortDate";
            }
        }

        private void numToDate_Click(object sender, EventArgs e)
        {
            var field = QuerySelectedField();
            if (field != null)
            {
                // Sets the same kind of tag as stringToDate_Click, but with "LongToDate".
                field.Expression = "LongToDate";
            }
        }

        private void ecToken_Click(object sender, EventArgs e)
        {
            AddGlobalVar("ectoken");
        }

        private void saveToExpand_Click(object sender, EventArgs e)
        {
            if (this.lstLocal.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中地方版属性!");
                return;
            }
            // The entry has only a Source, taken from the local list, and no Target. Its row reads
            // "path>(*)".
            FieldMapping fieldMapping = new FieldMapping();
            fieldMapping.Source = this.lstLocal.SelectedItem.ToString();
            fieldMapping.Expression = "SaveToExpand";
            fieldMappings.Add(fieldMapping);
            string txt = fieldMapping.Source + separator + "(*)";
            this.lstMap.Items.Add(txt);
            this.lstLocal.Items.Remove(this.lstLocal.SelectedItem);
        }

        private void clearway_Click(object sender, EventArgs e)
        {
            AddGlobalVar("clearway");
        }

        private void ToString_Click(object sender, EventArgs e)
        {
            var field = QuerySelectedField();
            if (field != null)
            {
                // Uses the same path as the date tags. Nothing happens when the selected row
                // matches no top-level entry.
                field.Expression = "ConvertToString";
            }
        }

        private void insuOrgCode_Click(object sender, EventArgs e)
        {
            AddGlobalVar("insuorg");
        }

        private void admid_Click(object sender, EventArgs e)
        {
            AddGlobalVar("admid");
        }

        private void certtype_Click(object sender, EventArgs e)
        {
            AddGlobalVar("certtype");
        }

        private void certno_Click(object sender, EventArgs e)
        {
            AddGlobalVar("certno");
        }

        private void ecCardNo_Click(object sender, EventArgs e)
        {
            AddGlobalVar("eccardno");
        }

        private void settleid_Click(object sender, EventArgs e)
        {
            // The key string is "settlid" as written, so the Source becomes "Global_settlid".
            AddGlobalVar("settlid");
        }

        private void cardsn_Click(object sender, EventArgs e)
        {
            AddGlobalVar("cardsn");
        }

        private void bizType_Click(object sender, EventArgs e)
        {
            // Each of these menu handlers works on the current lstLocal selection and asks for
            // one when none is made.
            AddGlobalVar("biztype");
        }
    }
}
