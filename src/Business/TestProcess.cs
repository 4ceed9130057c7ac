/*
 * Test helper that runs an OPSettlementProcess on the given JSON input and then logs that input;
 * the settlement's returned result is discarded.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using System.Windows.Forms;
using DordaVik.Variables;

namespace DordaVik.Business
{
    public class TestProcess
    {
        public void test(JObject joInput)
        {
           OPSettlementProcess settlement=new OPSettlementProcess();

            settlement.Process(joInput);

            Global.writeLog(joInput.ToString());
        }

    }
}
