// The host's part, as the hospital system does it: load DordaVik.dll (beside this program), create
// DordaVik.InsuBusiness and call one of its methods with the JSON request read from a file, on an
// STA thread as a WinForms host does; print the reply.
// Usage: Host.exe METHOD REQUEST.json   (METHOD: Init, GetPatientInfo, Register, FeeUpload, Settlement,
//        AgentFun, PlatformDirectConnect, SelfServiceMachine)
using System;
using System.IO;
using System.Reflection;
using System.Threading;

public static class Host
{
    public static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.WriteLine("usage: Host.exe METHOD REQUEST.json");
            return 2;
        }
        string request = File.ReadAllText(args[1]);
        Assembly dll = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DordaVik.dll"));
        object reply = null;
        Thread sta = new Thread(() =>
        {
            object insu = Activator.CreateInstance(dll.GetType("DordaVik.InsuBusiness"));
            reply = insu.GetType().GetMethod(args[0]).Invoke(insu, new object[] { request });
        });
        sta.SetApartmentState(ApartmentState.STA);
        sta.Start();
        sta.Join();
        Console.WriteLine(reply);
        return 0;
    }
}
