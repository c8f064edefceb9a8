// Part of the SQL Server stand-in (see Program.cs): the in-memory store of documents and settings,
// and the stored procedures that GAccounting calls, each with its argument list. A procedure
// that finds nothing wrong returns no rows; one that finds problems returns a column Msg with a row
// per problem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SqlServerStandIn
{
    /// <summary>
    /// A result set: its columns and its rows of text.
    /// </summary>
    public class Table
    {
        public string[] Columns;
        public List<string[]> Rows = new List<string[]>();
    }

    public class Document
    {
        public string TransType;
        public string DocNo;
        /// <summary>
        /// What has been done to it: submitted, posted, cancelled, closed, held, approved, or
        /// "processed by" another procedure.
        /// </summary>
        public HashSet<string> Flags = new HashSet<string>();
    }

    public class Store
    {
        private class Procedure
        {
            public string Name;
            public string[] Parameters;
            public int Required;
            public Func<string, Dictionary<string, string>, Table> Run;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<string, int> _settings = new Dictionary<string, int>();
        private readonly List<Document> _documents = new List<Document>();
        private readonly HashSet<string> _periodRuns = new HashSet<string>();
        private readonly Dictionary<string, Procedure> _procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        #region Procedures
        public Store()
        {
            const string submitted = "APMemo APVoucher ARMemo AllocationExpense Amortization AssetAcquisition AssetDepreciation AssetDisposal " +
                "AssetRevaluation BankReconciliation BudgetAccounts BudgetAllocation CancellationOfCheckIssued CancellationOfCustomerCheck " +
                "CashAdvance CashPaymentVoucher CashProjection CashRecon CashReimbursement CashReplenishment CheckVoucher Collection " +
                "CollectionLiquidation CollectionReceipt CollectionSIS CounterSlip DepositSlip ExpenseProcessing GLAccountGroup GLExpenseAlloc " +
                "JVTemplate JournalVoucher LiquidationOfCashAdvance Loan PropertyTransfer ProvisionalReceipt RPApplication RecurringJV " +
                "SalesInvoice ServiceBilling StoreSalesInvoice";
            const string posted = "APMemo APVoucher ARMemo AssetDisposal AssetRevaluation BankReconciliation CancellationOfCheckIssued " +
                "CancellationOfCustomerCheck CashAdvance CashPaymentVoucher CashReimbursement CashReplenishment CheckVoucher Collection " +
                "CollectionLiquidation CollectionReceipt CollectionSIS DepositSlip ExpenseProcessing GLExpenseAlloc JournalVoucher " +
                "LiquidationOfCashAdvance ProvisionalReceipt PurchaseCostChange RPApplication ReceivingReport SalesInvoice ServiceBilling " +
                "StoreSalesInvoice";

            Add("@DocNo @TransType", Validate, "sp_validate_", submitted + " ChartOfAccounts CollectionDetail CollectionRecon");
            Add("@DocNo @UserId @Factor @TransType", Flag("submitted"), "sp_submit_", submitted);
            Add("@DocNo @UserId @Factor @TransType", Flag("submitted"), "", "sp_InitialSubmit_Collection sp_CollectionDetails sp_CollectionRecon");
            Add("@DocNo @UserId @Table @TransType @Factor", Flag("posted"), "sp_GLEntry", posted);
            Add("@DocNo @UserId @Table @TransType @Factor", Flag("posted"), "", "sp_RRCostingSubmit sp_RRCostingSubmitNonInv");
            Add("@DocNo @UserId @TransType", Flag("cancelled"), "", "sp_Cancel");
            Add("@DocNo @UserId @TransType", Flag("closed"), "", "sp_ForceClose");
            Add("@DocNo @UserId @TransType @Factor", Flag("held"), "", "sp_HoldandUnHold");
            Add("@DocNo @UserId @TransType @Factor", Flag("approved"), "", "sp_Approved");
            Add("@DocNo @UserId @TransType @Factor", Flag(null), "", "sp_Generate_DepreciationSchedule sp_AssetDepreciation");
            Add("@DocNo @UserId", Flag(null), "", "sp_generate_DepreciationDetails sp_Unrelease_Check sp_AutoExpAPVoucher sp_AutoSSIDeposit " +
                "sp_OverheadAdjustment sp_DirectLaborAdjustment");
            Add("@UserId", Period, "", "sp_GenerateAmortization usp_GenerateDepreciation sp_GenerateJV sp_WIPClosing sp_SubmitFSReport");
            Add("@UserId @DocNo", MonthEnd, "", "usp_MonthEndClosing");
            _procedures["usp_MonthEndClosing"].Required = 1;
            Add("@Month @Year @Module @Flag", Unsubmitted, "", "sp_report_ListofUnsubmittedTransaction2");
        }

        private void Add(string parameters, Func<string, Dictionary<string, string>, Table> run, string prefix, string names)
        {
            string[] list = parameters.Split(' ');
            foreach (string name in names.Split(' '))
            {
                _procedures.Add(prefix + name, new Procedure { Name = prefix + name, Parameters = list, Required = list.Length, Run = run });
            }
        }

        /// <summary>
        /// A procedure that sets the flag on a document, or clears it when the Factor is below 0;
        /// with no flag given, the flag is the procedure's own.
        /// </summary>
        private Func<string, Dictionary<string, string>, Table> Flag(string flag)
        {
            return (proc, args) =>
            {
                string done = flag ?? "processed by " + proc;
                List<string> problems = new List<string>();
                Document doc = Find(args, problems);
                string text;
                int factor;
                bool clear = args.TryGetValue("@Factor", out text) && int.TryParse(text, out factor) && factor < 0;
                if (doc != null && clear && !doc.Flags.Remove(done))
                {
                    problems.Add(doc.DocNo + " is not " + done + ".");
                }
                if (doc != null && !clear && !doc.Flags.Add(done))
                {
                    problems.Add(doc.DocNo + " is already " + done + ".");
                }
                return Report(problems);
            };
        }

        private Table Validate(string proc, Dictionary<string, string> args)
        {
            List<string> problems = new List<string>();
            Document doc = Find(args, problems);
            foreach (string state in new[] { "cancelled", "closed", "held" })
            {
                if (doc != null && doc.Flags.Contains(state))
                {
                    problems.Add(doc.DocNo + " is " + state + ".");
                }
            }
            return Report(problems);
        }

        /// <summary>
        /// Runs once a period (the settings CMONTH and CYEAR).
        /// </summary>
        private Table Period(string proc, Dictionary<string, string> args)
        {
            string period = CurrentPeriod();
            List<string> problems = new List<string>();
            if (!_periodRuns.Add(proc + " " + period))
            {
                problems.Add(proc + " has already run for " + period + ".");
            }
            return Report(problems);
        }

        /// <summary>
        /// Blocked by every document submitted but not posted; else the period moves on a month.
        /// </summary>
        private Table MonthEnd(string proc, Dictionary<string, string> args)
        {
            List<string> problems = _documents.Where(d => d.Flags.Contains("submitted") && !d.Flags.Contains("posted"))
                .Select(d => d.TransType + " " + d.DocNo + " is submitted but not posted.").ToList();
            if (problems.Count == 0)
            {
                _settings["CMONTH"] = _settings["CMONTH"] % 12 + 1;
                if (_settings["CMONTH"] == 1)
                {
                    _settings["CYEAR"]++;
                }
            }
            return Report(problems);
        }

        /// <summary>
        /// Msg and Msg2 for each document neither submitted, cancelled nor closed; one row with
        /// both empty when there is none.
        /// </summary>
        private Table Unsubmitted(string proc, Dictionary<string, string> args)
        {
            Table table = new Table { Columns = new[] { "Msg", "Msg2" } };
            foreach (Document d in _documents.Where(d => !d.Flags.Overlaps(new[] { "submitted", "cancelled", "closed" })))
            {
                table.Rows.Add(new[] { d.TransType + " " + d.DocNo, "not submitted" });
            }
            if (table.Rows.Count == 0)
            {
                table.Rows.Add(new[] { "", "" });
            }
            return table;
        }
        #endregion

        #region Helpers
        private string CurrentPeriod()
        {
            return "period " + _settings["CMONTH"] + "/" + _settings["CYEAR"];
        }

        /// <summary>
        /// The document named by the arguments, under the TransType where one is passed and not
        /// empty; null, with a problem added, when there is none.
        /// </summary>
        private Document Find(Dictionary<string, string> args, List<string> problems)
        {
            string docNo = args["@DocNo"];
            string type;
            args.TryGetValue("@TransType", out type);
            Document doc = _documents.Find(d => d.DocNo == docNo && (string.IsNullOrEmpty(type) || d.TransType == type));
            if (doc == null)
            {
                problems.Add("Document " + docNo + (string.IsNullOrEmpty(type) ? "" : " of type " + type) + " does not exist.");
            }
            return doc;
        }

        private static Table Report(List<string> problems)
        {
            if (problems.Count == 0)
            {
                return null;
            }
            Table table = new Table { Columns = new[] { "Msg" } };
            problems.ForEach(p => table.Rows.Add(new[] { p }));
            return table;
        }
        #endregion

        #region Run
        /// <summary>
        /// Runs a batch under the store's lock, adding each result set to results as it comes;
        /// the first error stops the batch.
        /// </summary>
        public void Run(string sql, List<Table> results)
        {
            List<Statement> statements = Batch.Parse(sql);
            Dictionary<string, string> variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Every batch from every connection runs under this one lock, so batches never
            // interleave, unlike SQL Server, which runs concurrent sessions side by side.
            lock (_lock)
            {
                foreach (Statement s in statements)
                {
                    int value;
                    if (s.Variable != null)
                    {
                        variables[s.Variable] = _settings.TryGetValue(s.Name, out value) ? value.ToString() : null;
                        continue;
                    }
                    // A variable that no earlier statement in the batch assigned makes the
                    // dictionary lookup throw KeyNotFoundException rather than a SqlError, unlike
                    // SQL Server, which reports error 137 for an undeclared scalar variable.
                    Table table = Execute(s.Name, s.Args.ConvertAll(a => a.Kind == Kind.Variable ? variables[a.Text] : a.Text));
                    if (table != null)
                    {
                        results.Add(table);
                    }
                }
            }
        }

        private Table Execute(string name, List<string> args)
        {
            Procedure p;
            if (!_procedures.TryGetValue(name, out p))
            {
                throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            }
            if (args.Count > p.Parameters.Length)
            {
                throw new SqlError(8144, "Procedure or function " + p.Name + " has too many arguments specified.");
            }
            if (args.Count < p.Required)
            {
                throw new SqlError(201, "Procedure or function '" + p.Name + "' expects parameter '" + p.Parameters[args.Count] + "', which was not supplied.");
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            for (int i = 0; i < args.Count; i++)
            {
                values[p.Parameters[i]] = args[i];
            }
            return p.Run(p.Name, values);
        }

        /// <summary>
        /// Reads a data file: lines "CMONTH n" and "CYEAR n" (the settings) and "TransType DocNo"
        /// (a document each); # starts a comment.
        /// </summary>
        public static Store Load(string path)
        {
            Store store = new Store();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('#')[0].Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }
                if (parts[0] == "CMONTH" || parts[0] == "CYEAR")
                {
                    store._settings[parts[0]] = int.Parse(parts[1]);
                }
                else
                {
                    store._documents.Add(new Document { TransType = parts[0], DocNo = parts[1].Trim() });
                }
            }
            return store;
        }
        #endregion
    }
}
