/*
 * Runs document actions for accounting records. Each method checks required fields on a shared
 * GearsParameter, builds an EXECUTE statement for a stored procedure, and gathers whatever
 * messages the procedure returns into one newline-separated string. Every method first collects
 * one line per missing or zero input and returns those lines without touching the database if any
 * were found. Otherwise it passes the statement and gp._Connection to
 * GearsLibrary.Gears.RetriveData2 and adds one line per returned row. The three submit-style
 * methods call their matching Validate method first and run their action only when that returns an
 * empty string.
 */
using System;
using System.Data;

namespace GearsAccounting
{
    public partial class GAccounting
    {

        #region Provisional Receipt

        /// <summary>
        /// Checks a provisional receipt through sp_validate_ProvisionalReceipt using only the
        /// document number and transaction type; user, table and factor are not read. Its result is
        /// the gate for ProvisionalReceipt_Submit, so any non-empty return, even a lone newline,
        /// stops the submit.
        /// </summary>
        public static string ProvisionalReceipt_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;
            // Both checks run before the early return, so a call with neither value set gets two
            // lines back, one per missing field, rather than stopping at the first.
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty! " + Environment.NewLine; }

            // Returning here keeps the procedure from being called with an empty document number
            // or transaction type.
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }
            
            if (string.IsNullOrEmpty(strMsg))
            {
                // Values go in as quoted positional arguments, so their order must match the
                // procedure's parameter order: document number, then transaction type. Each string
                // passes through EscapeSqlLiteral before it is joined into the statement.
                strSQL = "EXECUTE sp_validate_ProvisionalReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";

                // Rows are read below by the Msg column name, so a returned row from a result set
                // without that column would make the DataRow indexer throw.
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                // Each returned row adds a message; no rows give back an empty string.
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }

        /// <summary>
        /// Submits a provisional receipt in two stages: the server-side check from
        /// ProvisionalReceipt_Validate, then sp_submit_ProvisionalReceipt. Text from whichever
        /// stage produced it is returned unchanged; an empty result means neither procedure
        /// returned a row.
        /// </summary>
        public static string ProvisionalReceipt_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            // Only zero is rejected here; any other value, such as 2 or -5, passes this check and
            // is sent to the procedure as it is.
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }
            
            if (string.IsNullOrEmpty(strMsg))
            {
                // strMsg is empty at this point because of the return above, so the validation
                // text becomes the whole result.
                strMsg = ProvisionalReceipt_Validate(gp);
            }

            // A validation row whose Msg is null still adds a newline, since DBNull converts to an
            // empty string, so the result is not empty and the submit is skipped.
            if (string.IsNullOrEmpty(strMsg))
            {
                // Argument order is document number, user, factor, transaction type; factor sits
                // inside quotes without going through EscapeSqlLiteral. Example: DocNo "PR1", user
                // "u1", factor 1 and type "PR" give EXECUTE sp_submit_ProvisionalReceipt
                // 'PR1','u1','1','PR' if EscapeSqlLiteral returns those strings unchanged.
                strSQL = "EXECUTE sp_submit_ProvisionalReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                // strMsg had to be empty to reach this block, so the submit procedure's rows make
                // up the whole result.
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            
            return strMsg;
        }

        /// <summary>
        /// Posts a provisional receipt to the general ledger through sp_GLEntryProvisionalReceipt,
        /// which also takes a table name. Unlike the submit method it runs no validation step of
        /// its own before calling the procedure.
        /// </summary>
        public static string ProvisionalReceipt_Post(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            // Table is required only by the two post methods; together with the other four checks
            // a single call can return up to five lines.
            if (string.IsNullOrEmpty(gp._Table)) { strMsg = strMsg + "Parameter Table Name must not be empty! " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Here factor is the last argument and is not quoted, following document number,
                // user, table and transaction type, so this order differs from the submit call's.
                strSQL = "EXECUTE sp_GLEntryProvisionalReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;

                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                // Any row counts here, and the first column is read by
                // position rather than by the Msg name. Each row adds a newline even when its
                // value is empty. So two rows with empty or null values return a string of two
                // newlines, which is not empty.
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
            }

            return strMsg;
        }
        #endregion Provisional Receipt
        
        #region Gl Expense Alloc

        /// <summary>
        /// Follows the same pattern as ProvisionalReceipt_Validate against
        /// sp_validate_GLExpenseAlloc, and acts as the gate for GLExpenseAlloc_Submit.
        /// </summary>
        public static string GLExpenseAlloc_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }
            
            if (string.IsNullOrEmpty(strMsg))
            {
                // Same two quoted arguments in the same order as the provisional receipt check:
                // document number, then transaction type.
                strSQL = "EXECUTE sp_validate_GLExpenseAlloc '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";

                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }

        /// <summary>
        /// Submits a GL expense allocation only after GLExpenseAlloc_Validate returns an empty
        /// string; its checks, order of steps and argument order match ProvisionalReceipt_Submit.
        /// </summary>
        public static string GLExpenseAlloc_Submit(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }
            
            if (string.IsNullOrEmpty(strMsg))
            {
                // If validation returns any rows they become the result and
                // sp_submit_GLExpenseAlloc is never run.
                strMsg = GLExpenseAlloc_Validate(gp);
            }

            if (string.IsNullOrEmpty(strMsg))
            {
                strSQL = "EXECUTE sp_submit_GLExpenseAlloc '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            
            return strMsg;
        }

        /// <summary>
        /// Posts a GL expense allocation with sp_GLEntryGLExpenseAlloc, using the same five
        /// required inputs and argument order as ProvisionalReceipt_Post, with no prior validation
        /// call.
        /// </summary>
        public static string GLExpenseAlloc_Post(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._Table)) { strMsg = strMsg + "Parameter Table Name must not be empty! " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                strSQL = "EXECUTE sp_GLEntryGLExpenseAlloc '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor;

                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                // As in ProvisionalReceipt_Post, rows are read by the first column's position
                // rather than by name, and each row adds a newline.
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
            }

            return strMsg;
        }
        #endregion Gl Expense Alloc

        #region TAG & UNTAG
        /// <summary>
        /// Cancels a document via sp_Cancel with document number, user and transaction type; the
        /// factor is neither checked nor sent.
        /// </summary>
        public static string TagCancel(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Three quoted arguments in the order document number, user, transaction type,
                // each passed through EscapeSqlLiteral.
                strSQL = "EXECUTE sp_Cancel'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }

        /// <summary>
        /// Force-closes a document through sp_ForceClose with the same three required inputs and
        /// argument order as TagCancel.
        /// </summary>
        public static string ForceClose(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Uses the same statement shape as the cancel call; only the procedure name
                // differs.
                strSQL = "EXECUTE sp_ForceClose'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            return strMsg;
        }
        #endregion TAG & UNTAG

        #region Hold and UnHold
        /// <summary>
        /// Handles both hold and unhold through one procedure, sp_HoldandUnHold. The method has a
        /// single path for both actions, makes no choice between them itself and passes the factor
        /// along with the other values.
        /// </summary>
        public static string HoldUnHold(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;


            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Factor comes last and is quoted here: document number, user, transaction type,
                // factor.
                strSQL = "EXECUTE sp_HoldandUnHold'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "','" + gp._Factor + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            return strMsg;
        }
        #endregion

        #region Depreciation Schedule
        /// <summary>
        /// Runs sp_Generate_DepreciationSchedule with the same four required inputs and the same
        /// argument order as HoldUnHold.
        /// </summary>
        public static string GenerateDS(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Factor is placed last and quoted without going through EscapeSqlLiteral, as in
                // HoldUnHold.
                strSQL = "EXECUTE sp_Generate_DepreciationSchedule'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "','" + gp._Factor + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            return strMsg;
        }

        /// <summary>
        /// Generates depreciation details from the document number and user alone; transaction type
        /// and factor are neither checked nor sent.
        /// </summary>
        public static string GenDepreciationDetails(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Two quoted arguments: document number, then user.
                strSQL = "EXECUTE sp_generate_DepreciationDetails'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            return strMsg;
        }

        /// <summary>
        /// Runs sp_AssetDepreciation; its checks and argument order match GenerateDS, with factor
        /// last and quoted.
        /// </summary>
        public static string AssetDepreciation(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                strSQL = "EXECUTE sp_AssetDepreciation'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "','" + gp._Factor + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }
            return strMsg;
        }


        #endregion

        #region InitialSubmit
        /// <summary>
        /// Starts a collection with sp_InitialSubmit_Collection using the submit-style argument
        /// order, with factor third, but it calls no Validate method first.
        /// </summary>
        public static string InitialSubmit(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }
            
            if (string.IsNullOrEmpty(strMsg))
            {
                // Any non-zero factor reaches this statement, since the check above rejects only
                // zero.
                strSQL = "EXECUTE sp_InitialSubmit_Collection '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }
        #endregion

        #region Collection Details
        /// <summary>
        /// Validates collection details with sp_validate_CollectionDetail and gates
        /// CollectionDetails_Func, just as ProvisionalReceipt_Validate gates its submit.
        /// </summary>
        public static string CollectionDetail_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                strSQL = "EXECUTE sp_validate_CollectionDetail '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";

                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }
        /// <summary>
        /// Runs sp_CollectionDetails only after CollectionDetail_Validate returns an empty string;
        /// its required inputs and argument order match the submit methods.
        /// </summary>
        public static string CollectionDetails_Func(GearsLibrary.Gears.GearsParameter gp)
        {
            string strMsg = "";
            string strSQL;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter Docno must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._UserId)) { strMsg = strMsg + "Parameter UserID must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty!" + Environment.NewLine; }
            if (gp._Factor == 0) { strMsg = strMsg + "Parameter Factor must be 1 or -1 " + Environment.NewLine; }
            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Validation text replaces the empty strMsg, and any returned row, even one with a
                // null Msg, blocks the call below.
                strMsg = CollectionDetail_Validate(gp);
            }

            if (string.IsNullOrEmpty(strMsg))
            {
                // Document number, user, factor, transaction type, with factor quoted but not
                // passed through EscapeSqlLiteral.
                strSQL = "EXECUTE sp_CollectionDetails '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }

        #endregion Collection Details

        #region Collection Recon

        /// <summary>
        /// Runs the server-side check for a collection reconciliation. It keeps the message rule
        /// used by the other validate methods: a line for each returned row.
        /// </summary>
        public static string CollectionRecon_Validate(GearsLibrary.Gears.GearsParameter gp)
        {
            // Missing fields are collected the same way as in the other validate methods, so a
            // call with neither value set gets two lines back.
            string strMsg = "";
            string strSQL;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) { strMsg = strMsg + "Parameter DocNumber must not be empty!" + Environment.NewLine; }
            if (string.IsNullOrEmpty(gp._TransType)) { strMsg = strMsg + "Parameter Transtype must not be empty! " + Environment.NewLine; }

            if (!string.IsNullOrEmpty(strMsg)) { return strMsg; }

            if (string.IsNullOrEmpty(strMsg))
            {
                // None of the action methods above calls this check, so its result goes only to
                // whoever invokes it directly.
                strSQL = "EXECUTE sp_validate_CollectionRecon '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";

                dt = GearsLibrary.Gears.RetriveData2(strSQL, gp._Connection);
                if (dt.Rows.Count > 0)
                    foreach (DataRow dr in dt.Rows)
                        strMsg = strMsg + dr["Msg"].ToString() + Environment.NewLine;
            }

            return strMsg;
        }
        #endregion Collection Recon
    }
}
