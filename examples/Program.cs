/*
 * Runs one public static GAccounting method named on the command line. It builds a GearsParameter
 * from the positional arguments, calls the method by reflection and prints the text it returns.
 * Exit code 2 means too few arguments, 1 means no such method, and 0 means the method ran.
 */
using System;
using System.Reflection;
using GearsAccounting;
using GearsLibrary;

namespace GearsAccountingExample
{
    /// <summary>
    /// Starts one job of GAccounting from the command line, as a screen would:
    /// Example CONNECTION METHOD [DocNo] [UserId] [TransType] [Factor] [Table]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: Example CONNECTION METHOD [DocNo] [UserId] [TransType] [Factor] [Table]");
                return 2;
            }
            // The name must match exactly, and the method must take one GearsParameter, so a
            // method with any other signature is reported as missing.
            MethodInfo method = typeof(GAccounting).GetMethod(args[1], BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Gears.GearsParameter) }, null);
            if (method == null)
            {
                Console.WriteLine("GAccounting has no method " + args[1] + ".");
                return 1;
            }

            // Missing optional arguments become empty strings, and a missing factor becomes 0. A
            // factor that is not an integer makes int.Parse throw before any method runs.
            Gears.GearsParameter gp = new Gears.GearsParameter
            {
                _Connection = args[0],
                _DocNo = Arg(args, 2),
                _UserId = Arg(args, 3),
                _TransType = Arg(args, 4),
                _Factor = Arg(args, 5) == "" ? 0 : int.Parse(args[5]),
                _Table = Arg(args, 6)
            };
            string ret = (string)method.Invoke(null, new object[] { gp });
            Console.Write(string.IsNullOrEmpty(ret) ? "Nothing was reported." + Environment.NewLine : ret);
            return 0;
        }

        private static string Arg(string[] args, int i)
        {
            return args.Length > i ? args[i] : "";
        }
    }
}
