// Stand-in for the hospital insurance platform database (/insu), part of HostServer (see Program.cs).
using System;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Insu
    {
        public static object Handle(JObject req)
        {
            throw new NotImplementedException();
        }
    }
}
