/*
 * Holds process-wide mutable state as public static fields with no initializers. Every string and
 * object field is null, and both DateTime fields are DateTime.MinValue, until some other code
 * assigns them. Nothing here locks or otherwise coordinates access.
 */
using System;
using System.Data.OracleClient;

namespace Utility
{
    /// <summary>
    /// Session-wide values shared by the forms and GlobalFunctions; IsDatabaseActive fills them.
    /// </summary>
    public static class GlobalVariable
    {
        /// <summary>
        /// Every reader of these two fields gets the same connection and transaction objects, so
        /// anything one caller assigns, commits or closes here affects all the others.
        /// </summary>
        public static OracleConnection GlobalConnection;
        public static OracleTransaction GlobalTransaction;
        /// <summary>
        /// This is typed as IFormatProvider, so it can be passed straight to the Parse and ToString
        /// overloads that take a provider.
        /// </summary>
        public static IFormatProvider Culture;
        public static DateTime FinYearFrom;
        public static DateTime FinYearTo;
        public static string DatabaseName;
        public static string UserID;
        public static string DatabasePassword;
        public static string DatabaseProvider;
        public static string DatabaseConneectionString;
        public static string DateFormat;
        public static string TimeFormat;
        public static string DateTimeFormat;
        public static string IPAddress;
        public static string LoginUserID;
        public static string CurrLink;
        public static string CurrUser;
        public static string ComLink;
        public static string ComUser;
        public static string NsdlLink;
        public static string NsdlUser;
        public static string CdslLink;
        public static string CdslUser;
        public static string NSE_MEMBER_CODE;
        public static string BSE_MEMBER_CODE;
        public static string MCX_MEMBER_CODE;
        public static string MCXCOM_MEMBER_CODE;
        public static string NCDEXCOM_MEMBER_CODE;
        public static string NMCE_COM_MEMBER_CODE;
    }
}
