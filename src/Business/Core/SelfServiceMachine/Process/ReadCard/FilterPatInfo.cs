/*
 * Rebuilds the card-lookup response and picks the insurance record used later. The output,
 * baseinfo and insuinfo levels are reparsed into JSON nodes, a missing idetinfo becomes an empty
 * array, and a deep copy of the input receives the rebuilt output. The chosen record, tagged with
 * the global medical type, is inserted ahead of output as selectedInsuInfo, next to an empty
 * selectedIdInfo.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard
{
    class FilterPatInfo : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            Global.writeLog(string.Format("patInfo:{0}", input));
            // getDestValue yields text, so each level is parsed again and assigned back, turning
            // any level held as JSON text into a real object or array.
            JObject output = JObject.Parse(JsonHelper.getDestValue(input, "output"));
            JObject baseinfo = JObject.Parse(JsonHelper.getDestValue(output, "baseinfo"));
            JArray insuinfo = JArray.Parse(JsonHelper.getDestValue(output, "insuinfo"));
            output["baseinfo"] = baseinfo;
            output["insuinfo"] = insuinfo;
            JObject newinput = (JObject)input.DeepClone();

            newinput["output"] = output;

            if (output["idetinfo"] == null)
            {
                output["idetinfo"] = new JArray();
            }

            // A separate copy of the insuinfo array; only entries with psn_insu_stas
            // "1" and insutype 310 or 390 qualify, and the last such entry wins.
            JArray insuinfoList = JArray.Parse(JsonHelper.getDestValue(output, "insuinfo"));
            JObject insuinfoSelected = new JObject();
            foreach (JObject insuinfo_item in insuinfoList)
            {
                if (insuinfo_item["psn_insu_stas"].ToString() != "1")
                {
                    continue;
                }
                else
                {
                    if (insuinfo_item["insutype"].ToString() == "310" || insuinfo_item["insutype"].ToString() == "390")
                    {
                        insuinfoSelected = insuinfo_item;
                    }
                }
            }

            // Two failures give different messages: a single record whose status is not "1" gets
            // the first one, and any other case with no qualifying record gets the second.
            // Example: one record with status "1" but insutype 320 passes the first test and fails
            // the second.
            if (insuinfo.Count == 1 && output["insuinfo"][0]["psn_insu_stas"].ToString() != "1")
            {
                outParam = "未获取到有效的参保信息，请到人工窗口查询患者参保险种信息，是否已经暂停参保或终止参保！";
                return Exception(-1, "", outParam);
            }
            else if (insuinfoSelected.Count == 0)
            {
                outParam = "未获取到有效的参保信息，请到人工窗口办理相关业务！";
                return Exception(-1, "", outParam);
            }

            // JObject.Add throws if the selected record already has a med_type key.
            insuinfoSelected.Add("med_type", Global.pat.medType);


            newinput.Property("output").AddBeforeSelf(
                new JProperty("selectedInsuInfo", insuinfoSelected));
            newinput.Property("output").AddBeforeSelf(
                new JProperty("selectedIdInfo", new JObject()));

            outParam = newinput.ToString();
            return Success();
        }
    }
}
