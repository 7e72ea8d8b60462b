namespace Utility
{
    // The request and reply bodies of the exchanges' APIs, serialized with Json.NET as they are:
    // the members keep the names and the order the services read.

    /// <summary>One holding record of the NSE holding upload.</summary>
    public class HoldingData
    {
        public string recId { get; set; }
        public string dmat { get; set; }
        public string accountType { get; set; }
        public string ucc { get; set; }
        public string clientName { get; set; }
        public string pan { get; set; }
        public string isin { get; set; }
        public string securityType { get; set; }
        public string nameOfCommodity { get; set; }
        public string unitType { get; set; }
        public string totalPldgQty { get; set; }
        public string freeBalQty { get; set; }
        public string totalQty { get; set; }
    }

    /// <summary>The holding upload's header; holdingData holds the records as JSON array text.</summary>
    public class HoldingRecord
    {
        public string memberPan { get; set; }
        public string lastWeekDay { get; set; }
        public string weekDay { get; set; }
        public string holdingData { get; set; }
    }

    /// <summary>The status the service gives one holding record.</summary>
    public class HoldingResponseBody
    {
        public string recId { get; set; }
        public string status { get; set; }
    }

    /// <summary>One account of the bank end-of-day balance upload.</summary>
    public class BankEod
    {
        public string Bank_Account_No { get; set; }
        public string IFSC { get; set; }
        public string Bank_Account_Type { get; set; }
        public string Day1 { get; set; }
    }

    /// <summary>The day label that names the balance column.</summary>
    public class BankEodD
    {
        public string DayN1 { get; set; }
    }

    /// <summary>The bank upload's body; BankBalanceData holds the accounts as JSON array text.</summary>
    public class BankData
    {
        public string BankBalanceData { get; set; }
    }

    /// <summary>One allocation of the collateral allocation request.</summary>
    public class CmiAllocation
    {
        public string CurrentDate { get; set; }
        public string Segment { get; set; }
        public string CMCode { get; set; }
        public string TMCode { get; set; }
        public string CPCode { get; set; }
        public string CliCode { get; set; }
        public string AccountType { get; set; }
        public string Amount { get; set; }
        public string Filler1 { get; set; }
        public string Filler2 { get; set; }
        public string Filler3 { get; set; }
        public string Filler4 { get; set; }
        public string Filler5 { get; set; }
        public string Filler6 { get; set; }
        public string Action { get; set; }
    }

    /// <summary>The collateral allocation request's header.</summary>
    public class CmiHeader
    {
        public string version { get; set; }
        public string data { get; set; }
        public string msgId { get; set; }
        public string requestType { get; set; }
    }
}
