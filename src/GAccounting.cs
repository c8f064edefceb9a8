/*
 * Runs validate, submit and post steps for several accounting document kinds by calling stored
 * procedures and returning their messages as one newline-separated string. Each method first
 * checks the required GearsParameter fields and returns early with one line per missing field. It
 * then builds an EXECUTE statement, quoting text arguments with EscapeSqlLiteral, and runs it
 * through Gears.RetriveData2 on gp._Connection. Each Submit method runs its matching Validate
 * first and calls the submit procedure only when validation returned an empty string. Post methods
 * skip Validate and also need a table name. An empty result means the procedure returned no
 * messages.
 */
using System;
using System.Data;
using GearsLibrary;


namespace GearsAccounting
{
    public partial class GAccounting
    {
        /// <summary>
        /// Static, so every caller in the process shares one value; ConnectionString returns
        /// whatever is stored here, or null if nothing has been assigned.
        /// </summary>
        public static string _connectionString;
        public static string ConnectionString() { return _connectionString; }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' T-SQL literal, e.g.
        /// O'Brien becomes O''Brien. Null stays null, and concatenating null in C# adds nothing, so
        /// a null argument becomes the empty literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value) { return value == null ? null : value.Replace("'", "''"); }

        /// <summary>
        /// FUNCTIONS FOR AP VOUCHER
        /// </summary>
        public static string APVoucher_Validate(Gears.GearsParameter gp)
        {
            // Collects messages; an empty string at the end means neither the parameter checks nor
            // the procedure reported anything.
            string ret = "";

            #region Initial Validation
            // Both checks run before returning, so the caller sees every missing field at once
            // rather than one per call.
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)){ret += "Parameter Transtype must not be empty! " + Environment.NewLine;}

            // Stops here so the procedure is never called with an empty document number or type;
            // the second guard below is then always true.
            if (!string.IsNullOrEmpty(ret)) {return ret;} //Return here if the previous validation returns a value


            #endregion

            #region Validate Statements
            //proceed to detail validation
            if (string.IsNullOrEmpty(ret))
            {
                // With DocNo AP-001 and TransType APV this becomes EXECUTE sp_validate_APVoucher
                // 'AP-001','APV'.
                string sqlstmt = "EXECUTE sp_validate_APVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                // The returned table must have a Msg column, because each row is read by that
                // column name below.
                DataTable dt = Gears.RetriveData2(sqlstmt,gp._Connection);
                // When the procedure returns zero rows, ret stays empty and the document counts as
                // passing validation.
                if(dt.Rows.Count>0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Every row adds a line break even when Msg is empty or DBNull, so a
                        // single blank row still makes ret non-empty and blocks a later submit.
                        ret += dr["Msg"].ToString() + Environment.NewLine;
                    }
            }
            #endregion
            #region return 
            return ret;
            #endregion
        }

        /// <summary>
        /// Checks the four required fields, then runs APVoucher_Validate, then calls the submit
        /// procedure only if validation returned nothing.
        /// </summary>
        public static string APVoucher_Submit(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            // Only zero is rejected; the code lets any other integer through, although the message
            // asks for 1 or -1.
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            // Reached with an empty ret only when all four parameter checks passed.
            if (string.IsNullOrEmpty(ret))
            {
                if (string.IsNullOrEmpty(ret))
                {
                    // Replaces ret with the validation output, so any text from it, even a single
                    // line break, skips the submit step.
                    ret = APVoucher_Validate(gp);
                }
                //Proceed to Submitting the posting
                if (string.IsNullOrEmpty(ret))
                {
                    // Argument order is DocNo, UserId, Factor, TransType, with Factor quoted as
                    // text. For example, AP-001, U1, -1, APV gives EXECUTE sp_submit_APVoucher
                    // 'AP-001','U1','-1','APV'.
                    string sqlstmt = "EXECUTE sp_submit_APVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                    DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                    if (dt.Rows.Count > 0)
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Rows from the submit procedure are appended the same way as
                            // validation rows, one line each.
                            ret += dr["Msg"].ToString() + Environment.NewLine;
                        }
                }

            #endregion
            }

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// Calls the GL entry procedure directly, without running APVoucher_Validate or the submit
        /// step first, and also needs gp._Table.
        /// </summary>
        public static string APVoucher_Post(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            // Table name is required only by the Post methods, since it is passed on to the GL
            // entry procedure.
            if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            //Proceed to Submitting the posting
            if (string.IsNullOrEmpty(ret))
            {
                // Argument order is DocNo, UserId, Table, TransType, Factor, with Factor unquoted
                // as a number. For example, AP-001, U1, T, APV, 1 gives EXECUTE
                // sp_GLEntryAPVoucher 'AP-001','U1','T','APV',1.
                string sqlstmt = "EXECUTE sp_GLEntryAPVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reads the first column by position rather than Msg, so the procedure's
                        // column name does not matter. Null or empty values become "" but still
                        // add a line break.
                        ret += ((string.IsNullOrEmpty(dr[0].ToString())) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
            }

            #endregion

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// FUNCTIONS FOR CLIENT/VENDOR MEMO
        /// </summary>
        public static string APMemo_Validate(Gears.GearsParameter gp)
        {
            // Same checks and early return as APVoucher_Validate, but runs the memo validation
            // procedure.
            string ret = "";

            #region Initial Validation
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(ret)) { return ret; } //Return here if the previous validation returns a value


            #endregion

            #region Validate Statements
            //proceed to detail validation
            if (string.IsNullOrEmpty(ret))
            {
                // Passes DocNo and TransType, each escaped and quoted, to sp_validate_APMemo.
                string sqlstmt = "EXECUTE sp_validate_APMemo '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        ret += dr["Msg"].ToString() + Environment.NewLine;
                    }
            }
            #endregion
            #region return 
            return ret;
            #endregion
        }
        /// <summary>
        /// Gate for the memo submit: parameter checks, then APMemo_Validate, then sp_submit_APMemo
        /// only on an empty result.
        /// </summary>
        public static string APMemo_Submit(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            if (string.IsNullOrEmpty(ret))
            {
                if (string.IsNullOrEmpty(ret))
                {
                    // Any message from APMemo_Validate is returned as is, and the submit procedure
                    // is not run.
                    ret = APMemo_Validate(gp);
                }
                //Proceed to Submitting the posting
                if (string.IsNullOrEmpty(ret))
                {
                    // Uses the same argument order and quoted Factor as the AP voucher submit.
                    string sqlstmt = "EXECUTE sp_submit_APMemo '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                    DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                    if (dt.Rows.Count > 0)
                        foreach (DataRow dr in dt.Rows)
                        {
                            ret += dr["Msg"].ToString() + Environment.NewLine;
                        }
                }

                #endregion
            }

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// Memo posting: five required fields, then sp_GLEntryAPMemo with no prior validation call.
        /// </summary>
        public static string APMemo_Post(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            //Proceed to Submitting the posting
            if (string.IsNullOrEmpty(ret))
            {
                // Uses the same argument order and unquoted Factor as the other GL entry calls.
                string sqlstmt = "EXECUTE sp_GLEntryAPMemo '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Messages are read from column 0, and each row adds one line.
                        ret += ((string.IsNullOrEmpty(dr[0].ToString())) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
            }

            #endregion

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// FUNCTIONS FOR Expense Processing
        /// </summary>
        public static string ExpenseProcessing_Validate(Gears.GearsParameter gp)
        {
            // Expense-processing validation follows the same two-field check, early return and
            // Msg-per-row pattern as the voucher and memo versions.
            string ret = "";

            #region Initial Validation
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(ret)) { return ret; } //Return here if the previous validation returns a value


            #endregion

            #region Validate Statements
            //proceed to detail validation
            if (string.IsNullOrEmpty(ret))
            {
                // Calls sp_validate_ExpenseProcessing with the escaped document number and type.
                string sqlstmt = "EXECUTE sp_validate_ExpenseProcessing '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        ret += dr["Msg"].ToString() + Environment.NewLine;
                    }
            }
            #endregion
            #region return 
            return ret;
            #endregion
        }

        /// <summary>
        /// Expense submit: rejects missing DocNo, UserId or TransType and a zero Factor, then
        /// validates before sp_submit_ExpenseProcessing.
        /// </summary>
        public static string ExpenseProcessing_Submit(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            if (string.IsNullOrEmpty(ret))
            {
                if (string.IsNullOrEmpty(ret))
                {
                    // A non-empty validation result becomes the return value and skips the submit.
                    ret = ExpenseProcessing_Validate(gp);
                }
                //Proceed to Submitting the posting
                if (string.IsNullOrEmpty(ret))
                {
                    // Uses the same quoted Factor as the other submit calls, e.g. '1' rather than
                    // 1.
                    string sqlstmt = "EXECUTE sp_submit_ExpenseProcessing '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                    DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                    if (dt.Rows.Count > 0)
                        foreach (DataRow dr in dt.Rows)
                        {
                            ret += dr["Msg"].ToString() + Environment.NewLine;
                        }
                }

                #endregion
            }

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// Expense posting calls sp_GLEntryExpenseProcessing directly once all five parameters are
        /// present.
        /// </summary>
        public static string ExpenseProcessing_Post(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            //Proceed to Submitting the posting
            if (string.IsNullOrEmpty(ret))
            {
                // Table is escaped like the other text arguments; Factor is appended as a bare
                // integer.
                string sqlstmt = "EXECUTE sp_GLEntryExpenseProcessing '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reads the first column of each row, so one blank row still yields a
                        // non-empty result.
                        ret += ((string.IsNullOrEmpty(dr[0].ToString())) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
            }

            #endregion

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// FUNCTIONS FOR CHECK VOUCHER
        /// </summary>
        public static string CheckVoucher_Validate(Gears.GearsParameter gp)
        {
            // Check voucher validation follows the same pattern, returning the parameter errors
            // before any database call.
            string ret = "";

            #region Initial Validation
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(ret)) { return ret; } //Return here if the previous validation returns a value


            #endregion

            #region Validate Statements
            //proceed to detail validation
            if (string.IsNullOrEmpty(ret))
            {
                // Calls sp_validate_CheckVoucher with the escaped document number and type.
                string sqlstmt = "EXECUTE sp_validate_CheckVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        ret += dr["Msg"].ToString() + Environment.NewLine;
                    }
            }
            #endregion
            #region return 
            return ret;
            #endregion
        }

        /// <summary>
        /// Check voucher submit: parameter checks, then CheckVoucher_Validate, then
        /// sp_submit_CheckVoucher.
        /// </summary>
        public static string CheckVoucher_Submit(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            if (string.IsNullOrEmpty(ret))
            {
                if (string.IsNullOrEmpty(ret))
                {
                    // The submit procedure below runs only if this call returns exactly "".
                    ret = CheckVoucher_Validate(gp);
                }
                //Proceed to Submitting the posting
                if (string.IsNullOrEmpty(ret))
                {
                    // Argument order is DocNo, UserId, quoted Factor, TransType, matching the
                    // other submit procedures.
                    string sqlstmt = "EXECUTE sp_submit_CheckVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                    DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                    if (dt.Rows.Count > 0)
                        foreach (DataRow dr in dt.Rows)
                        {
                            ret += dr["Msg"].ToString() + Environment.NewLine;
                        }
                }

                #endregion
            }

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// Check voucher posting does not call CheckVoucher_Validate; it needs the table name and a
        /// non-zero Factor.
        /// </summary>
        public static string CheckVoucher_Post(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            //Proceed to Submitting the posting
            if (string.IsNullOrEmpty(ret))
            {
                // Calls sp_GLEntryCheckVoucher with the same five arguments in the same order as
                // the other GL entry calls.
                string sqlstmt = "EXECUTE sp_GLEntryCheckVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Null or empty first-column values become "" plus a line break.
                        ret += ((string.IsNullOrEmpty(dr[0].ToString())) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
            }

            #endregion

            #region return

            return ret;

            #endregion
        }

        /// <summary>
        /// Runs sp_RRCostingSubmit with the Post argument list: DocNo, UserId, Table, TransType,
        /// unquoted Factor. Unlike the other Post methods, it reads each row's Msg column by name.
        /// </summary>
        public static string ReceivingReport_Post(Gears.GearsParameter gp)
{
    string ret = "";

    #region Initial Validation Parameters
    if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
    if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
    if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
    if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
    // The table name is checked here too, since it is the third argument to the costing procedure.
    if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
    #endregion

    #region Proceed to validate using a SP

    //Proceed to Submitting the posting
    if (string.IsNullOrEmpty(ret))
    {
        // The square brackets are T-SQL quoted-identifier syntax around the procedure name; the
        // call has no Validate step before it.
        string sqlstmt = "EXECUTE [sp_RRCostingSubmit] '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
        DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
        if (dt.Rows.Count > 0)
            foreach (DataRow dr in dt.Rows)
            {
                // The result must have a Msg column, because rows are read by name here, not by
                // position.
                ret += dr["Msg"].ToString() + Environment.NewLine;
            }
    }

    #endregion

    #region return

    return ret;

    #endregion
}

        #region PurchaseCostChange
               /// <summary>
               /// Posts a purchase cost change by calling sp_GLEntryPurchaseCostChange after the
               /// same five-field check as the other Post methods.
               /// </summary>
               public static string PurchaseCostChange_Post(Gears.GearsParameter gp)
        {
            string ret = "";

            #region Initial Validation Parameters
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { ret += "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { ret += "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            // Any combination of missing fields is reported together, and the procedure is then
            // not called.
            if (string.IsNullOrEmpty(gp._Table)) { ret += "Parameter Table Name must not be empty! " + Environment.NewLine; }
            #endregion

            #region Proceed to validate using a SP

            //Proceed to Submitting the posting
            if (string.IsNullOrEmpty(ret))
            {
                // For example, DocNo PC-1, user U1, table T, type PCC, factor -1 gives EXECUTE
                // [sp_GLEntryPurchaseCostChange] 'PC-1','U1','T','PCC',-1.
                string sqlstmt = "EXECUTE [sp_GLEntryPurchaseCostChange] '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reads column 0 of each row and adds one line per row, whether or not it
                        // is empty.
                        ret += ((string.IsNullOrEmpty(dr[0].ToString())) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
            }

            #endregion

        #region return

            return ret;

        #endregion
        }
#endregion

        #region SalesInvoice
              /// <summary>
        /// FUNCTIONS FOR SALES INVOICE
        /// </summary>
        public static string SalesInvoice_Validate(Gears.GearsParameter gp)
        {
            // Sales invoice validation: checks DocNo and TransType, returns early on either
            // missing value, and otherwise collects Msg rows from the procedure.
            string ret = "";

            #region Initial Validation
            if (string.IsNullOrEmpty(gp._DocNo)) { ret += "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { ret += "Parameter Transtype must not be empty! " + Environment.NewLine; }

            // Stops here so sp_validate_SalesInvoice is never run with an empty key.
            if (!string.IsNullOrEmpty(ret)) { return ret; } //Return here if the previous validation returns a value


            #endregion

            #region Validate Statements
            //proceed to detail validation
            if (string.IsNullOrEmpty(ret))
            {
                // With DocNo SI-9 and TransType SI this becomes EXECUTE sp_validate_SalesInvoice
                // 'SI-9','SI'.
                string sqlstmt = "EXECUTE sp_validate_SalesInvoice '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = Gears.RetriveData2(sqlstmt, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each returned row adds its Msg text and a line break, so an empty result
                        // means no row came back.
                        ret += dr["Msg"].ToString() + Environment.NewLine;
                    }
            }
            #endregion
            #region return 
            return ret;
            #endregion
        }            

        #endregion
    }
}
