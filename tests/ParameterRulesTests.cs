using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GearsAccounting;
using Xunit;
using GearsParameter = GearsLibrary.Gears.GearsParameter;

namespace GearsAccounting.Tests
{
    /// <summary>
    /// The parameter rules, which return before any SQL runs. _Connection stays unset, so a
    /// method that reaches the database anyway fails its test.
    /// </summary>
    public class ParameterRulesTests
    {
        private static readonly string NL = Environment.NewLine;

        private static IEnumerable<object[]> Named(Func<string, bool> pick)
        {
            return typeof(GAccounting).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.GetParameters().Length == 1 && pick(m.Name))
                .Select(m => new object[] { m.Name });
        }

        public static IEnumerable<object[]> Validates() { return Named(n => n.EndsWith("_Validate")); }
        public static IEnumerable<object[]> Submits() { return Named(n => n.EndsWith("_Submit")); }
        public static IEnumerable<object[]> Posts() { return Named(n => n.EndsWith("_Post")); }

        private static string Call(string method, GearsParameter gp)
        {
            return (string)typeof(GAccounting).GetMethod(method).Invoke(null, new object[] { gp });
        }

        [Theory]
        [MemberData(nameof(Validates))]
        public void Validate_without_document_and_type_reports_both(string method)
        {
            string ret = Call(method, new GearsParameter { _UserId = "admin", _Factor = 1 });

            Assert.Equal("Parameter DocNumber must not be empty!" + NL + "Parameter Transtype must not be empty! " + NL, ret);
        }

        [Theory]
        [MemberData(nameof(Submits))]
        public void Submit_without_user_and_with_factor_zero_reports_both(string method)
        {
            string ret = Call(method, new GearsParameter { _DocNo = "D1", _TransType = "T", _Factor = 0 });

            Assert.Equal("Parameter UserID must not be empty!" + NL + "Parameter Factor must be 1 or -1 " + NL, ret);
        }

        [Theory]
        [MemberData(nameof(Posts))]
        public void Post_without_table_reports_it(string method)
        {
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
            string ret = Call(method, new GearsParameter { _DocNo = "D1", _TransType = "T", _Factor = 1 });

            Assert.Equal("Parameter UserID must not be empty!" + NL, ret);
        }

        [Fact]
        public void Approved_without_document_reports_it()
        {
            string ret = GAccounting.Approved(new GearsParameter { _UserId = "admin", _TransType = "T", _Factor = 1 });

            Assert.Equal("Parameter Docno must not be empty!" + NL, ret);
        }
    }
}
