/*
 * Each test builds a GearsParameter with chosen fields missing or invalid, runs a named accounting
 * method on it and compares the returned text to the exact expected error messages. The theories
 * pick their methods by name through the Methods predicate, so any matching method is covered
 * without being listed. The expected text joins one message per failed rule with NL, in the order
 * the rules are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using GearsParameter = GearsLibrary.Gears.GearsParameter;
using static GearsAccounting.Tests.Jobs;

namespace GearsAccounting.Tests
{
    /// <summary>
    /// The parameter rules, which return before any SQL runs. _Connection stays unset, so a
    /// method that reaches the database anyway fails its test.
    /// </summary>
    public class ParameterRulesTests
    {
        /// <summary>
        /// Selects every method whose name ends with "_Validate".
        /// </summary>
        public static IEnumerable<object[]> Validates() { return Methods(n => n.EndsWith("_Validate")); }
        public static IEnumerable<object[]> Submits()
        {
            // These methods lack the _Submit suffix but are expected to follow the same rules as
            // the submit methods.
            string[] others = { "InitialSubmit", "CollectionDetails_Func", "CollectionRecon_Func", "HoldUnHold", "GenerateDS", "AssetDepreciation" };
            return Methods(n => n.EndsWith("_Submit") || others.Contains(n));
        }
        public static IEnumerable<object[]> Posts() { return Methods(n => n.EndsWith("_Post")); }

        [Theory]
        [MemberData(nameof(Validates))]
        public void Validate_without_document_and_type_reports_both(string method)
        {
            // Document number and type are left unset while user and factor are valid, so exactly
            // those two rules should fail.
            string ret = Call(method, new GearsParameter { _UserId = "admin", _Factor = 1 });

            // The comparison is exact, including the spaces before NL, so a change in wording or
            // rule order breaks every validate case.
            Assert.Equal("Parameter DocNumber must not be empty!" + NL + "Parameter Transtype must not be empty! " + NL, ret);
        }

        [Theory]
        [MemberData(nameof(Submits))]
        public void Submit_without_user_type_and_factor_reports_each_once(string method)
        {
            // Factor 0 breaks the 1-or-minus-1 rule, and user and type are unset, so three
            // messages are expected in this order.
            string ret = Call(method, new GearsParameter { _DocNo = "D1", _Factor = 0 });

            Assert.Equal("Parameter UserID must not be empty!" + NL + "Parameter Transtype must not be empty!" + NL + "Parameter Factor must be 1 or -1 " + NL, ret);
        }

        [Theory]
        [MemberData(nameof(Posts))]
        public void Post_without_table_reports_it(string method)
        {
            // Every field except the table name is valid, so only the table rule should report.
            string ret = Call(method, new GearsParameter { _DocNo = "D1", _UserId = "admin", _TransType = "T", _Factor = 1 });

            Assert.Equal("Parameter Table Name must not be empty! " + NL, ret);
        }

        [Theory]
        [InlineData("Amortization")]
        [InlineData("Depreciation")]
        [InlineData("JV")]
        [InlineData("WIPClosing")]
        [InlineData("MonthEndClosing")]
        [InlineData("SubmitFS")]
        public void Period_run_without_user_reports_it(string method)
        {
            // Only the user is missing, while document, type and factor are all valid.
            string ret = Call(method, new GearsParameter { _DocNo = "D1", _TransType = "T", _Factor = 1 });

            Assert.Equal("Parameter UserID must not be empty!" + NL, ret);
        }

        [Fact]
        public void Approved_without_document_reports_it()
        {
            // Approved is called directly here, not by name through Call.
            string ret = GAccounting.Approved(new GearsParameter { _UserId = "admin", _TransType = "T", _Factor = 1 });

            Assert.Equal("Parameter Docno must not be empty!" + NL, ret);
        }
    }
}
