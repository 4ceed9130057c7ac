// Stand-in for the insurance center (/center), part of HostServer (see Program.cs).
using System;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Center
    {
        public static object Handle(JObject req)
        {
            throw new NotImplementedException();
        }
    }
}
