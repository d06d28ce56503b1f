/*
 * Gathers the add-in's fixed settings in one static class: two per-user folders, the two service
 * base addresses and the table of bond fields. Each field is set by the type's static initializer
 * the first time any member of the class is used, so the appSettings values are read only at that
 * moment. The folder paths are built from the user's roaming application data folder. The
 * addresses come from the application configuration, with built-in defaults. The bond table pairs
 * each service field name with the label shown for it and, for most entries, a display format.
 */
using System;
using System.Configuration;
using System.IO;

namespace RenmeRia
{
    /// <summary>
    /// Folders, service addresses and the bond fields the add-in knows.
    /// </summary>
    static class Constants
    {
        /// <summary>
        /// This path is resolved once, from the current user's roaming application data folder, so
        /// each Windows user gets a separate location. The folder names are only joined into a path
        /// here; nothing in this class creates the folders on disk.
        /// </summary>
        public static readonly string TemplateDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RenmeRia", "Templates");
        /// <summary>
        /// Sits beside TemplateDir under the same parent folder and is built the same way.
        /// </summary>
        public static readonly string ImageDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RenmeRia", "Images");

        // The appSettings keys of the same names point the add-in at another service.
        public static string ApiUrl = ConfigurationManager.AppSettings["ApiUrl"] ?? "https://www.renmeria.example/api/";
        /// <summary>
        /// For both addresses, the fallback applies only when the key is missing from appSettings;
        /// a key that is present replaces the default whatever its value. Callers append path
        /// segments directly, as the password reset dialog does with authorization/reset. A
        /// configured value therefore needs the trailing slash that both defaults end with.
        /// </summary>
        public static string TradeApiUrl = ConfigurationManager.AppSettings["TradeApiUrl"] ?? "https://www.tradedata.example/api/";

        /// <summary>
        /// Each entry gives the service's field name first and the column label second. Where a
        /// third argument appears, it is false for every entry before estimated_price and true from
        /// there to the end. A fourth argument gives a number or date format such as 0.000, #,##0,
        /// 0.00% or mm/dd/yyyy. Text entries such as the ratings pass only the first two arguments.
        /// The stress test names match their labels: stress_test_m_150 is the price at -150bp and
        /// stress_test_a_150 the price at +150bp, in 50bp steps from 50 to 500 each way.
        /// </summary>
        public static readonly BondField[] bondFields = {
            new BondField("security_description", "Security Description"),
            new BondField("coupon", "Coupon", false, "0.000"),
            new BondField("maturity", "Maturity Date", false, "mm/dd/yyyy"),
            new BondField("dated_date", "Dated Date", false, "mm/dd/yyyy"),
            new BondField("state", "State"),
            new BondField("current_yield", "Current Yield", false, "0.000"),
            new BondField("ytm_yield", "Yield to Maturity", false, "0.000"),
            new BondField("duration", "Duration", false, "0.00"),
            new BondField("volume", "Volume", false, "#,##0"),
            new BondField("avg_volume", "Average Volume", false, "#,##0"),
            new BondField("number_current_trades", "Number of Current Trades", false, "0"),
            new BondField("market_rating", "Market Rating"),
            new BondField("sector_rating", "Sector Rating"),
            new BondField("summary_rating", "Summary Rating"),
            new BondField("yield_rating", "Yield Rating"),
            new BondField("liquidity_rating", "Liquidity Rating"),
            new BondField("volatility_rating", "Volatility Rating"),
            new BondField("last_trade_purchase_date", "Last Customer Purchase Date", false, "mm/dd/yyyy"),
            new BondField("last_trade_purchase_price", "Last Customer Purchase Price", false, "0.000"),
            new BondField("last_trade_purchase_yield", "Last Customer Purchase Yield", false, "0.000"),
            new BondField("last_trade_purchase_spread", "Last Customer Purchase Spread", false, "0.000"),
            new BondField("last_trade_sell_date", "Last Customer Sell Date", false, "mm/dd/yyyy"),
            new BondField("last_trade_sell_price", "Last Customer Sell Price", false, "0.000"),
            new BondField("last_trade_sell_yield", "Last Customer Sell Yield", false, "0.000"),
            new BondField("last_trade_sell_spread", "Last Customer Sell Spread", false, "0.000"),
            new BondField("last_trade_interdealer_date", "Last Interdealer Trade Date", false, "mm/dd/yyyy"),
            new BondField("last_trade_interdealer_price", "Last Interdealer Trade Price", false, "0.000"),
            new BondField("last_trade_interdealer_yield", "Last Interdealer Trade Yield", false, "0.000"),
            new BondField("days_average_purchase_price_30", "30 Day Average Purchase Price", false, "0.000"),
            new BondField("days_average_purchase_yield_30", "30 Day Average Purchase Yield", false, "0.000"),
            new BondField("days_average_purchase_spread_30", "30 Day Average Purchase Spread", false, "0.000"),
            new BondField("days_average_sell_price_30", "30 Day Average Sell Price", false, "0.000"),
            new BondField("days_average_sell_yield_30", "30 Day Average Sell Yield", false, "0.000"),
            new BondField("days_average_sell_spread_30", "30 Day Average Sell Spread", false, "0.000"),
            new BondField("days_average_interdealer_price_30", "30 Day Average Interdealer Price", false, "0.000"),
            new BondField("days_average_interdealer_yield_30", "30 Day Average Interdealer Yield", false, "0.000"),
            new BondField("estimated_price", "Estimated Price", true, "0.000"),
            new BondField("estimated_price_type", "Estimated Price Type", true),
            new BondField("renmeria_estimated_price", "Historical Estimated Price", true, "0.000"),
            new BondField("renmeria_estimated_price_type", "Historical Estimated Price Type", true),
            new BondField("rich_cheap", "Rich/Cheap", true, "0.000"),
            new BondField("rich_cheap_percentage", "Rich/Cheap Percentage", true, "0.00%"),
            new BondField("stress_test_m_50", "Stress Test Price -50bp", true, "0.000"),
            new BondField("stress_test_m_100", "Stress Test Price -100bp", true, "0.000"),
            new BondField("stress_test_m_150", "Stress Test Price -150bp", true, "0.000"),
            new BondField("stress_test_m_200", "Stress Test Price -200bp", true, "0.000"),
            new BondField("stress_test_m_250", "Stress Test Price -250bp", true, "0.000"),
            new BondField("stress_test_m_300", "Stress Test Price -300bp", true, "0.000"),
            new BondField("stress_test_m_350", "Stress Test Price -350bp", true, "0.000"),
            new BondField("stress_test_m_400", "Stress Test Price -400bp", true, "0.000"),
            new BondField("stress_test_m_450", "Stress Test Price -450bp", true, "0.000"),
            new BondField("stress_test_m_500", "Stress Test Price -500bp", true, "0.000"),
            new BondField("stress_test_a_50", "Stress Test Price +50bp", true, "0.000"),
            new BondField("stress_test_a_100", "Stress Test Price +100bp", true, "0.000"),
            new BondField("stress_test_a_150", "Stress Test Price +150bp", true, "0.000"),
            new BondField("stress_test_a_200", "Stress Test Price +200bp", true, "0.000"),
            new BondField("stress_test_a_250", "Stress Test Price +250bp", true, "0.000"),
            new BondField("stress_test_a_300", "Stress Test Price +300bp", true, "0.000"),
            new BondField("stress_test_a_350", "Stress Test Price +350bp", true, "0.000"),
            new BondField("stress_test_a_400", "Stress Test Price +400bp", true, "0.000"),
            new BondField("stress_test_a_450", "Stress Test Price +450bp", true, "0.000"),
            new BondField("stress_test_a_500", "Stress Test Price +500bp", true, "0.000"),
        };
    }
}
