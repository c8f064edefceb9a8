using System;
using System.Data;
using GearsParameter = GearsLibrary.Gears.GearsParameter;

namespace GearsAccounting {
    public partial class GAccounting {        

        #region "BankReconciliation"
        public static string BankReconciliation_Submit(GearsParameter gp) {
            string msg = "";           

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }
            
            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 4.Factor
            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            //get validation message for submit
            // cek dulu apakah sebelumnya ada exception kalo tdk ada exception baru di execute fsnya
            if (string.IsNullOrEmpty(msg)) {
                msg = BankReconciliation_Validate(gp);
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_submit_BankReconciliation '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string BankReconciliation_Post(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            //validation for parameter input: 4.Table
            if (string.IsNullOrEmpty(gp._Table)) {
                msg += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }


            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_GLEntryBankReconciliation '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "BankReconciliation"

        #region "CancellationCheckIssued"
        public static string CancellationCheckIssued_Validate(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // return validation
            if (!String.IsNullOrEmpty(msg)) {
                return msg;
            }

            if (string.IsNullOrEmpty(msg)) {
                string sql = "EXECUTE sp_validate_CancellationOfCheckIssued '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CancellationCheckIssued_Submit(GearsLibrary.Gears.GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 4.Factor
            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            //get validation message for submit
            // cek dulu apakah sebelumnya ada exception kalo tdk ada exception baru di execute fsnya
            if (string.IsNullOrEmpty(msg)) {
                msg = CancellationCheckIssued_Validate(gp);
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_submit_CancellationOfCheckIssued '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CancellationCheckIssued_Post(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            //validation for parameter input: 4.Table
            if (string.IsNullOrEmpty(gp._Table)) {
                msg += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_GLEntryCancellationOfCheckIssued '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "CancellationCheckIssued"

        #region "CancellationCustomerCheck"
        public static string CancellationCustomerCheck_Validate(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // return validation
            if (!String.IsNullOrEmpty(msg)) {
                return msg;
            }

            if (string.IsNullOrEmpty(msg)) {
                string sql = "EXECUTE sp_validate_CancellationOfCustomerCheck '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CancellationCustomerCheck_Submit(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 4.Factor
            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            //get validation message for submit
            // cek dulu apakah sebelumnya ada exception kalo tdk ada exception baru di execute fsnya
            if (string.IsNullOrEmpty(msg)) {
                msg = CancellationCustomerCheck_Validate(gp);
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_submit_CancellationOfCustomerCheck '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CancellationCustomerCheck_Post(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            //validation for parameter input: 4.Table
            if (string.IsNullOrEmpty(gp._Table)) {
                msg += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_GLEntryCancellationOfCustomerCheck '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "CancellationCustomerCheck"

        #region "CashAdvance"
        public static string CashAdvance_Validate(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // return validation
            if (!String.IsNullOrEmpty(msg)) {
                return msg;
            }

            if (string.IsNullOrEmpty(msg)) {
                string sql = "EXECUTE sp_validate_CashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CashAdvance_Submit(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 4.Factor
            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            //get validation message for submit
            // cek dulu apakah sebelumnya ada exception kalo tdk ada exception baru di execute fsnya
            if (string.IsNullOrEmpty(msg)) {
                msg = CashAdvance_Validate(gp);
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_submit_CashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string CashAdvance_Post(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            //validation for parameter input: 4.Table
            if (string.IsNullOrEmpty(gp._Table)) {
                msg += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_GLEntryCashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "CashAdvance"

        #region "LiquidationCashAdvance"
        public static string LiquidationCashAdvance_Validate(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // return validation
            if (!String.IsNullOrEmpty(msg)) {
                return msg;
            }

            if (string.IsNullOrEmpty(msg)) {
                string sql = "EXECUTE sp_validate_LiquidationOfCashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string LiquidationCashAdvance_Submit(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 4.Factor
            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }


            // get validation message for submit
            // cek dulu apakah sebelumnya ada exception kalo tdk ada exception baru di execute fsnya
            if (string.IsNullOrEmpty(msg)) {
                msg = LiquidationCashAdvance_Validate(gp);
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_submit_LiquidationOfCashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Factor + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        public static string LiquidationCashAdvance_Post(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter Docno must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.UserId
            if (string.IsNullOrEmpty(gp._UserId)) {
                msg += "Parameter UserID must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 3.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty!" + Environment.NewLine;
            }

            if (gp._Factor == 0) {
                msg += "Parameter Factor must be 1 or -1 " + Environment.NewLine;
            }

            //validation for parameter input: 4.Table
            if (string.IsNullOrEmpty(gp._Table)) {
                msg += "Parameter Table Name must not be empty! " + Environment.NewLine;
            }

            // return submit validation message after validation of parameter inputted
            if (!string.IsNullOrEmpty(msg)) {
                return msg;
            }

            // return submit validation message
            if (string.IsNullOrEmpty(msg)) {   // - > tdk ada exception
                string sql = "EXECUTE sp_GLEntryLiquidationOfCashAdvance '" + gp._DocNo.Replace("'", "''") + "','" + gp._UserId.Replace("'", "''") + "','" + gp._Table.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'," + gp._Factor;
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += (string.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString()) + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "LiquidationCashAdvance"

        #region "CashReimbursement"
        public static string CashReimbursement_Validate(GearsParameter gp) {
            string msg = "";

            //validation for parameter input: 1.DocNumber 
            if (string.IsNullOrEmpty(gp._DocNo)) {
                msg += "Parameter DocNumber must not be empty!" + Environment.NewLine;
            }

            //validation for parameter input: 2.Transtype
            if (string.IsNullOrEmpty(gp._TransType)) {
                msg += "Parameter Transtype must not be empty! " + Environment.NewLine;
            }

            // return validation
            if (!String.IsNullOrEmpty(msg)) {
                return msg;
            }

            if (string.IsNullOrEmpty(msg)) {
                string sql = "EXECUTE sp_validate_CashReimbursement '" + gp._DocNo.Replace("'", "''") + "','" + gp._TransType.Replace("'", "''") + "'";
                DataTable dtMsg = GearsLibrary.Gears.RetriveData2(sql, gp._Connection);
                if (dtMsg.Rows.Count > 0) {
                    foreach (DataRow dr in dtMsg.Rows) {
                        msg += dr["Msg"].ToString() + Environment.NewLine;
                    }
                }
            }
            return msg;
        }
        #endregion "CashReimbursement"
    }
}
