/*
 * Wraps database stored procedures that validate, submit and post accounting documents for store
 * sales invoices, collections and fixed assets. Every method takes a Gears.GearsParameter, checks
 * the fields its procedure needs, builds an EXECUTE string from values passed through
 * EscapeSqlLiteral, runs it with Gears.RetriveData2 on gp._Connection and joins the returned rows
 * into one message string. An empty string is the only result that means success; parameter errors
 * and procedure messages both come back as text, one line per message. The Submit methods call
 * their matching Validate first and run the submit procedure only when that returns nothing. No
 * state is kept between calls beyond what the parameter object carries.
 */
using System;
using System.Data;
using GearsLibrary;
namespace GearsAccounting
{
    public partial class GAccounting
    {
        /// <summary>
        /// Creates the GL entry for a store sales invoice by running sp_GLEntryStoreSalesInvoice
        /// with document number, user, table name, transaction type and factor, in that order. This
        /// method does not itself call any validate or submit step first.
        /// </summary>
        public static string StoreSalesInvoice_Post(Gears.GearsParameter gp)
        {
            // Messages accumulate rather than stopping at the first problem, so a caller whose
            // DocNo and UserId are both empty gets two lines back from one call.
            string rtn = "";
            string sql;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            // Only zero is rejected here. The message asks for 1 or -1, but a value such as 2
            // passes this check and reaches the procedure unchanged.
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._Table))
                rtn += "Parameter Table Name must not be empty! " + Environment.NewLine;

            // Returning here means the procedure never runs while any required field is missing,
            // and the caller receives only the local parameter messages.
            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // The four text values go through EscapeSqlLiteral and are wrapped in single
                // quotes, while the factor is appended bare as the fifth argument. With factor -1
                // the string ends in ,-1 rather than ,'-1'.
                sql = "EXECUTE sp_GLEntryStoreSalesInvoice '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                dt = Gears.RetriveData2(sql, gp._Connection);
                // The first column of each row is read by position, whatever its name. A row whose
                // first column is empty or DBNull still adds a line break, so two rows holding
                // "Done" and nothing give "Done" followed by two line breaks, and the result is
                // non-empty either way.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                }
            }
            return rtn;
        }
        /// <summary>
        /// Runs sp_validate_CollectionSIS for the document. An empty result means the procedure
        /// returned no rows. The Submit routine depends on that empty result before it submits.
        /// </summary>
        public static string CollectionSIS_Validate(Gears.GearsParameter gp)
        {
            // Only DocNo and TransType are required here, because they are the only two arguments
            // sp_validate_CollectionSIS receives; UserId, Factor and Table are ignored.
            string rtn = "";
            string sql;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty! " + Environment.NewLine;


            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // Example: DocNo SIS-1 and TransType COL, if the escaping leaves them as they are,
                // give EXECUTE sp_validate_CollectionSIS 'SIS-1','COL'.
                sql = "EXECUTE sp_validate_CollectionSIS '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                // Each returned row adds a message, so any row makes the result non-empty. Each
                // row must expose a column named Msg.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Runs sp_submit_CollectionSIS only after its own parameter checks and
        /// CollectionSIS_Validate have both left the result empty. Table is not checked because the
        /// submit procedure does not receive it.
        /// </summary>
        public static string CollectionSIS_Submit(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            // This assignment replaces rtn, which is empty at this point, so any validation
            // messages become the whole result and keep the submit below from running.
            if (string.IsNullOrEmpty(rtn))
                rtn = CollectionSIS_Validate(gp);

            if (string.IsNullOrEmpty(rtn))
            {
                // Argument order differs from the GL entry calls: document number, user, factor,
                // then transaction type, with no table. Here the factor is quoted like the text
                // values, so a factor of -1 is sent as '-1'.
                sql = "EXECUTE sp_submit_CollectionSIS '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                // As with validation, any returned row is reported, and only no rows reads as
                // success.
                if (dt.Rows.Count > 0)
                {
                    // Because rtn is empty when this block starts, the returned text holds only
                    // the submit procedure's own messages.
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Runs sp_GLEntryCollectionSIS with the same five arguments, in the same order, as the
        /// store sales invoice post.
        /// </summary>
        public static string CollectionSIS_Post(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;


            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._Table))
                rtn += "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                sql = "EXECUTE sp_GLEntryCollectionSIS '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                dt = Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    // As in the store sales invoice post, the first column is read by position, so
                    // the name of the procedure's result column does not matter here.
                    foreach (DataRow dr in dt.Rows)
                        rtn += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                }
            }
            return rtn;
        }


        /// <summary>
        /// Runs sp_validate_CollectionReceipt. The result is empty unless the procedure returns
        /// rows with a Msg column.
        /// </summary>
        public static string CollectionReceipt_Validate(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty! " + Environment.NewLine;


            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                sql = "EXECUTE sp_validate_CollectionReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Same flow as the collection SIS submit: parameter checks, then
        /// CollectionReceipt_Validate, then sp_submit_CollectionReceipt only when both leave the
        /// result empty.
        /// </summary>
        public static string CollectionReceipt_Submit(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            // If validation reports anything, the submit procedure is not run and the caller
            // receives the validation messages unchanged.
            if (string.IsNullOrEmpty(rtn))
                rtn = CollectionReceipt_Validate(gp);

            if (string.IsNullOrEmpty(rtn))
            {
                // Same argument order and quoting as the other submit calls: document number,
                // user, quoted factor, transaction type.
                sql = "EXECUTE sp_submit_CollectionReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Creates the GL entry for a collection receipt. Unlike the SIS and invoice posts, it
        /// reads a Msg column.
        /// </summary>
        public static string CollectionReceipt_Post(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;


            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            // Table is required here, as in every GL entry post in this class, because it is
            // passed to the procedure as the third argument.
            if (string.IsNullOrEmpty(gp._Table))
                rtn += "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // Argument order matches the other GL entry posts, with the factor last and
                // unquoted.
                sql = "EXECUTE sp_GLEntryCollectionReceipt '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                dt = Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    // The column is read by name here, so a result row without a Msg column makes
                    // the DataRow indexer throw instead of producing a message.
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Runs sp_validate_CollectionLiquidation. It reports a message for each row that comes
        /// back.
        /// </summary>
        public static string CollectionLiquidation_Validate(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty! " + Environment.NewLine;


            // A missing DocNo or TransType returns before the database is reached; callers can
            // tell these local messages from procedure output only by their text.
            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // The procedure receives only document number and transaction type, both quoted
                // after escaping.
                sql = "EXECUTE sp_validate_CollectionLiquidation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Submits a collection liquidation once CollectionLiquidation_Validate returns empty.
        /// UserId and Factor are checked here even though validation does not use them, because the
        /// submit procedure needs both.
        /// </summary>
        public static string CollectionLiquidation_Submit(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            // Validation repeats the DocNo and TransType checks, which cannot fail after the early
            // return above, so in practice only procedure messages come back from it.
            if (string.IsNullOrEmpty(rtn))
                rtn = CollectionLiquidation_Validate(gp);

            if (string.IsNullOrEmpty(rtn))
            {
                // Example: DocNo CL-7, user u1, factor 1 and TransType LIQ, left unchanged by
                // escaping, give EXECUTE sp_submit_CollectionLiquidation 'CL-7','u1','1','LIQ'.
                sql = "EXECUTE sp_submit_CollectionLiquidation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Creates the GL entry for a collection liquidation. Results come from the Msg column, a
        /// line for each row.
        /// </summary>
        public static string CollectionLiquidation_Post(Gears.GearsParameter gp)
        {
            // As in the collection receipt post, messages are read from a Msg column by name
            // rather than by position.
            string rtn = "";
            string sql;
            DataTable dt;


            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._Table))
                rtn += "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // The factor goes last and unquoted, so factor 1 ends the statement with ,1.
                sql = "EXECUTE sp_GLEntryCollectionLiquidation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                dt = Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Runs sp_validate_AssetAcquisition. An empty result, meaning no rows, lets
        /// AssetAcquisition_Submit proceed.
        /// </summary>
        public static string AssetAcquisition_Validate(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;
            // Each missing field adds its own line, so empty DocNo and TransType together return
            // two messages and no database call is made.
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty! " + Environment.NewLine;


            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // The document number and transaction type are the only arguments passed to
                // sp_validate_AssetAcquisition.
                sql = "EXECUTE sp_validate_AssetAcquisition '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Submits an asset acquisition after its parameter checks and AssetAcquisition_Validate
        /// both return empty; any text from either stops the call to sp_submit_AssetAcquisition.
        /// </summary>
        public static string AssetAcquisition_Submit(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            // Replacing rather than appending is safe here because rtn is known to be empty at
            // this point.
            if (string.IsNullOrEmpty(rtn))
                rtn = AssetAcquisition_Validate(gp);

            if (string.IsNullOrEmpty(rtn))
            {
                // Same argument order and quoted factor as the other submit calls, so a factor of
                // -1 reaches the procedure as '-1'.
                sql = "EXECUTE sp_submit_AssetAcquisition '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Creates the GL entry for an asset acquisition by executing sp_GLEntryReceivingReport
        /// with document number, user, table, transaction type and factor, in the order used by the
        /// other posts.
        /// </summary>
        public static string AssetAcquisition_Post(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;


            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._Table))
                rtn += "Parameter Table Name must not be empty! " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                sql = "EXECUTE sp_GLEntryReceivingReport '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + EscapeSqlLiteral(gp._Table) + "','" + EscapeSqlLiteral(gp._TransType) + "'," + gp._Factor + "";
                dt = Gears.RetriveData2(sql, gp._Connection);
                if (dt.Rows.Count > 0)
                {
                    // The first column is read by position, so even an empty value adds a line
                    // break and makes the result non-empty.
                    foreach (DataRow dr in dt.Rows)
                        rtn += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Runs sp_validate_AssetDepreciation. Messages are returned when the procedure yields rows
        /// with a Msg column.
        /// </summary>
        public static string AssetDepreciation_Validate(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;
            // DocNo and TransType are the only required fields, matching the two arguments
            // sp_validate_AssetDepreciation takes.
            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty! " + Environment.NewLine;


            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            if (string.IsNullOrEmpty(rtn))
            {
                // Both values are escaped and quoted; no user, table or factor is sent.
                sql = "EXECUTE sp_validate_AssetDepreciation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Submits an asset depreciation document: parameter checks, then
        /// AssetDepreciation_Validate, then sp_submit_AssetDepreciation only when nothing has been
        /// reported so far.
        /// </summary>
        public static string AssetDepreciation_Submit(Gears.GearsParameter gp)
        {
            string rtn = "";
            string sql;
            DataTable dt;

            if (string.IsNullOrEmpty(gp._DocNo))
                rtn += "Parameter Docno must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._UserId))
                rtn += "Parameter UserID must not be empty!" + Environment.NewLine;
            if (string.IsNullOrEmpty(gp._TransType))
                rtn += "Parameter Transtype must not be empty!" + Environment.NewLine;
            if (gp._Factor == 0)
                rtn += "Parameter Factor must be 1 or -1 " + Environment.NewLine;

            if (!string.IsNullOrEmpty(rtn))
                return rtn;
            // Validation output becomes the whole result here, so any message it returns is what
            // the caller sees, and the submit procedure is skipped.
            if (string.IsNullOrEmpty(rtn))
                rtn = AssetDepreciation_Validate(gp);

            if (string.IsNullOrEmpty(rtn))
            {
                // Example: DocNo AD-3, user u1, factor -1 and TransType DEP, left unchanged by
                // escaping, give EXECUTE sp_submit_AssetDepreciation 'AD-3','u1','-1','DEP'.
                sql = "EXECUTE sp_submit_AssetDepreciation '" + EscapeSqlLiteral(gp._DocNo) + "','" + EscapeSqlLiteral(gp._UserId) + "','" + gp._Factor + "','" + EscapeSqlLiteral(gp._TransType) + "'";
                dt = Gears.RetriveData2(sql, gp._Connection);

                if (dt.Rows.Count > 0)
                {
                    // Each returned row adds its Msg text and a line break, so one row with an
                    // empty Msg still yields a non-empty result.
                    foreach (DataRow dr in dt.Rows)
                        rtn += dr["Msg"].ToString() + Environment.NewLine;
                }
            }

            return rtn;
        }
    }
}
