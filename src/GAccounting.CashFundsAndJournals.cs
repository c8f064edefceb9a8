/*
 * Wraps database stored procedures for cash reimbursement, cash replenishment, chart of accounts,
 * recurring and journal vouchers, amortization and budget documents, all driven by one
 * GearsParameter. Each method first checks the fields its procedure needs and collects a line of
 * text for every missing one, returning that text at once if any check fails. Otherwise it builds
 * an EXECUTE statement with embedded single quotes doubled, runs it through Gears.RetriveData2 on
 * gp._Connection, and joins one line per returned row into the result. An empty result string
 * means success. Submit methods run their matching Validate first and reach the submit procedure
 * only when it returns nothing; Post methods call no Validate.
 */
using GearsLibrary;
using System;
using System.Data;

namespace GearsAccounting
{
    public partial class GAccounting
    {
        #region Accounting Forms
        #region Accounting Functions

        #region Cash Reimbursement

        /// <summary>
        /// Needs DocNo, UserId, TransType and a nonzero Factor; it then runs
        /// CashReimbursement_Validate, and calls sp_submit_CashReimbursement only when that returns
        /// an empty string. The result holds the "Msg" column of every row the procedure returns.
        /// </summary>
        public static string CashReimbursement_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            // The checks do not stop at the first failure, so a call missing both DocNo and UserId
            // gets both messages, each ending in a line break.
            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            // Only zero is rejected here; any other value, such as 2 or -5, passes even though the
            // message names only 1 and -1.
            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            // Returning now keeps the validation and submit procedures from running with
            // incomplete arguments.
            if (!string.IsNullOrEmpty(err))
                return err;

            // Validation output replaces err, so any text it returns blocks the submit step below
            // and becomes the method's result.
            if (string.IsNullOrEmpty(err))
                err = CashReimbursement_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // Doubling quotes turns a DocNo of O'Neil into 'O''Neil' inside the literal.
                // Factor is placed inside quotes here, so -1 is sent as '-1', while the Post
                // methods send it bare.
                cmd = "EXECUTE sp_submit_CashReimbursement '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                // Each row adds its "Msg" value plus a line break. A DBNull message becomes an
                // empty string but still adds the line break, so any returned row makes the result
                // non-empty.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            // An empty string here means the checks passed, validation returned nothing and the
            // submit procedure returned no rows.
            return err;
        }

        /// <summary>
        /// Builds the general ledger entry through sp_GLEntryCashReimbursement. Unlike Submit it
        /// also requires gp._Table and calls no Validate step first, so callers that need
        /// validation must run it themselves before posting.
        /// </summary>
        public static string CashReimbursement_Post(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            // _Table is checked only by the Post methods, because only the GL entry procedures
            // take a table name argument.
            if (string.IsNullOrEmpty(gp._Table))
                err = err + "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // Arguments go in the order DocNo, UserId, Table, TransType, Factor. Factor is
                // appended without quotes, so a Factor of -1 ends the statement with ",-1".
                cmd = "EXECUTE sp_GLEntryCashReimbursement '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reads the first column by position rather than by name, so the
                        // procedure's first result column carries the message. An empty value
                        // still appends a line break.
                        err = err + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            // As with Submit, any row returned by the GL procedure makes this string non-empty,
            // even a row whose first column is blank.
            return err;
        }

        #endregion

        #region Cash Replenishment

        /// <summary>
        /// Needs only DocNo and TransType; UserId and Factor are not checked or passed.
        /// CashReplenishment_Submit calls this method, and a caller may also run it alone to check
        /// a document.
        /// </summary>
        public static string CashReplenishment_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // The procedure receives DocNo and TransType only, both quoted with embedded
                // quotes doubled.
                cmd = "EXECUTE sp_validate_CashReplenishment '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Every row from the validation procedure counts as a message. An empty
                        // table means the document passed.
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Follows the same order as CashReimbursement_Submit: parameter checks, then
        /// CashReplenishment_Validate, then sp_submit_CashReplenishment only when both produced no
        /// text.
        /// </summary>
        public static string CashReplenishment_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            // If validation reports anything, err keeps that text and the submit statement below
            // is never built.
            if (string.IsNullOrEmpty(err))
                err = CashReplenishment_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // Argument order is DocNo, UserId, Factor, TransType, which differs from the Post
                // order where TransType comes before Factor. Keep each procedure's order when
                // changing the statement.
                cmd = "EXECUTE sp_submit_CashReplenishment '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Posts the replenishment to the general ledger with sp_GLEntryCashReplenishment. It needs
        /// the same five values as CashReimbursement_Post and likewise skips validation.
        /// </summary>
        public static string CashReplenishment_Post(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._Table))
                err = err + "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // DocNo, UserId, Table and TransType are quoted strings; Factor goes last as a
                // bare number, so 1 appears as ",1".
                cmd = "EXECUTE sp_GLEntryCashReplenishment '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The first column of each row becomes one line of the result; a blank
                        // value still contributes a line break.
                        err = err + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            return err;
        }


        #endregion

        #region Chart of Accounts

        /// <summary>
        /// Only a Validate method exists for chart of accounts here. It checks DocNo and TransType,
        /// then returns whatever sp_validate_ChartOfAccounts reports.
        /// </summary>
        public static string ChartOfAccounts_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // For a DocNo of 1000 and TransType ACT the statement reads EXECUTE
                // sp_validate_ChartOfAccounts '1000','ACT'.
                cmd = "EXECUTE sp_validate_ChartOfAccounts '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        #endregion

        #region Recurring JV

        /// <summary>
        /// Checks a recurring journal voucher through sp_validate_RecurringJV. RecurringJV_Submit
        /// calls it before submitting.
        /// </summary>
        public static string RecurringJV_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // The validation procedure returns one row per problem, and each row's "Msg" value
                // is read below.
                cmd = "EXECUTE sp_validate_RecurringJV '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Submits a recurring voucher after the parameter checks and RecurringJV_Validate both
        /// return nothing. This group has no Post method.
        /// </summary>
        public static string RecurringJV_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            // Validation runs only after the local checks, so a missing UserId or zero Factor is
            // reported without touching the database.
            if (string.IsNullOrEmpty(err))
                err = RecurringJV_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // Factor is sent as a quoted string, matching the other submit procedures.
                cmd = "EXECUTE sp_submit_RecurringJV '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        #endregion

        #region Journal Voucher

        /// <summary>
        /// Validates a journal voucher with sp_validate_JournalVoucher using DocNo and TransType.
        /// Both JournalVoucher_Submit and callers that check a voucher directly go through this
        /// method.
        /// </summary>
        public static string JournalVoucher_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // Embedded quotes in DocNo and TransType are doubled so they stay inside their
                // literals.
                cmd = "EXECUTE sp_validate_JournalVoucher '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Submits a journal voucher in three stages: parameter checks, JournalVoucher_Validate,
        /// then sp_submit_JournalVoucher. Each stage runs only when the one before it produced no
        /// text.
        /// </summary>
        public static string JournalVoucher_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            // Any text returned here becomes the method's result unchanged.
            if (string.IsNullOrEmpty(err))
                err = JournalVoucher_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // Each "Msg" row from this call is appended below. An empty result table leaves
                // err empty, which callers treat as a successful submit.
                cmd = "EXECUTE sp_submit_JournalVoucher '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Creates the general ledger entry for a journal voucher. It requires the table name as
        /// well as the submit parameters and does not call JournalVoucher_Validate.
        /// </summary>
        public static string JournalVoucher_Post(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._Table))
                err = err + "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // Parameter order matches the other GL entry procedures: DocNo, UserId, Table,
                // TransType, then the unquoted Factor.
                cmd = "EXECUTE sp_GLEntryJournalVoucher '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The message is read by position from column 0, not from a "Msg" column
                        // as the validate and submit methods do.
                        err = err + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        #endregion

        #region Amortization Master

        /// <summary>
        /// Checks an amortization document through sp_validate_Amortization. Amortization_Submit
        /// calls it before submitting.
        /// </summary>
        public static string Amortization_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // The procedure name is followed directly by the quoted DocNo, then the quoted
                // TransType.
                cmd = "EXECUTE sp_validate_Amortization'" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Submits an amortization document after the local checks and Amortization_Validate return
        /// nothing. Its parameter rules are the same as the other submit methods.
        /// </summary>
        public static string Amortization_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            // Validation output replaces err, so returned messages stop the submit.
            if (string.IsNullOrEmpty(err))
                err = Amortization_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // The procedure takes DocNo, UserId, the quoted Factor and TransType, in that
                // order.
                cmd = "EXECUTE sp_submit_Amortization '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        #endregion

        #region Budget Accounts (Non Fixed Asset)

        /// <summary>
        /// Validates a budget accounts document using DocNo and TransType. BudgetAccounts_Submit
        /// calls it first.
        /// </summary>
        public static string BudgetAccounts_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // Each row the procedure returns is read through its "Msg" column and added to
                // err.
                cmd = "EXECUTE sp_validate_BudgetAccounts '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Submits a budget accounts document only after the parameter checks and
        /// BudgetAccounts_Validate both return an empty string.
        /// </summary>
        public static string BudgetAccounts_Submit(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter Docno must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._UserId))
                err = err + "Parameter UserID must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty!" + Environment.NewLine;

            if (gp._Factor == 0)
                err = err + "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            // Submission cannot go ahead past a non-empty validation result; that text becomes the
            // method's result.
            if (string.IsNullOrEmpty(err))
                err = BudgetAccounts_Validate(gp);

            if (string.IsNullOrEmpty(err))
            {
                // Builds the submit statement in the DocNo, UserId, Factor, TransType order shared
                // by every submit procedure here.
                cmd = "EXECUTE sp_submit_BudgetAccounts '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return err;
        }

        #endregion

        #region Budget Utilization

        /// <summary>
        /// Validates a budget allocation document through sp_validate_BudgetAllocation. No Submit
        /// or Post method for it appears here.
        /// </summary>
        public static string BudgetAllocation_Validate(Gears.GearsParameter gp)
        {
            string err = "";
            string cmd;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                err = err + "Parameter DocNumber must not be empty!" + Environment.NewLine;

            if (string.IsNullOrEmpty(gp._TransType))
                err = err + "Parameter Transtype must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(err))
                return err;

            if (string.IsNullOrEmpty(err))
            {
                // Like the other validate calls, only DocNo and TransType are passed, each quoted
                // with embedded quotes doubled.
                cmd = "EXECUTE sp_validate_BudgetAllocation '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(cmd, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        err = err + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            // The result is empty when the procedure returned no rows, and otherwise holds one
            // line per returned message.
            return err;
        }

        #endregion

        #endregion
        #endregion
    }
}
