/*
 * Each document type here (budget allocation, JV template, allocation expense, GL account group,
 * RP application, loan, cash recon, cash projection) goes through a validate/submit pair that runs
 * a database procedure through Gears.RetriveData2 and returns any messages as one
 * newline-separated string. An empty result means no message came back. Each validate method
 * checks DocNo and TransType and then runs its sp_validate_ procedure. Each submit method also
 * checks UserId and Factor, then calls its matching validate method, and runs its sp_submit_
 * procedure only when validation returned an empty string. RPApplication_Post does not validate
 * first; it runs sp_GLEntryRPApplication directly with an added table name.
 */
using System.Data;
using GearsLibrary;
namespace GearsAccounting 
{
    public partial class GAccounting
    {
        /// <summary>
        /// Returns one line per missing parameter, or the BudgetAllocation_Validate messages, or
        /// the Msg rows from sp_submit_BudgetAllocation; an empty string means the procedure ran
        /// and returned no message rows.
        /// </summary>
        public static string BudgetAllocation_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            // Every check runs before anything returns, so the caller sees all missing parameters
            // at once; with DocNo and UserId both empty the result is two lines.
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            // Zero is the only Factor value rejected here; any other integer is passed through to
            // the procedure as it is.
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            // Returning here means the Replace calls below only run on values already known to be
            // non-null and non-empty.
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The validation text replaces is_ret, so the caller gets only the validation
                // messages, not a mix with submit output.
                is_ret = BudgetAllocation_Validate(gp);
            }
            // The submit procedure runs only when validation produced no text at all.
            if (string.IsNullOrEmpty(is_ret))
            {
                // Each single quote is doubled so the value stays inside its T-SQL literal; DocNo
                // A'1, UserId u, Factor -1, TransType T give EXECUTE sp_submit_BudgetAllocation
                // 'A''1','u','-1','T'.
                ls_ProcessExec = "EXECUTE sp_submit_BudgetAllocation '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                // The procedure's result set is read into a DataTable; with zero rows the loop
                // below adds nothing and the method returns an empty string.
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        // The result set must have a column named Msg, or the DataRow indexer
                        // throws; a DBNull Msg converts to an empty string.
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }
        /// <summary>
        /// Returns the missing-parameter lines, or the Msg rows from sp_validate_JVTemplate joined
        /// with newlines; an empty string lets JVTemplate_Submit go ahead.
        /// </summary>
        public static string JVTemplate_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            // Validation needs only DocNo and TransType; UserId and Factor are checked by the
            // submit method that calls this.
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The procedure takes two positional string arguments, document number then
                // transaction type, each doubled-quote escaped.
                ls_ProcessExec = "EXECUTE sp_validate_JVTemplate '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        // Any returned row adds a line break, even if its Msg is empty, so the
                        // result is non-empty and the calling submit method stops.
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Runs JVTemplate_Validate and then sp_submit_JVTemplate, following the same checks and
        /// ordering as BudgetAllocation_Submit.
        /// </summary>
        public static string JVTemplate_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // If the validate procedure returns any row, that text becomes the result and the
                // submit call below is skipped.
                is_ret = JVTemplate_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The arguments are positional: document number, user, factor as a quoted string,
                // then transaction type; reordering the concatenation changes what the procedure
                // receives.
                ls_ProcessExec = "EXECUTE sp_submit_JVTemplate '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        // Submit output has the same shape as validate output, one Msg value per
                        // row, each followed by a newline.
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Checks DocNo and TransType, then collects the Msg rows from
        /// sp_validate_AllocationExpense; no rows means the document passed.
        /// </summary>
        public static string AllocationExpense_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The document number comes first and the transaction type second, matching the
                // other validate procedures in this class.
                ls_ProcessExec = "EXECUTE sp_validate_AllocationExpense '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Submits an allocation expense only after AllocationExpense_Validate returns an empty
        /// string, and returns whichever messages stopped it or came back from the submit
        /// procedure.
        /// </summary>
        public static string AllocationExpense_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // DocNo and TransType have already been checked above, so the validate method's
                // own parameter checks pass and it goes straight to its procedure.
                is_ret = AllocationExpense_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Factor is put inside quotes here, so a value of 1 reaches the procedure as the
                // string literal '1'.
                ls_ProcessExec = "EXECUTE sp_submit_AllocationExpense '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Returns the Msg rows from sp_validate_GLAccountGroup for the given document and
        /// transaction type, or the missing-parameter lines if either is empty.
        /// </summary>
        public static string GLAccountGroup_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Both values are escaped by doubling quotes before concatenation; a TransType of
                // X'Y is sent as 'X''Y'.
                ls_ProcessExec = "EXECUTE sp_validate_GLAccountGroup '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Requires DocNo, UserId, TransType and a non-zero Factor, runs GLAccountGroup_Validate,
        /// and submits only when it returns nothing.
        /// </summary>
        public static string GLAccountGroup_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Validation runs on the same connection held in gp._Connection as the submit call
                // that follows.
                is_ret = GLAccountGroup_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Built with the same four-argument shape as the other sp_submit_ calls: document,
                // user, quoted factor, transaction type.
                ls_ProcessExec = "EXECUTE sp_submit_GLAccountGroup '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Validates an RP application by running sp_validate_RPApplication and joining each
        /// returned Msg with a newline.
        /// </summary>
        public static string RPApplication_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // An empty result from this procedure is what allows RPApplication_Submit to go on
                // to its submit call.
                ls_ProcessExec = "EXECUTE sp_validate_RPApplication '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Submits an RP application after RPApplication_Validate passes; posting to the ledger is
        /// a separate call, RPApplication_Post.
        /// </summary>
        public static string RPApplication_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // A non-empty validation result is returned unchanged, and the submit procedure
                // never runs.
                is_ret = RPApplication_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Same argument order as the other submit procedures, with Factor quoted as a
                // string.
                ls_ProcessExec = "EXECUTE sp_submit_RPApplication '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Runs sp_GLEntryRPApplication without calling any validate method first, and also needs a
        /// table name in gp._Table.
        /// </summary>
        public static string RPApplication_Post(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            // Table is checked along with the other four parameters, so all five missing-parameter
            // lines can come back together.
            if (string.IsNullOrEmpty(gp._Table)) { is_ret += "Parameter Table Name must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The argument order differs from the submit calls: document, user, table,
                // transaction type, then Factor unquoted; DocNo D1, UserId u, Table T, TransType
                // R, Factor 1 give EXECUTE sp_GLEntryRPApplication 'D1','u','T','R',1.
                ls_ProcessExec = "EXECUTE sp_GLEntryRPApplication '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                // Zero rows returned leaves the result empty, which the caller sees as no message.
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        // The message is read from the first column by position, not by name, so
                        // the procedure's result column can have any name; a null or empty value
                        // still adds a newline.
                        is_ret = is_ret + (string.IsNullOrEmpty(mydr[0].ToString()) ? "" : mydr[0].ToString()) + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Checks DocNo and TransType, then returns the Msg rows from sp_validate_Loan, or an empty
        /// string when none come back.
        /// </summary>
        public static string Loan_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The procedure gets the escaped document number and transaction type as two
                // quoted literals.
                ls_ProcessExec = "EXECUTE sp_validate_Loan '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Submits a loan through sp_submit_Loan only after Loan_Validate returns nothing; the
        /// missing-parameter checks come before either database call.
        /// </summary>
        public static string Loan_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Loan_Validate repeats the DocNo and TransType checks, which already passed
                // above, before it runs its procedure.
                is_ret = Loan_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Positional arguments: document, user, quoted factor, transaction type.
                ls_ProcessExec = "EXECUTE sp_submit_Loan '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Returns the Msg rows from sp_validate_CashRecon for the document, or the lines for
        /// missing DocNo or TransType.
        /// </summary>
        public static string CashRecon_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Uses the two-argument validate form shared with the other validate methods in
                // this class.
                ls_ProcessExec = "EXECUTE sp_validate_CashRecon '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Submits a cash reconciliation through CashRecon_Validate and then sp_submit_CashRecon,
        /// returning the first non-empty set of messages.
        /// </summary>
        public static string CashRecon_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Whatever text validation returns becomes the result of this method if it is
                // non-empty.
                is_ret = CashRecon_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Each string argument is escaped by doubling quotes; Factor is quoted but not
                // escaped, since it is a number.
                ls_ProcessExec = "EXECUTE sp_submit_CashRecon '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Validates a cash projection with sp_validate_CashProjection and joins its Msg rows into
        /// the result string.
        /// </summary>
        public static string CashProjection_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter DocNumber must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty! " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // The document number and transaction type are the only inputs this procedure
                // receives.
                ls_ProcessExec = "EXECUTE sp_validate_CashProjection '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            return is_ret;
        }

        /// <summary>
        /// Submits a cash projection after CashProjection_Validate returns empty, with the same
        /// parameter checks as the other submit methods.
        /// </summary>
        public static string CashProjection_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string is_ret = "";
            string ls_ProcessExec;
            DataTable ld_dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { is_ret += "Parameter Docno must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { is_ret += "Parameter UserID must not be empty!" + System.Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { is_ret += "Parameter Transtype must not be empty!" + System.Environment.NewLine; }
            if (gp._Factor == 0) { is_ret += "Parameter Factor must be 1 or -1 " + System.Environment.NewLine; }
            if (!string.IsNullOrEmpty(is_ret)) { return is_ret; }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Any validation message stops the submit and is returned to the caller as it is.
                is_ret = CashProjection_Validate(gp);
            }
            if (string.IsNullOrEmpty(is_ret))
            {
                // Four positional arguments in the shared submit order: document, user, quoted
                // factor, transaction type.
                ls_ProcessExec = "EXECUTE sp_submit_CashProjection '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                ld_dt = Gears.RetriveData2(ls_ProcessExec, gp._Connection);
                if (ld_dt.Rows.Count > 0)
                {
                    foreach (DataRow mydr in ld_dt.Rows)
                    {
                        is_ret = is_ret + mydr["Msg"].ToString() + System.Environment.NewLine;
                    }
                }
            }
            // Returns the validation text, the submit procedure's Msg lines, or an empty string
            // when neither produced any rows.
            return is_ret;
        }
    }
}
