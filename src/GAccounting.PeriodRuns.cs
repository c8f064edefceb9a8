/*
 * Runs database procedures for accounting tasks, one public static method per task, each taking a
 * Gears.GearsParameter. Every method first checks the fields it needs and collects one line of
 * text for each missing or invalid field; if any line was added, no statement is run. Otherwise it
 * builds an EXECUTE statement from escaped string fields and the numeric factor, passes it with
 * gp._Connection to Gears.RetriveData2, and appends the text of each returned row followed by a
 * newline. The methods share no state, so calls are independent. SubmitFS is the only method that
 * runs two statements, and it runs the second only when the first produces no text.
 */
using System;
using GearsLibrary;
using System.Data;

namespace GearsAccounting
{
    public partial class GAccounting
    {
        #region COLLECTIONRECON
        /// <summary>
        /// Requires DocNo, UserId, TransType and a non-zero Factor, then CollectionRecon_Validate,
        /// before it runs sp_CollectionRecon. Missing fields add up, so an empty DocNo and an empty
        /// UserId together give two lines of text.
        /// </summary>
        public static string CollectionRecon_Func(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId)) {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._TransType)) {
                msg = msg + "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            // Only a zero factor is rejected at this point, and any other value reaches the
            // procedure as given.
            if (gp._Factor == 0) {
                msg = msg + "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // Returns the field errors before the validator runs, so CollectionRecon_Validate is
            // only called when all four fields are set.
            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // A null or empty result from CollectionRecon_Validate lets the procedure run, and
                // any other text is returned unchanged as the method's result.
                msg = CollectionRecon_Validate(gp);
            }

            if (string.IsNullOrEmpty(msg))
            {
                // Arguments go in the order DocNo, UserId, Factor, TransType. The factor is placed
                // inside quotes, so a factor of -1 is sent as the literal '-1'.
                query = "EXECUTE sp_CollectionRecon '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                // Procedure messages are collected from every returned row. With no rows the
                // method returns an empty string, which means success.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reads the column named Msg. A result set without that column makes the
                        // DataRow indexer throw.
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }
                }
            }

            return msg;
        }
        #endregion


        #region AMORTIZATION
        /// <summary>
        /// Runs sp_GenerateAmortization with the user id as its only argument. An empty UserId
        /// returns the single validation line and does not touch the database.
        /// </summary>
        public static string Amortization(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;


            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                query = "EXECUTE sp_GenerateAmortization '" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                // When no rows come back, msg is still empty, so an empty return means the
                // procedure produced no message rows.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }
                }
            }

            return msg;
        }
        #endregion

        #region DEPRECIATION
        /// <summary>
        /// Has the same flow as Amortization but calls usp_GenerateDepreciation, and UserId is the
        /// only field it requires.
        /// </summary>
        public static string Depreciation(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;


            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // Takes the user id as its single argument. Each returned row is a message.
                query = "EXECUTE usp_GenerateDepreciation '" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }
                }
            }

            return msg;
        }
        #endregion
        #region JV
        /// <summary>
        /// Runs sp_GenerateJV for the user id. The result is either the validation line or the Msg
        /// text of the returned rows.
        /// </summary>
        public static string JV(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;


            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // Takes the user id as its single argument. Each returned row is a message.
                query = "EXECUTE sp_GenerateJV '" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }
                }
            }

            return msg;
        }
        #endregion

        #region APPROVED
        /// <summary>
        /// Checks only DocNo. UserId, TransType and Factor are sent as given, so a zero factor
        /// reaches sp_Approved as '0'.
        /// </summary>
        public static string Approved(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }


            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {

                // Arguments go in the order DocNo, UserId, TransType, Factor. The collection recon
                // call puts the factor third instead, so keep each statement matched to its own
                // procedure.
                query = "EXECUTE [sp_Approved]'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._TransType) + "','" + gp._Factor + "'";


                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region MONTHENDCLOSING
        /// <summary>
        /// Calls usp_MonthEndClosing with the user id alone. MonthEndClosing1 sends the same
        /// procedure name both a user id and a document number.
        /// </summary>
        public static string MonthEndClosing(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                query = "EXECUTE usp_MonthEndClosing '" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        // Takes the text from the first column by position, so the column's name
                        // does not matter here, unlike the Msg lookups in the other methods.
                        msg = msg + (dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region MONTHENDCLOSING2
        /// <summary>
        /// Requires both UserId and DocNo. Both checks run before the test, so if both are missing
        /// the method returns two lines.
        /// </summary>
        public static string MonthEndClosing1(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Document Number must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // The user id comes first and the document number second.
                query = "EXECUTE usp_MonthEndClosing '" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._DocNo) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region UNRELEASECHECKS
        /// <summary>
        /// Requires DocNo, which its message calls RecordID, and UserId, and passes them in that
        /// order to sp_Unrelease_Check.
        /// </summary>
        public static string UnreleaseChecks(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter RecordID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                query = "EXECUTE sp_Unrelease_Check '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";




                dt = Gears.RetriveData2(query, gp._Connection);

                // Text is read from the first column by position.
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion
        #region RECEIVINGREPORTENTRY_POST
        /// <summary>
        /// Requires five fields, adding Table to the four checked by the collection recon, and
        /// reports every missing one together before returning.
        /// </summary>
        public static string ReceivingReportEntry_Post(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._TransType))
            {
                msg = msg + "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0)
            {
                msg = msg + "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._Table))
            {
                msg = msg + "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {

                // Arguments go in the order DocNo, UserId, Table, TransType, Factor. The factor is
                // appended without quotes, so -1 ends the statement as ,-1. The table name is
                // passed as a quoted string argument, not as an identifier.
                query = "EXECUTE sp_GLEntryReceivingReport'" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";

                
                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region WIPCLOSING
        /// <summary>
        /// Runs sp_WIPClosing with only the user id. An empty string comes back when the procedure
        /// returns no rows.
        /// </summary>
        public static string WIPClosing(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // Takes the user id as its single argument. Each returned row is a message.
                query = "EXECUTE sp_WIPClosing '" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region SUBMITFS
        /// <summary>
        /// Runs sp_SubmitFSReport only after a check on unsubmitted transactions produces no text.
        /// A missing UserId returns at once, before either statement runs.
        /// </summary>
        public static string SubmitFS(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }

            if (string.IsNullOrEmpty(msg))
            {
                // Reads the period from the CMONTH and CYEAR rows of IT.SystemSettings within the
                // same batch, and passes 'ALL' and 0 as fixed third and fourth arguments. No field
                // of gp is placed in this statement.
                query = "DECLARE @Month int = (SELECT Value FROM IT.SystemSettings WHERE Code = 'CMONTH')  " +
                    "DECLARE @Year int = (SELECT Value FROM IT.SystemSettings WHERE Code = 'CYEAR')  " +
                    "EXECUTE sp_report_ListofUnsubmittedTransaction2 @Month, @Year, 'ALL', 0";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                        // Each row adds two lines, one for Msg and one for Msg2, even when both
                        // are blank.
                        msg = msg + (dr["Msg2"].ToString()) + Environment.NewLine;
                    }

                }

                // A single row whose Msg and Msg2 are both blank leaves exactly two newlines, and
                // that is treated as nothing to report. Two blank rows leave four newlines, fail
                // this test and block the submission, and the method returns that blank text.
                if (msg == Environment.NewLine + Environment.NewLine)
                {
                    msg = "";
                }
               

                // Submission runs only when the check produced no text. Otherwise the check's
                // lines are returned and sp_SubmitFSReport is not called.
                if (string.IsNullOrEmpty(msg))
                {
                    query = "EXECUTE sp_SubmitFSReport '" + EscapeSqlLiteral(gp._UserId) + "'";

                    dt = Gears.RetriveData2(query, gp._Connection);

                    if (dt.Rows.Count > 0)
                    {

                        foreach (DataRow dr in dt.Rows)
                        {
                            // These messages start from an empty msg, because the code reaches
                            // this point only when the check's text was empty or was cleared.
                            msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                        }

                    }
                }
            }

            return msg;
        }
        #endregion

        #region AUTOEXPAPVOUCHER
        /// <summary>
        /// Needs DocNo and UserId. Each returned row, blank or not, adds one line.
        /// </summary>
        public static string AutoExpAPVoucher(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {
                // DocNo comes before UserId in the call to sp_AutoExpAPVoucher.
                query = "EXECUTE sp_AutoExpAPVoucher '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";




                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        // A database null in the first column converts to an empty string, so that
                        // row adds only a newline. Any returned row therefore makes the result
                        // non-empty.
                        msg = msg + (String.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion
        #region AUTODEPOSITSLIP
        /// <summary>
        /// Calls sp_AutoSSIDeposit with DocNo and then UserId. If either field is missing, the
        /// method returns the validation lines without touching the database.
        /// </summary>
        public static string AutoDepositSlip(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {



                query = "EXECUTE sp_AutoSSIDeposit '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                // Any row is collected here.
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        // A result made only of blank rows is still a non-empty string of
                        // newlines. The method returns an empty string only when no rows come
                        // back.
                        msg = msg + (String.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region OVERHEADADJUSTMENT_RIBBON
        /// <summary>
        /// Follows the same flow as AutoDepositSlip but calls sp_OverheadAdjustment. Both fields
        /// are required, and the text comes from the first column of each row.
        /// </summary>
        public static string OverheadAdjustment_Ribbon(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {



                query = "EXECUTE sp_OverheadAdjustment '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        // Text is read by position, so a null cell produces a blank line instead
                        // of an error.
                        msg = msg + (String.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion
        #region DIRECTLABORADJUSTMENT_RIBBON
        /// <summary>
        /// Mirrors OverheadAdjustment_Ribbon but calls sp_DirectLaborAdjustment. The procedure
        /// receives the same arguments in the same order, DocNo then UserId.
        /// </summary>
        public static string DirectLaborAdjustment_Ribbon(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {



                query = "EXECUTE sp_DirectLaborAdjustment '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "'";

                dt = Gears.RetriveData2(query, gp._Connection);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        msg = msg + (String.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion

        #region SUBMIT_NONINV
        /// <summary>
        /// Requires the same five fields and uses the same argument order as
        /// ReceivingReportEntry_Post, but runs sp_RRCostingSubmitNonInv instead.
        /// </summary>
        public static string ReceivingReportNonInv_Post(Gears.GearsParameter gp)
        {
            string msg = "";
            string query = ""; DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
            {
                msg = msg + "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._UserId))
            {
                msg = msg + "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._TransType))
            {
                msg = msg + "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0)
            {
                msg = msg + "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._Table))
            {
                msg = msg + "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            if (string.IsNullOrEmpty(msg))
            {

                // The factor is again appended without quotes at the end, while the table name is
                // passed as a quoted string.
                query = "EXECUTE [sp_RRCostingSubmitNonInv] '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";

               

                dt = Gears.RetriveData2(query, gp._Connection);

                // Messages are kept from every row that comes back.
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        // The result set must include a Msg column, because the indexer looks it
                        // up by name.
                        msg = msg + (dr["Msg"].ToString()) + Environment.NewLine;
                    }

                }


            }

            return msg;
        }
        #endregion
    }
}
