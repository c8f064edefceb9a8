using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SqlServerStandIn;
using GearsParameter = GearsLibrary.Gears.GearsParameter;

namespace GearsAccounting.Tests
{
    /// <summary>
    /// Calls the jobs of GAccounting as a screen does, against the SQL Server stand-in started
    /// in-process.
    /// </summary>
    internal static class Jobs
    {
        public static readonly string NL = Environment.NewLine;

        /// <summary>
        /// A stand-in of its own on a free port, in period 12/2026, holding the documents given
        /// as "TransType DocNo"; returns its connection string.
        /// </summary>
        public static string StartStandIn(IEnumerable<string> documents)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "CMONTH 12", "CYEAR 2026" }.Concat(documents));
            TdsServer server = new TdsServer(Store.Load(path), 0);
            File.Delete(path);
            server.Start();
            return "Data Source=127.0.0.1," + server.Port + ";User ID=test;Password=test";
        }

        public static GearsParameter Param(string connection, string docNo, string transType, int factor)
        {
            return new GearsParameter { _Connection = connection, _DocNo = docNo, _UserId = "admin", _TransType = transType, _Factor = factor, _Table = "GLTable" };
        }

        /// <summary>
        /// The public methods of GAccounting whose names pick chooses, as theory cases.
        /// </summary>
        public static IEnumerable<object[]> Methods(Func<string, bool> pick)
        {
            return typeof(GAccounting).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.GetParameters().Length == 1 && pick(m.Name))
                .Select(m => new object[] { m.Name });
        }

        /// <summary>
        /// Calls the public method of GAccounting of that name.
        /// </summary>
        public static string Call(string method, GearsParameter gp)
        {
            return (string)typeof(GAccounting).GetMethod(method).Invoke(null, new object[] { gp });
        }
    }
}
