/*
 * Runs a chain of process steps added with the fluent Add, and returns a single JSON string to the
 * caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business.Core
{
    /// <summary>
    /// 流程管理器：按加入顺序执行各步骤，上一步的输出（为空则沿用上一步的入参）作为下一步的入参；
    /// 第一个失败的步骤结束流程并返回其结果
    /// </summary>
    internal class ProcessManager
    {
        private readonly List<AbstractProcess> steps = new List<AbstractProcess>();

        public ProcessManager Add(AbstractProcess step)
        {
            steps.Add(step);
            return this;
        }

        public string Run(JObject input)
        {
            JObject current = input;
            // data holds the latest output as text. current is re-parsed from data only after a
            // step returns data, so a step that returns nothing passes its own input object on to
            // the next step.
            string data = input?.ToString() ?? "";
            foreach (AbstractProcess step in steps)
            {
                CallResult rslt;
                try
                {
                    if (current == null && data != "")
                        current = JObject.Parse(data);
                    if (step.MergeOrginal)
                        current["orginalInput"] = input;
                    rslt = step.Process(current);
                }
                catch (Exception ex)
                {
                    return JsonHelper.setExceptionJson(-1, step.GetType().Name, ex.Message).ToString();
                }
                if (rslt.Code != 0)
                {
                    // A failed step's data is returned unchanged when it is already JSON.
                    // Otherwise it is wrapped, with the step's type name as the title.
                    try { JObject.Parse(rslt.Data); return rslt.Data; }
                    catch (Exception) { return JsonHelper.setExceptionJson(rslt.Code, step.GetType().Name, rslt.Data).ToString(); }
                }
                if (!string.IsNullOrEmpty(rslt.Data))
                {
                    data = rslt.Data;
                    current = null;
                }
            }
            // With no steps, or when no step returned data, this is the original input as text.
            return data;
        }
    }
}
