/*
 * Runs the validate, submit and post steps for asset revaluation, property transfer, asset
 * disposal, deposit slip, cash payment voucher and bank reconciliation documents by building
 * EXECUTE statements for stored procedures and reading back their messages. Every method checks
 * its required GearsParameter fields first and returns the collected complaints before any query
 * if one is missing. Each Submit method runs its matching Validate method and calls the submit
 * procedure only when that returns an empty string. Post methods go straight to a ledger procedure
 * and also need a table name. Every method returns an empty string when no message was produced,
 * otherwise messages each ended by a line break.
 */
using System;
using System.Data;
using GearsParameter = GearsLibrary.Gears.GearsParameter;

namespace GearsAccounting
{
    public partial class GAccounting
    { 

        /// <summary>
        /// Checks that DocNo and TransType are set, then runs sp_validate_AssetRevaluation with
        /// both as quoted literals and returns the Msg text of each returned row. For example,
        /// DocNo AR-01 and TransType ARV, if EscapeSqlLiteral returns them unchanged, give EXECUTE
        /// sp_validate_AssetRevaluation 'AR-01','ARV'. With both fields empty the result holds two
        /// lines and no query runs.
        /// </summary>
        public static string AssetRevaluation_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // Returns before building SQL, so an empty field never reaches the procedure and the
            // caller gets every field message at once rather than only the first.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                // Both values pass through EscapeSqlLiteral before being placed inside single
                // quotes. EXECUTE maps arguments by position, so DocNo must stay first and
                // TransType second.
                string sql = "EXECUTE sp_validate_AssetRevaluation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // Messages are collected from every returned row. With no rows the result stays
                // empty and counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The returned table must have a column named Msg, or the DataRow indexer
                        // throws. A DBNull Msg turns into an empty string, so such a row still
                        // adds a bare line break and makes the result non-empty.
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }

        /// <summary>
        /// Checks DocNo, UserId, TransType and Factor, then runs AssetRevaluation_Validate, and
        /// executes sp_submit_AssetRevaluation only if that returned nothing. Any field or
        /// validation message is returned in its place, so the submit procedure does not run on a
        /// document the validate procedure reported on.
        /// </summary>
        public static string AssetRevaluation_Submit(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            // Only zero is rejected here; any other value passes and is sent to the procedure as
            // it is.
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // With DocNo empty and Factor 0, this returns two lines, the Docno message and then
            // the Factor message, in the order the checks run.
            if (!string.IsNullOrEmpty(str))
            { 
                return str;
            }
            
            if (string.IsNullOrEmpty(str))
            {
                // Validate repeats the DocNo and TransType checks, which have already passed, so
                // only its procedure's messages can come back here. Its result replaces str, and a
                // non-empty result skips the submit call below.
                str = GAccounting.AssetRevaluation_Validate(gp);

            }


            if (string.IsNullOrEmpty(str))
            {
                // Factor goes in through its own string form rather than EscapeSqlLiteral, quoted
                // as the third argument, so Factor -1 appears as '-1' between UserId and
                // TransType. The Post methods use a different order, with Table third and Factor
                // last.
                string sql = "EXECUTE sp_submit_AssetRevaluation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // Same rule as in Validate: every returned row is reported, and no rows means
                // success.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            } 
            return str;
        }

        /// <summary>
        /// Posts the document by running sp_GLEntryAssetRevaluation after checking DocNo, UserId,
        /// TransType, Factor and Table; it does not call the Validate method first. Messages are
        /// read from the first column of each row rather than a named Msg column, so the
        /// procedure's column name does not matter here.
        /// </summary>
        public static string AssetRevaluation_Post(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }
            // Table is required only by the Post methods, where it becomes the third argument of
            // the ledger procedure.
            if (string.IsNullOrEmpty(gp._Table))
            {
                str += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }


            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }


            if (string.IsNullOrEmpty(str))
            {
                // Argument order is DocNo, UserId, Table, TransType, then Factor unquoted at the
                // end; with Factor 1 the statement ends in ,1 and with -1 it ends in ,-1.
                string sql = "EXECUTE sp_GLEntryAssetRevaluation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // An empty first column yields an empty entry, but the line break is still
                        // added, so even a single row holding an empty value makes the result
                        // non-empty.
                        str += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            
            return str;
        }

        /// <summary>
        /// Same checks and flow as AssetRevaluation_Validate, but runs
        /// sp_validate_PropertyTransfer. PropertyTransfer_Submit calls it and proceeds only on an
        /// empty result.
        /// </summary>
        public static string PropertyTransfer_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // Either missing field stops here with its message, before any connection use.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                // The DocNo and TransType argument order matches the other validate procedures in
                // this class.
                string sql = "EXECUTE sp_validate_PropertyTransfer '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // No returned rows leave the result empty, which counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }

        /// <summary>
        /// Field checks, then PropertyTransfer_Validate, then sp_submit_PropertyTransfer only when
        /// validation returned nothing. Messages from any stage replace the empty result and are
        /// returned to the caller.
        /// </summary>
        public static string PropertyTransfer_Submit(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            // As in the other Submit methods, only a Factor of zero is refused here.
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(str))
            { 
                return str;
            }
            
            if (string.IsNullOrEmpty(str))
            {
                // A non-empty result here means the validate procedure reported problems, and the
                // submit statement below is skipped.
                str = GAccounting.PropertyTransfer_Validate(gp);

            }


            if (string.IsNullOrEmpty(str))
            {
                // Arguments are DocNo, UserId, the quoted Factor and TransType, in that order.
                string sql = "EXECUTE sp_submit_PropertyTransfer '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows from the submit procedure are reported the same way as validation
                        // rows, so a caller cannot tell the two kinds apart by format.
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            } 
            return str;
        }

        /// <summary>
        /// Same shape as the other Validate methods, running sp_validate_AssetDisposal with DocNo
        /// and TransType; AssetDisposal_Submit depends on its empty result.
        /// </summary>
        public static string AssetDisposal_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // An empty DocNo or TransType returns here, so the procedure is never given an empty
            // document number.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                string sql = "EXECUTE sp_validate_AssetDisposal '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // No rows counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }

        /// <summary>
        /// Field checks, then AssetDisposal_Validate, then sp_submit_AssetDisposal only if
        /// validation produced no text.
        /// </summary>
        public static string AssetDisposal_Submit(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(str))
            { 
                return str;
            }
            
            if (string.IsNullOrEmpty(str))
            {
                // Whatever the validate procedure returns becomes this method's result if it is
                // not empty.
                str = GAccounting.AssetDisposal_Validate(gp);

            }


            if (string.IsNullOrEmpty(str))
            {
                // Factor is inserted unescaped and quoted, between UserId and TransType.
                string sql = "EXECUTE sp_submit_AssetDisposal '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            } 
            return str;
        }

        /// <summary>
        /// Runs sp_GLEntryAssetDisposal after checking the five required fields, including Table;
        /// it does not run AssetDisposal_Validate first.
        /// </summary>
        public static string AssetDisposal_Post(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._Table))
            {
                str += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }


            // With every field empty and Factor 0 the result holds five lines, one per failed
            // check.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }


            if (string.IsNullOrEmpty(str))
            {
                // The order DocNo, UserId, Table, TransType, Factor matches the other ledger
                // procedures in this class.
                string sql = "EXECUTE sp_GLEntryAssetDisposal '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Only the first column of each row is read; any further columns are
                        // ignored.
                        str += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            
            return str;
        }

        /// <summary>
        /// Runs sp_validate_DepositSlip after checking DocNo and TransType, and returns the Msg
        /// text of each row; DepositSlip_Submit relies on it.
        /// </summary>
        public static string DepositSlip_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // Field messages are returned without calling the procedure.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                string sql = "EXECUTE sp_validate_DepositSlip '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // No rows counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }

        /// <summary>
        /// Field checks, then DepositSlip_Validate, then sp_submit_DepositSlip only when validation
        /// returned nothing.
        /// </summary>
        public static string DepositSlip_Submit(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(str))
            { 
                return str;
            }
            
            if (string.IsNullOrEmpty(str))
            {
                // The validate procedure runs first, so a document it reports on is never
                // submitted here.
                str = GAccounting.DepositSlip_Validate(gp);

            }


            if (string.IsNullOrEmpty(str))
            {
                // The quoted Factor is the third of four arguments.
                string sql = "EXECUTE sp_submit_DepositSlip '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            } 
            return str;
        }

        /// <summary>
        /// Runs sp_GLEntryDepositSlip once all five fields are set, without calling
        /// DepositSlip_Validate.
        /// </summary>
        public static string DepositSlip_Post(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._Table))
            {
                str += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }


            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }


            if (string.IsNullOrEmpty(str))
            {
                // Factor is the last argument and, unlike in Submit, is not wrapped in quotes.
                string sql = "EXECUTE sp_GLEntryDepositSlip '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each row adds one line from its first column, empty or not.
                        str += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            
            return str;
        }

        /// <summary>
        /// Runs sp_validate_CashPaymentVoucher after checking DocNo and TransType;
        /// CashPaymentVoucher_Submit calls it before submitting.
        /// </summary>
        public static string CashPaymentVoucher_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // Missing fields are reported together and stop the method before any query.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                string sql = "EXECUTE sp_validate_CashPaymentVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // No rows counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }

        /// <summary>
        /// Field checks, then CashPaymentVoucher_Validate, then sp_submit_CashPaymentVoucher only
        /// if validation produced no text.
        /// </summary>
        public static string CashPaymentVoucher_Submit(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(str))
            { 
                return str;
            }
            
            if (string.IsNullOrEmpty(str))
            {
                // Its result replaces str; a non-empty value skips the submit statement.
                str = GAccounting.CashPaymentVoucher_Validate(gp);

            }


            if (string.IsNullOrEmpty(str))
            {
                // Arguments follow the Submit order used throughout this class: DocNo, UserId,
                // quoted Factor, TransType.
                string sql = "EXECUTE sp_submit_CashPaymentVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            } 
            return str;
        }

        /// <summary>
        /// Runs sp_GLEntryCashPaymentVoucher once DocNo, UserId, TransType, Factor and Table are
        /// set, without a prior Validate call.
        /// </summary>
        public static string CashPaymentVoucher_Post(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId))
            {
                str += "Parameter UserID must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }
            if (gp._Factor == 0)
            {
                str += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._Table))
            {
                str += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }


            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }


            if (string.IsNullOrEmpty(str))
            {
                // Table is third and Factor is last and unquoted, matching the other ledger
                // procedures.
                string sql = "EXECUTE sp_GLEntryCashPaymentVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Any returned row, even one with an empty first column, leaves the result
                        // non-empty.
                        str += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            
            return str;
        }

        /// <summary>
        /// Runs sp_validate_BankReconciliation after checking DocNo and TransType, returning the
        /// Msg text of each row. No Submit or Post method in this class calls it.
        /// </summary>
        public static string BankReconciliation_Validate(GearsParameter gp)
        {
            string str = "";

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                str += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType))
            {
                str += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // An empty DocNo or TransType returns its message here without a query.
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (string.IsNullOrEmpty(str))
            {
                // DocNo and TransType are escaped and quoted in the same order as the other
                // validate calls.
                string sql = "EXECUTE sp_validate_BankReconciliation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                DataTable dt = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                // No rows counts as passing.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The Msg column must exist in the returned rows, or the indexer throws.
                        str += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            

            return str;
        }
    }
}
