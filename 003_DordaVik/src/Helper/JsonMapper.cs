/*
 * Converts a JSON object from one field layout to another by following a per-name mapping file in
 * the current event's config folder, and lets callers edit and save that mapping. A typed value is
 * serialized to a JObject. Each Input or Output rule then takes a value from a source path, a
 * constant or an evaluator call. The value goes into a fresh result object at a dotted target
 * path, where segments ending in [] become arrays. Rules run in list order and share that result
 * object, so later rules add to objects and array items that earlier ones created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    /// <summary>
    /// Json转换映射
    /// </summary>
    public class JsonMapper
    {
        /// <summary>
        /// Marks an array segment in source and target paths, e.g. items[].code.
        /// </summary>
        private const string ArrayPattern = "[]";

        /// <summary>
        /// Raw text of the loaded config; while it is null or empty, MapJson leaves input
        /// untouched.
        /// </summary>
        private string jsonConfig;
        private string configFile;
        private JsonMappingSetting setting;

        public JsonMapper(string name)
        {
            // Built from the shared current-event path, e.g. name reg gives
            // <path>/config/reg.json; the file is read at once.
            configFile = Variables.Global.curEvt.path + "/config/" + name + ".json";
            this.reload();
        }

        public void reload()
        {
            try
            {
                // A missing file is not an error: the empty setting yields empty rule lists, and
                // jsonConfig is left as it was, so on first load mapping stays off.
                if (File.Exists(configFile))
                {
                    jsonConfig = File.ReadAllText(configFile);
                    setting = JsonHelper.toObject<JsonMappingSetting>(JObject.Parse(jsonConfig));
                }
                else
                {
                    setting = new JsonMappingSetting();
                }
            }
            catch (Exception ex)
            {
                // Read and parse errors surface as one Exception whose message adds the
                // config-error prefix to the original message.
                throw new Exception("配置文件异常:" + ex.Message);
            }
        }

        public List<FieldMapping> GetInputMapping()
        {
            // When no list is stored, a new empty one is returned but not kept, so edits to it
            // must be handed back through SetInputMapping before Save.
            return setting.Input ?? new List<FieldMapping>();
        }

        public void SetInputMapping(List<FieldMapping> value)
        {
            setting.Input = value;
        }

        public List<FieldMapping> GetOutputMapping()
        {
            return setting.Output ?? new List<FieldMapping>();
        }

        public void SetOutputMapping(List<FieldMapping> value)
        {
            setting.Output = value;
        }

        /// <summary>
        /// Never returns null, so the Convert section may be absent from the file.
        /// </summary>
        private ConvertMapping GetConverter()
        {
            return setting.Convert ?? new ConvertMapping();
        }

        private string GetConvertJson(string typeName)
        {
            if (!string.IsNullOrEmpty(typeName))
            {
                // Names with no dot, or with only a leading one, are taken as local entity
                // classes, e.g. Patient becomes DordaVik.Entity.Local.Patient.
                if (typeName.IndexOf(".") < 1)
                {
                    typeName = "DordaVik.Entity.Local." + typeName;
                }
                // Without an assembly name, Type.GetType only looks in the calling assembly and
                // mscorlib; an unknown name gives null and so an empty string.
                Type myType = Type.GetType(typeName);
                if (myType != null)
                {
                    // Needs a public parameterless constructor; the JSON of this default instance
                    // serves as a blank template of the type.
                    object instance = Activator.CreateInstance(myType);

                    return JsonHelper.toJsonString(instance, false);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Swaps Source and Target in place on the given objects, so the same rules can run the
        /// other way; entries missing either side, and Child lists, are left unchanged.
        /// </summary>
        public void ChangeDirection(List<FieldMapping> mappings)
        {
            mappings.ForEach(map =>
            {
                if (!string.IsNullOrEmpty(map.Source) && !string.IsNullOrEmpty(map.Target))
                {
                    string tmp = map.Target;
                    map.Target = map.Source;
                    map.Source = tmp;
                }
            });
        }
        public string GetInputJson()
        {
            return GetConvertJson(GetConverter()?.Input);
        }

        public string GetOutputJson()
        {
            return GetConvertJson(GetConverter()?.Output);
        }

        /// <summary>
        /// 将源数据转换为目标数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="jSource"></param>
        /// <returns></returns>
        private JObject MapJson(string key, JObject jSource)
        {
            JObject jResult = new JObject();

            // With no config text or no key, the source object itself is returned, not a copy.
            if (string.IsNullOrEmpty(jsonConfig) || string.IsNullOrEmpty(key))
            {
                return jSource;
            }

            // Any key other than input selects the Output rules.
            var mappings = "input".Equals(key) ? GetInputMapping() : GetOutputMapping();

            if (mappings != null)
            {
                foreach (var mapping in mappings)
                {
                    if (!string.IsNullOrEmpty(mapping.Target))
                    {
                        // A comma-separated Target fans out: a,b yields two copies of the rule
                        // that write the same value to a and to b. The copies share one Child
                        // list.
                        string[] targets = mapping.Target.Split(",".ToCharArray());
                        List<FieldMapping> list = new List<FieldMapping>();
                        foreach (var target in targets)
                        {
                            list.Add(new FieldMapping()
                            {
                                Source = mapping.Source,
                                Expression = mapping.Expression,
                                Target = target,
                                Value = mapping.Value,
                                Child = mapping.Child
                            });
                        }
                        list.ForEach(f => MapItem(f, jSource, jResult));
                    }
                    else
                    {
                        // A rule without Target reaches MapItem as it is; there, only the
                        // SaveToExpand path or a null value leaves Target unused.
                        MapItem(mapping, jSource, jResult);
                    }
                }
            }
            return jResult;

        }
        /// <summary>
        /// 映射单项
        /// </summary>
        /// <param name="fieldMapping"></param>
        /// <param name="jSource"></param>
        /// <param name="jObject"></param>
        private void MapItem(FieldMapping fieldMapping, JObject jSource, JObject jObject)
        {
            // Default when the rule has neither Source nor Value: an empty string.
            dynamic jValue = new JValue("");
            string source = fieldMapping.Source;
            string expression = fieldMapping.Expression;

            // Source is read unless Value is non-empty; an empty Value next to a Source still
            // reads the Source.
            if (!string.IsNullOrEmpty(source) && string.IsNullOrEmpty(fieldMapping.Value))
            {
                // Only the first comma part of Source is read.
                source = source.Split(",".ToCharArray())[0];
                if (fieldMapping.Child != null)
                {
                    // For a rule with Child, list[] becomes list, so the whole array is selected;
                    // otherwise list[].code becomes list[0].code and reads the first element only.
                    source = source.Replace(ArrayPattern, "");
                }
                else
                {
                    if (source.Contains(ArrayPattern))
                    {
                        source = source.Replace(ArrayPattern, "[0]");
                    }
                }
                // A path that matches nothing yields null, and then nothing is written for this
                // rule.
                jValue = jSource.SelectToken(source);
            }
            else if (fieldMapping.Value != null)
            {
                // Reached when Source is empty and Value is set, including an empty Value.
                jValue = new JValue(fieldMapping.Value);
            }

            // The raw Source text, not a path, is passed to the evaluator method GlobaVariables,
            // and its string result becomes the value.
            if ((expression ?? "").Equals("GlobaVariables"))
            {
                jValue = GetExpressionValue(expression, fieldMapping.Source);
                expression = null;
            }

            if ((expression ?? "").Equals("SaveToExpand"))
            {
                // Hands Source as the key and the value to the evaluator's SaveToExpand; nothing
                // is written to the result.
                SetExpression(expression, fieldMapping.Source, jValue);
            }
            else
            {
                // Listed expressions act on the whole value here, and the test is a substring
                // match on this text. They return a string, or null on failure, which then skips
                // the write.
                string METHODS = "ShortDate,NoSplitDate,ConvertToString";
                if (!string.IsNullOrEmpty(expression) && METHODS.IndexOf(expression) > -1)
                {
                    jValue = GetExpressionValue(expression, jValue);
                    // Cleared so ParseAndMap does not apply it a second time.
                    expression = null;
                }
                if (jValue != null)
                {
                    if (fieldMapping.Child != null)
                    {
                        //jValue 可以是JObject 或者 JArray
                        Type jItemType = jValue.GetType();
                        JArray jArray = new JArray();

                        // A scalar, including a constant or the empty default, makes one item
                        // whose children are mapped from the root source with full paths.
                        if (jItemType == typeof(JValue))
                        {
                            JObject jSub = new JObject();
                            fieldMapping.Child.ForEach(c => MapItem(c, jSource, jSub));
                            jArray.Add(jSub);
                        }
                        else if (jItemType == typeof(JArray))
                        {
                            // Each array element must be an object; children are copied by plain
                            // property name through MapChildItem. Any other kind of value leaves
                            // the array empty.
                            foreach (JObject jItemSource in jValue)
                            {
                                JObject jItem = MapChildItem(jItemSource, fieldMapping.Child);
                                jArray.Add(jItem);
                            }
                        }

                        // Index 0 walks every segment, so data.items[] writes the array at
                        // data.items.
                        CreateJObjectFromString(jObject, fieldMapping.Target.Replace(ArrayPattern, ""), jArray, 0);
                    }
                    else
                    {
                        // Expressions still pending are applied inside, and only for dotted
                        // targets.
                        ParseAndMap(jValue, jObject, source, fieldMapping.Target, expression);
                    }
                }
            }
        }

        /// <summary>
        /// 映射子项
        /// </summary>
        /// <param name="itemObject"></param>
        /// <param name="childs"></param>
        /// <returns></returns>
        private JObject MapChildItem(JObject itemObject, List<FieldMapping> childs)
        {
            //依次映射每个项
            JObject jResult = new JObject();
            // Flat copy: Source and Target are single property names, not paths, and Expression
            // and Child are ignored. A non-null Value wins; a missing source property becomes JSON
            // null.
            foreach (var map in childs)
            {
                if (map.Value != null)
                {
                    jResult[map.Target] = map.Value;
                }
                else
                {
                    jResult[map.Target] = itemObject[map.Source];
                }
            }
            return jResult;
        }

        /// <summary>
        /// The source must serialize to a JSON object, or JObject.Parse throws. Without config the
        /// object passes through, and only matching property names carry over into TTarget.
        /// </summary>
        public TTarget Map<TSource, TTarget>(string key, TSource sourceItem)
        {
            //映射基础类型
            string strSource = Newtonsoft.Json.JsonConvert.SerializeObject(sourceItem);

            JObject jSource = JObject.Parse(strSource);
            JObject jTarget = MapJson(key, jSource);
            TTarget targetItem = jTarget.ToObject<TTarget>();
            return targetItem;

        }

        /// <summary>
        /// 将JSON数据映射为JObject
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="sourceItem"></param>
        /// <returns></returns>
        private JObject MapObject<TSource, TTarget>(string key, TSource sourceItem)
        {
            // The round-trip through TTarget drops any field the mapping wrote that TTarget does
            // not declare.
            TTarget targetItem = Map<TSource, TTarget>(key, sourceItem);
            string strResult = JsonConvert.SerializeObject(targetItem);
            return JObject.Parse(strResult);
        }

        public JObject MapRequest<TSource, TTarget>(TSource sourceItem)
        {
            //映射基础类型
            return MapObject<TSource, TTarget>("input", sourceItem);
        }
        public JObject MapResponse<TSource, TTarget>(TSource sourceItem)
        {
            //映射基础类型
            return MapObject<TSource, TTarget>("output", sourceItem);
        }
        #region 解析映射

        /// <summary>
        /// 解析映射
        /// </summary>
        /// <param name="sourceToken"></param>
        /// <param name="targetObject"></param>
        /// <param name="targetPath"></param>
        private void ParseAndMap(JToken sourceToken, JObject targetObject, string sourcePath, string targetPath, string expression = "")
        {
            // MapJson has already split Target on commas, so this usually sees a single path.
            string[] paths = targetPath.Split(',');
            foreach (var path in paths)
            {
                ParseAndMapField(sourceToken, targetObject, sourcePath, path, expression);
            }
        }
        private void ParseAndMapField(JToken value, JObject targetObject, string sourcePath, string targetPath, string expression = "")
        {
            if (string.IsNullOrEmpty(targetPath)) return;

            // A leading dot is ignored, so .a.b is the same as a.b.
            if (sourcePath != null && sourcePath.StartsWith("."))
            {
                sourcePath = sourcePath.Substring(1);
            }
            if (targetPath.StartsWith("."))
            {
                targetPath = targetPath.Substring(1);
            }
            var followPath = targetPath.Split('.');
            // A single-segment target is added as it is, without applying the expression;
            // JObject.Add throws if that name is already in the result.
            if (followPath.Length == 1)
            {
                targetObject.Add(followPath[0], value);
                return;
            }
            string parentPath = string.Join(".", followPath, 0, followPath.Length - 1);
            // Any [] before the last segment takes the array route, which only handles scalar
            // values.
            bool isArray = parentPath.Contains(ArrayPattern);
            if (isArray)
            {
                if (value is JValue jvalue)
                {
                    if (followPath[0].EndsWith(ArrayPattern))
                    {
                        // A first segment such as codes[] is itself the array, so the walk starts
                        // at the result object: codes[].c yields codes = [{ c: value }].
                        CreateJObjectFromString(targetObject, targetPath, jvalue, 0, expression);
                    }
                    else
                    {
                        JObject templateObject = (targetObject[followPath[0]] ?? new JObject()) as JObject;
                        // Index 1 because templateObject already stands for the first segment. For
                        // a.b[].c this yields a.b = [{ c: value }], and a later rule such as a.b[].d
                        // fills the same last item.
                        CreateJObjectFromString(templateObject, targetPath, jvalue, 1, expression);
                        targetObject[followPath[0]] = templateObject;
                    }
                }
            }
            else if (followPath.Length > 1)
            {
                string firstField = followPath[0];
                int index = 1;

                if (firstField.Contains(ArrayPattern))
                {
                    firstField = firstField.Substring(0, firstField.Length - 2);
                    index = 0;
                }
                JObject templateObject = (targetObject[firstField] ?? new JObject()) as JObject;
                // The value may be a scalar, an object or an array. For a.b.c, the object under a
                // gains b.c, and later rules merge into the same a.
                CreateJObjectFromString(templateObject, targetPath, value, index, expression);
                targetObject[firstField] = templateObject;
            }
            else
            {
                JObject jValue = new JObject();
                ParseAndMapField(value, jValue, sourcePath, parentPath, "");
                targetObject.Add(followPath[0], jValue);
            }
        }
        /// <summary>
        /// 根据模板动态创建JObject
        /// </summary>
        /// <param name="current"></param>
        /// <param name="input"></param>
        /// <param name="value"></param>
        /// <param name="index"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        private JObject CreateJObjectFromString(JObject current, string input, JToken value, int index = 1, string expression = "")
        {
            // Walks from segment index to the one before the last, creating objects as needed; an
            // existing property of another type makes the cast throw.
            string[] elements = input.Split('.');
            JObject jret = current;

            for (int i = index; i < elements.Length - 1; i++)
            {
                if (elements[i].EndsWith(ArrayPattern))
                {
                    string element = elements[i].Substring(0, elements[i].Length - 2);
                    if (current[element] == null)
                    {

                        // A new [] segment gets an array holding one empty object, and the walk
                        // always continues in the array's last item.
                        current[element] = new JArray() { new JObject() };
                    }
                    current = (JObject)((JArray)current[element]).Last;
                }
                else
                {
                    if (current[elements[i]] == null)
                    {
                        current[elements[i]] = new JObject();
                    }
                    current = (JObject)current[elements[i]];
                }
            }
            if (!string.IsNullOrEmpty(expression))
            {
                // The evaluator returns a string, or null when the call fails.
                value = GetExpressionValue(expression, value);
            }
            current[elements[elements.Length - 1]] = value;
            // Returns the starting object, not the innermost one.
            return jret;
        }
        #endregion

        #region Variables
        /// <summary>
        /// 保存变量
        /// </summary>
        /// <param name="method"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void SetExpression(string method, string key, object value)
        {
            // Looks up a public method by name on ExpressionEvaluator and calls it without an
            // instance, so it must be static and take (key, value). A missing method or any
            // failure, including overloads that make GetMethod ambiguous, is ignored.
            try
            {
                Type type = typeof(Common.ExpressionEvaluator);
                MethodInfo methodInfo = type.GetMethod(method);
                if (methodInfo != null)
                {
                    methodInfo.Invoke(null, new object[] { key, value });
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Same lookup with a single argument. The result comes back as its string form, or as null
        /// when the method is missing, fails or returns null.
        /// </summary>
        private string GetExpressionValue(string method, object value)
        {
            object result = null;

            try
            {
                Type type = typeof(Common.ExpressionEvaluator);
                MethodInfo methodInfo = type.GetMethod(method);
                if (methodInfo != null)
                {
                    result = methodInfo.Invoke(null, new object[] { value });
                }

            }
            catch (Exception)
            {

            }
            return result != null ? result.ToString() : null;
        }
        #endregion

        /// <summary>
        /// 保存配置
        /// </summary>
        public void Save()
        {
            // Also refreshes jsonConfig, so after a Save mapping is active even if the file was
            // missing at load.
            jsonConfig = JsonHelper.toJsonString(setting);
            if (!string.IsNullOrEmpty(jsonConfig) && !string.IsNullOrEmpty(configFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(configFile));
                File.WriteAllText(configFile, jsonConfig);
            }
        }
    }

    /// <summary>
    /// Shape of the mapping file: the Input and Output rule lists and the Convert type names.
    /// </summary>
    public class JsonMappingSetting
    {
        public List<FieldMapping> Input { get; set; }

        public List<FieldMapping> Output { get; set; }

        public ConvertMapping Convert { get; set; }
    }

    /// <summary>
    /// One rule: where a value comes from and where it goes, plus an optional constant, an
    /// evaluator method, and Child rules for arrays.
    /// </summary>
    public class FieldMapping
    {
        /// <summary>
        /// 来源字段
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// 目标字段
        /// </summary>
        public string Target { get; set; }
        /// <summary>
        /// 缺省值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 操作
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 子字段
        /// </summary>
        public List<FieldMapping> Child { get; set; }
    }

    /// <summary>
    /// Entity type names that GetConvertJson turns into template JSON; bare names are looked up in
    /// DordaVik.Entity.Local.
    /// </summary>
    public class ConvertMapping
    {
        /// <summary>
        /// 输入类型
        /// </summary>
        public string Input { get; set; }

        /// <summary>
        /// 输出类型
        /// </summary>
        public string Output { get; set; }
    }
}
