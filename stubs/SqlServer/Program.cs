// A stand-in for the accounting system's SQL Server, not a database: a small TCP server that
// speaks enough of SQL Server's wire protocol (TDS 7.4) for System.Data.SqlClient to log in and
// run a batch, and that answers only the stored procedures GAccounting calls, from an in-memory
// store of documents and settings loaded from a data file.
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the port (default 14330) and the data file (default documents.txt beside
        /// the program). It listens on 127.0.0.1 until it is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "documents.txt");

            TdsServer server = new TdsServer(Store.Load(data), port);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port + " with " + data);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
