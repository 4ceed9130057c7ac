// Stand-in for the hospital insurance platform database (/insu), part of HostServer (see Program.cs).
using System;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Insu
    {
        public static object Handle(JObject req)
        {
            JObject reply = InsuDirectory.Handle((string)req["code"], (JObject)req["params"][0]);
            if (reply != null) return reply;
            throw new NotImplementedException();
        }
    }
}
