// Stand-in for the insurance center (/center), part of HostServer (see Program.cs).
using System;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Center
    {
        public static object Handle(JObject req)
        {
            string infno = (string)req["infno"];
            if (infno == "5203" || infno == "5205") return CenterQuery.Handle(infno, (JObject)req["input"]["data"]);
            throw new NotImplementedException();
        }
    }
}
