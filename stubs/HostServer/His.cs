// Stand-in for the HIS back end (/his), part of HostServer (see Program.cs).
using System;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class His
    {
        public static object Handle(JObject req)
        {
            throw new NotImplementedException();
        }
    }
}
