/*
 * Runs one public InsuBusiness method on the text of a JSON file and prints what it returns. The
 * method is found by reflection: its name must match exactly, and it must take a single string.
 * The program exits with 2 for wrong arguments or an unknown method, and with 0 otherwise.
 */
using System;
using System.IO;

namespace HisCaller
{
    // The host's part: mono HisCaller.exe METHOD input.json
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: HisCaller.exe Init|GetPatientInfo|Register|FeeUpload|Settlement|AgentFun|Download input.json");
                return 2;
            }
            var method = typeof(DordaVik.InsuBusiness).GetMethod(args[0], new[] { typeof(string) });
            if (method == null)
            {
                Console.Error.WriteLine("no method " + args[0]);
                return 2;
            }
            Console.WriteLine(method.Invoke(new DordaVik.InsuBusiness(), new object[] { File.ReadAllText(args[1]) }));
            return 0;
        }
    }
}
