/*
 * Runs an ordered chain of AbstractProcess steps over a JSON input and returns one JSON string.
 * Each step gets the previous step's output when that output is a JSON object; a step flagged
 * UseOrginal gets a deep copy of the first input instead. The first negative code stops the chain,
 * and the last output is turned into a return object that carries an errorCode.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Collections.Generic;

namespace DordaVik.Business
{
    class ProcessManager
    {
        private List<AbstractProcess> Processes { get; set; }

        public ProcessManager()
        {
            Processes = new List<AbstractProcess>();
        }

        public ProcessManager(List<AbstractProcess> processes)
        {
            Processes = processes;
        }

        /// <summary>
        /// Returns the manager itself so that calls can be chained.
        /// </summary>
        public ProcessManager Add(AbstractProcess process)
        {
            Processes.Add(process);
            return this;
        }

        public string Run(JObject input)
        {
            // The copy is taken before any step runs, and the same copy instance goes to every
            // UseOrginal step; it is null when input is null.
            var originalInput = input?.DeepClone() as JObject;

            string output = "";
            int code = 0;

            foreach (var process in Processes)
            {
                if (process.UseOrginal)
                {
                    process.OrginalInput = originalInput;
                    input = originalInput;
                }

                CallResult result;
                result = process.Process(input);
                output = result.Data;
                code = result.Code;
                // A negative code ends the run; when the step gave no data, its error message
                // becomes the output.
                if (code < 0)
                {
                    if (string.IsNullOrEmpty(output))
                    {
                        output = result.ErrMsg;
                    }

                    break;
                }

                // An empty or plain-text output keeps the previous input for the next step.
                if (!string.IsNullOrEmpty(output) && output.TrimStart().StartsWith("{"))
                {
                    input = JObject.Parse(output);
                }
            }

            // A plain-text final output, such as an error message, becomes the message.
            var returnValueObj = output.TrimStart().StartsWith("{") ? JObject.Parse(output) : JsonHelper.setIrisReturnValue(code, output, null);

            // An object that lacks errorCode is wrapped as the data of a new return value built
            // from the last code with an empty message, and both forms are logged.
            if (!returnValueObj.ContainsKey("errorCode"))
            {
                returnValueObj = JsonHelper.setIrisReturnValue(code, "", returnValueObj);
                Global.writeLog("异常返回值检测", output, returnValueObj.ToString());
            }

            return returnValueObj.ToString();
        }
    }
}
