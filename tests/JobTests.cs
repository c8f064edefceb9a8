using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using GearsParameter = GearsLibrary.Gears.GearsParameter;
using static GearsAccounting.Tests.Jobs;

namespace GearsAccounting.Tests
{
    /// <summary>
    /// Each job of GAccounting through its public methods, against the SQL Server stand-in.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The methods that run sp_validate_*, sp_submit_* or a GL-entry procedure.
        /// </summary>
        private static readonly string[] DocumentSteps = Methods(n => n.EndsWith("_Validate") || n.EndsWith("_Submit") || n.EndsWith("_Post") || n == "InitialSubmit" || n == "CollectionDetails_Func" || n == "CollectionRecon_Func")
            .Select(c => (string)c[0]).ToArray();

        /// <summary>
        /// These methods are named one by one, not picked by suffix. Each is expected to succeed
        /// once per document and then report that it already ran.
        /// </summary>
        private static readonly string[] DocumentRuns = { "Approved", "GenerateDS", "GenDepreciationDetails", "AssetDepreciation", "UnreleaseChecks", "AutoExpAPVoucher", "AutoDepositSlip", "OverheadAdjustment_Ribbon", "DirectLaborAdjustment_Ribbon" };

        /// <summary>
        /// One stand-in for the theories whose cases do not meet: a document of type T for each
        /// method, numbered with its name.
        /// </summary>
        private static readonly Lazy<string> Shared = new Lazy<string>(() => StartStandIn(DocumentSteps.Concat(DocumentRuns).Select(n => "T " + n)));

        public static IEnumerable<object[]> DocumentStepCases() { return DocumentSteps.Select(n => new object[] { n }); }
        public static IEnumerable<object[]> DocumentRunCases() { return DocumentRuns.Select(n => new object[] { n }); }

        /// <summary>
        /// A step that validates first neither runs nor hides the one message of a held document.
        /// </summary>
        [Theory]
        [MemberData(nameof(DocumentStepCases))]
        public void Document_step_runs_reports_a_repeat_and_undoes(string method)
        {
            GearsParameter gp = Param(Shared.Value, method, "T", 1);

            // Submit and _Func steps must refuse a held document with exactly one message. The
            // test holds the document, checks that message, then releases it with -1 so the later
            // checks start unheld.
            if (method.EndsWith("_Submit") || method.EndsWith("_Func"))
            {
                Assert.Equal("", GAccounting.HoldUnHold(gp));
                Assert.Equal(method + " is held." + NL, Call(method, gp));
                Assert.Equal("", GAccounting.HoldUnHold(Param(Shared.Value, method, "T", -1)));
            }
            Assert.Equal("", Call(method, gp));
            if (method.EndsWith("_Validate"))
            {
                // Validate steps stop here. Type X names a document that was never seeded, so the
                // reply ends with the does-not-exist message, and the repeat and undo checks do
                // not apply.
                gp._TransType = "X";
                Assert.EndsWith("Document " + method + " of type X does not exist." + NL, Call(method, gp));
                return;
            }
            // A second run is refused, with "posted" for _Post steps and "submitted" for the
            // others. EndsWith allows other lines before it.
            Assert.EndsWith(method + " is already " + (method.EndsWith("_Post") ? "posted." : "submitted.") + NL, Call(method, gp));
            // Factor -1 undoes the step, which then reports nothing.
            gp._Factor = -1;
            Assert.Equal("", Call(method, gp));
        }

        [Fact]
        public void Cancel_force_close_hold_and_release_a_document()
        {
            string db = StartStandIn(new[] { "CV D1", "CV D2", "CV D3" });

            // TagCancel and ForceClose take factor 0, while HoldUnHold holds with 1 and releases
            // with -1.
            Assert.Equal("", GAccounting.TagCancel(Param(db, "D1", "CV", 0)));
            Assert.EndsWith("D1 is already cancelled." + NL, GAccounting.TagCancel(Param(db, "D1", "CV", 0)));
            Assert.Equal("", GAccounting.ForceClose(Param(db, "D2", "CV", 0)));
            Assert.Equal("D2 is already closed." + NL, GAccounting.ForceClose(Param(db, "D2", "CV", 0)));
            Assert.Equal("", GAccounting.HoldUnHold(Param(db, "D3", "CV", 1)));
            Assert.Equal("D3 is already held." + NL, GAccounting.HoldUnHold(Param(db, "D3", "CV", 1)));
            // Validation reports each status, and only releasing D3 lets it validate with no
            // message.
            Assert.EndsWith("D1 is cancelled." + NL, GAccounting.CheckVoucher_Validate(Param(db, "D1", "CV", 0)));
            Assert.EndsWith("D2 is closed." + NL, GAccounting.CheckVoucher_Validate(Param(db, "D2", "CV", 0)));
            Assert.EndsWith("D3 is held." + NL, GAccounting.CheckVoucher_Validate(Param(db, "D3", "CV", 0)));
            Assert.Equal("", GAccounting.HoldUnHold(Param(db, "D3", "CV", -1)));
            Assert.Equal("", GAccounting.CheckVoucher_Validate(Param(db, "D3", "CV", 0)));
        }

        [Theory]
        [MemberData(nameof(DocumentRunCases))]
        public void Document_run_runs_once(string method)
        {
            GearsParameter gp = Param(Shared.Value, method, "T", 1);

            Assert.Equal("", Call(method, gp));
            Assert.Contains(method + " is already ", Call(method, gp));
        }

        [Theory]
        [InlineData("Amortization")]
        [InlineData("Depreciation")]
        [InlineData("JV")]
        [InlineData("WIPClosing")]
        public void Period_run_runs_once_a_period(string method)
        {
            GearsParameter gp = Param(Shared.Value, null, null, 0);

            Assert.Equal("", Call(method, gp));
            Assert.EndsWith(" has already run for period 12/2026." + NL, Call(method, gp));
        }

        [Theory]
        [InlineData("MonthEndClosing")]
        [InlineData("MonthEndClosing1")]
        public void Month_end_is_blocked_by_unposted_documents_then_moves_the_period(string method)
        {
            string db = StartStandIn(new[] { "APV D1", "CV D2" });
            GearsParameter close = Param(db, "ME-1", null, 0);
            Assert.Equal("", GAccounting.APVoucher_Submit(Param(db, "D1", "APV", 1)));
            Assert.Equal("", GAccounting.CheckVoucher_Submit(Param(db, "D2", "CV", 1)));
            // JV runs here so that the later JV call can show whether the period changed.
            Assert.Equal("", GAccounting.JV(Param(db, null, null, 0)));

            // Submitted but unposted documents block both closings, listed one per line in the
            // order seeded.
            Assert.Equal("APV D1 is submitted but not posted." + NL + "CV D2 is submitted but not posted." + NL, Call(method, close));

            Assert.Equal("", GAccounting.APVoucher_Post(Param(db, "D1", "APV", 1)));
            Assert.Equal("", GAccounting.CheckVoucher_Post(Param(db, "D2", "CV", 1)));
            Assert.Equal("", Call(method, close));
            // A repeat JV in the same period is refused, so this empty reply shows the closing
            // moved the period.
            Assert.Equal("", GAccounting.JV(Param(db, null, null, 0)));
        }

        [Fact]
        public void SubmitFS_waits_for_every_document_then_submits_once_a_period()
        {
            string db = StartStandIn(new[] { "APV D1", "CV D2" });
            GearsParameter fs = Param(db, null, null, 0);

            // Before anything is submitted, SubmitFS lists each document on two lines: its type
            // and number, then "not submitted".
            Assert.Equal("APV D1" + NL + "not submitted" + NL + "CV D2" + NL + "not submitted" + NL, GAccounting.SubmitFS(fs));

            Assert.Equal("", GAccounting.APVoucher_Submit(Param(db, "D1", "APV", 1)));
            // A cancelled document no longer blocks SubmitFS, so cancelling D2 instead of
            // submitting it is enough.
            Assert.Equal("", GAccounting.TagCancel(Param(db, "D2", "CV", 0)));
            Assert.Equal("", GAccounting.SubmitFS(fs));
            Assert.EndsWith("sp_SubmitFSReport has already run for period 12/2026." + NL, GAccounting.SubmitFS(fs));
        }

        /// <summary>
        /// One method for each way the class escapes a quote: EscapeSqlLiteral and Replace in
        /// place.
        /// </summary>
        [Theory]
        [InlineData("APVoucher_Submit")]
        [InlineData("SalesInvoice_Submit")]
        public void Document_number_with_a_quote_reaches_the_procedure_as_one_argument(string method)
        {
            string db = StartStandIn(new[] { "T O'Neil-1" });

            Assert.Equal("", Call(method, Param(db, "O'Neil-1", "T", 1)));
        }
    }
}
