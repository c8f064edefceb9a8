/*
 * Runs the receivables document workflow (sales invoices, service billings, counter slips, AR
 * memos, collections and store sales invoices) by handing each request to a stored procedure.
 * Every method reads its inputs from the shared GearsParameter, collects a newline-terminated
 * message for each missing field, and returns those messages without touching the database if
 * there are any. Otherwise it builds an EXECUTE string, runs it through Gears.RetriveData2 on
 * gp._Connection, and joins the message text of every returned row. Submit methods call the
 * matching _Validate method first and run their submit procedure only when validation returns an
 * empty string. Post methods skip validation, also require _Table, and call a GL entry procedure.
 */
using System;
using GearsLibrary;
using System.Data;
using GearsParameter = GearsLibrary.Gears.GearsParameter;

namespace GearsAccounting {
    public partial class GAccounting {
        /// <summary>
        /// Returns an empty string when the checks, validation and the submit procedure report
        /// nothing; otherwise it returns the joined messages. For example, an empty _DocNo together
        /// with _Factor 0 returns two lines and never reaches the database.
        /// </summary>
        public static string SalesInvoice_Submit(GearsParameter gp) {
            // RV is both the error accumulator and the return value. Each gate below tests whether
            // it is still empty.
            string RV = "";
            string sqlString;
            DataTable dt;
            // The checks do not stop at the first failure, so a caller missing several fields gets
            // one line for each of them in a single reply.
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            // Only zero is rejected. Any other integer, such as 2, passes this check and goes to
            // the procedure unchanged.
            if (gp._Factor==0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            // The early return is required: the Replace calls further down would throw a
            // NullReferenceException on a null _DocNo, _UserId or _TransType.
            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            // RV is always empty here because of the return above, so validation always runs once
            // the parameter checks pass.
            if (string.IsNullOrEmpty(RV)) {
                // The validator's messages replace RV. Any non-empty result, even a single blank
                // line, keeps the submit procedure from running.
                RV = SalesInvoice_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // Single quotes are doubled so each value stays inside its T-SQL literal; DocNo
                // SI'01 becomes 'SI''01'. Factor is sent as a quoted string, so DocNo SI-001, user
                // u1, Factor -1 and TransType T give EXECUTE sp_submit_SalesInvoice
                // 'SI-001','u1','-1','T'.
                sqlString = "EXECUTE sp_submit_SalesInvoice '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                // The result set is read as a DataTable. Its rows are the procedure's response
                // messages.
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // The result set needs a column named Msg; the DataRow string indexer
                        // throws ArgumentException when that column is absent. Every row adds a
                        // line, so a row with an empty Msg still makes RV non-empty.
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Unlike the submit path, this method does not call a validator first. It also needs
        /// _Table, which is passed through to the GL entry procedure.
        /// </summary>
        public static string SalesInvoice_Post(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            // _Table is checked along with the other fields, so all missing values are still
            // reported together.
            if (string.IsNullOrEmpty(gp._Table)) {
                RV = RV + "Parameter Table Name must not be empty! " + System.Environment.NewLine;
            }

            // This return keeps the Replace calls below from running on null fields, including
            // _Table.
            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }



            if (string.IsNullOrEmpty(RV)) {
                // Factor is appended unquoted as the last argument. DocNo SI-001, user u1, table
                // tbl, TransType T and Factor -1 give EXECUTE sp_GLEntrySalesInvoice
                // 'SI-001','u1','tbl','T',-1.
                sqlString = "EXECUTE sp_GLEntrySalesInvoice '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // The first column is read by position, so its name does not matter. A
                        // DBNull or empty value converts to an empty string but still adds a
                        // newline, so the caller can receive blank lines even when there is no
                        // message text.
                        RV = RV + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;

                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Needs only _DocNo and _TransType; _UserId and _Factor are not checked or sent.
        /// ServiceBilling_Submit calls this and treats any non-empty return as a reason to stop.
        /// </summary>
        public static string ServiceBilling_Validate(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter DocNumber must not be empty!" + System.Environment.NewLine;
            }


            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty! " + System.Environment.NewLine;
            }



            // Returning here keeps the Replace calls off null values and skips the database round
            // trip when input is missing.
            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }


            if (string.IsNullOrEmpty(RV)) {
                // Sends two quoted arguments, DocNo then TransType. Their order must match the
                // procedure's parameter order because they are passed by position.
                sqlString = "EXECUTE sp_validate_ServiceBilling '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // An empty return means the procedure returned no rows. That empty value
                        // is what lets the caller's submit step go ahead.
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Follows the same check, validate, submit sequence as SalesInvoice_Submit, with
        /// sp_submit_ServiceBilling as the final step.
        /// </summary>
        public static string ServiceBilling_Submit(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            // Zero is the only Factor value refused. The same value later reaches the procedure as
            // a quoted string.
            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            if (string.IsNullOrEmpty(RV)) {
                // The validator checks _DocNo and _TransType again; they already passed above, so
                // in practice only the procedure's own messages come back here.
                RV = ServiceBilling_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // The argument order is DocNo, UserId, Factor, TransType. This differs from the GL
                // entry call in ServiceBilling_Post, where Factor comes last and unquoted.
                sqlString = "EXECUTE sp_submit_ServiceBilling '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Posts a service billing through sp_GLEntryServiceBilling without calling
        /// ServiceBilling_Validate. It accepts the same parameters as the other Post methods.
        /// </summary>
        public static string ServiceBilling_Post(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            // Only this method family requires _Table. A missing table name is reported together
            // with any other missing fields.
            if (string.IsNullOrEmpty(gp._Table)) {
                RV = RV + "Parameter Table Name must not be empty! " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }



            if (string.IsNullOrEmpty(RV)) {
                // The arguments are DocNo, UserId, Table and TransType as quoted literals with
                // doubled quotes, then Factor as a bare number.
                sqlString = "EXECUTE sp_GLEntryServiceBilling '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // Each row's first column becomes one line, and null values give blank
                        // lines rather than an exception.
                        RV = RV + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Validates a counter slip by document number and transaction type only, returning the
        /// procedure's Msg rows joined by newlines. CounterSlip_Submit depends on an empty result
        /// from this method.
        /// </summary>
        public static string CounterSlip_Validate(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter DocNumber must not be empty!" + System.Environment.NewLine;
            }


            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty! " + System.Environment.NewLine;
            }



            // No database call happens when either required field is missing.
            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }


            if (string.IsNullOrEmpty(RV)) {
                // Calls sp_validate_CounterSlip with two quoted, escaped literals.
                sqlString = "EXECUTE sp_validate_CounterSlip '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // Each Msg value adds its own line. A procedure that returns no rows
                        // leaves RV empty, and the caller reads that as valid.
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Checks parameters, then runs CounterSlip_Validate, then sp_submit_CounterSlip. Each
        /// stage runs only when the one before it produced no messages.
        /// </summary>
        public static string CounterSlip_Submit(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            // This return also keeps CounterSlip_Validate from running when fields are missing, so
            // a parameter error is never mixed with validation output.
            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            if (string.IsNullOrEmpty(RV)) {
                // The returned text replaces RV rather than being added to it, which is possible
                // only because RV is empty at this point.
                RV = CounterSlip_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // Factor is quoted here, as in the other submit calls, so the procedure receives
                // it as text such as '1'.
                sqlString = "EXECUTE sp_submit_CounterSlip '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Checks _DocNo and _TransType before running sp_validate_ARMemo. Its output decides
        /// whether ARMemo_Submit continues.
        /// </summary>
        public static string ARMemo_Validate(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter DocNumber must not be empty!" + System.Environment.NewLine;
            }


            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty! " + System.Environment.NewLine;
            }



            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }


            if (string.IsNullOrEmpty(RV)) {
                // Quotes are doubled before concatenation; for example, TransType A'R is sent as
                // 'A''R'.
                sqlString = "EXECUTE sp_validate_ARMemo '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Uses the shared submit pattern for AR memos: parameter checks, then ARMemo_Validate,
        /// then sp_submit_ARMemo.
        /// </summary>
        public static string ARMemo_Submit(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            if (string.IsNullOrEmpty(RV)) {
                // Validation output is returned to the caller unchanged when it is non-empty, and
                // the submit procedure is then skipped.
                RV = ARMemo_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // Rows from the submit procedure are read by the Msg column name, whereas the Post
                // methods read column 0 by position.
                sqlString = "EXECUTE sp_submit_ARMemo '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Posts an AR memo through sp_GLEntryARMemo. It needs all five inputs, including _Table,
        /// and does not validate first.
        /// </summary>
        public static string ARMemo_Post(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._Table)) {
                RV = RV + "Parameter Table Name must not be empty! " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }



            if (string.IsNullOrEmpty(RV)) {
                // DocNo MEMO1, user u1, table t, TransType T and Factor 1 give EXECUTE
                // sp_GLEntryARMemo 'MEMO1','u1','t','T',1.
                sqlString = "EXECUTE sp_GLEntryARMemo '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        // Every returned row contributes one line from its first column, even when
                        // that value is empty.
                        RV = RV + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Validates a collection document using only _DocNo and _TransType, and joins any Msg rows
        /// from sp_validate_Collection.
        /// </summary>
        public static string Collection_Validate(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter DocNumber must not be empty!" + System.Environment.NewLine;
            }


            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty! " + System.Environment.NewLine;
            }



            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }


            if (string.IsNullOrEmpty(RV)) {
                // Only the two string fields are sent. Neither user ID nor factor affects this
                // procedure call.
                sqlString = "EXECUTE sp_validate_Collection '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Collection submit path: the parameter checks must pass and Collection_Validate must
        /// return empty before sp_submit_Collection runs.
        /// </summary>
        public static string Collection_Submit(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            if (string.IsNullOrEmpty(RV)) {
                // Both this validator and the parameter checks above return early, so at most one
                // source of messages reaches the caller.
                RV = Collection_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // The four arguments are all quoted literals: DocNo, UserId, Factor and TransType,
                // in that order.
                sqlString = "EXECUTE sp_submit_Collection '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Posts a collection through sp_GLEntryCollection and returns its first-column values line
        /// by line. It performs no validation step.
        /// </summary>
        public static string Collection_Post(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (string.IsNullOrEmpty(gp._Table)) {
                RV = RV + "Parameter Table Name must not be empty! " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }



            if (string.IsNullOrEmpty(RV)) {
                // Factor is appended without quotes, so a value of -1 becomes ,-1 at the end of
                // the statement.
                sqlString = "EXECUTE sp_GLEntryCollection '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Validates a store sales invoice by DocNo and TransType and returns
        /// sp_validate_StoreSalesInvoice messages. StoreSalesInvoice_Submit relies on an empty
        /// result from this method.
        /// </summary>
        public static string StoreSalesInvoice_Validate(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter DocNumber must not be empty!" + System.Environment.NewLine;
            }


            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty! " + System.Environment.NewLine;
            }



            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }


            if (string.IsNullOrEmpty(RV)) {
                // Both values are escaped by doubling single quotes before they are placed in the
                // EXECUTE text.
                sqlString = "EXECUTE sp_validate_StoreSalesInvoice '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            return RV;
        }

        /// <summary>
        /// Follows the same three-stage submit as the other document types: parameter checks,
        /// StoreSalesInvoice_Validate, then sp_submit_StoreSalesInvoice.
        /// </summary>
        public static string StoreSalesInvoice_Submit(GearsParameter gp) {
            string RV = "";
            string sqlString;
            DataTable dt;
            if (string.IsNullOrEmpty(gp._DocNo)) {
                RV = RV + "Parameter Docno must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._UserId)) {
                RV = RV + "Parameter UserID must not be empty!" + System.Environment.NewLine;
            }
            if (string.IsNullOrEmpty(gp._TransType)) {
                RV = RV + "Parameter Transtype must not be empty!" + System.Environment.NewLine;
            }

            if (gp._Factor == 0) {
                RV = RV + "Parameter Factor must be 1 or -1 " + System.Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(RV)) {
                return RV;
            }

            if (string.IsNullOrEmpty(RV)) {
                // Any validation message ends the method after this point, because the next gate
                // requires RV to be empty.
                RV = StoreSalesInvoice_Validate(gp);
            }
            if (string.IsNullOrEmpty(RV)) {
                // DocNo S1, user u1, Factor 1 and TransType T give EXECUTE
                // sp_submit_StoreSalesInvoice 'S1','u1','1','T'.
                sqlString = "EXECUTE sp_submit_StoreSalesInvoice '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                dt = Gears.RetriveData2(sqlString, gp._Connection);
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        RV = RV + dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }

            // An empty string means nothing was reported at any stage; otherwise the caller gets
            // every collected line, each ending with a newline.
            return RV;
        }
    }
}
