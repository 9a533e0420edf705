/*
 * Loads a report template and its data over HTTP from a server whose base address is the url key
 * of the TOUCH section in touch.ini, then either previews or prints the report. Each public method
 * runs the same steps in order: it loads the template by report id, then loads data from an
 * endpoint that also gets that id as templateId.
 */
using gregn6Lib;

namespace openChrome
{
    public class Print
    {
        /// <summary>
        /// Every method on the instance reuses this report object, so each call replaces the
        /// template and data loaded by the call before it.
        /// </summary>
        private GridppReport Report = new GridppReport();
        private static IniFile ini = new IniFile(System.AppContext.BaseDirectory + "/touch.ini");
        private string baseurl = "";
        public Print()
        {
            // If the key is missing, the base is empty and every request starts at the bare route,
            // so reportid 7 fetches /data/File/getReport/7.
            baseurl = ini.IniReadValue("TOUCH", "url", "");
        }

        public void printBill(string reportid,string billid,string billtype, string preview = "true")
        {
            Report.LoadFromURL(baseurl+ "/data/File/getReport/"+ reportid);
            Report.LoadDataFromURL(baseurl+ "/bill/InStock/printBill/?billId="+ billid+ "&billtype="+ billtype+ "&templateId="+ reportid);
            // Only the exact lowercase string "true" opens a preview. "True", "false", an empty
            // string or null all print directly.
            if (preview=="true")
            {
                Report.PrintPreview(true);
            }
            else
            {
                Report.Print(false);
            }
            
        }

        public void printBill2(string reportid, string billid, string billstatusid, string preview = "true")
        {
            Report.LoadFromURL(baseurl + "/data/File/getReport/" + reportid);
            Report.LoadDataFromURL(baseurl + "/bill/InStock/printBill2/?billId=" + billid + "&billstatusid=" + billstatusid + "&templateId=" + reportid);
            if (preview == "true")
            {
                Report.PrintPreview(true);
            }
            else
            {
                Report.Print(false);
            }

        }
        public void printCheck(string reportid, string checkinfoid, string preview = "true")
        {
            Report.LoadFromURL(baseurl + "/data/File/getReport/" + reportid);
            Report.LoadDataFromURL(baseurl + "/data/storeroom/printCheck?checkid=" + checkinfoid + "&templateId="+ reportid);
            if (preview == "true")
            {
                Report.PrintPreview(true);
            }
            else
            {
                Report.Print(false);
            }

        }

        public void printItem(string reportid, string itemid, string preview = "true")
        {
            Report.LoadFromURL(baseurl + "/data/File/getReport/" + reportid);
            // Here the item id is part of the path, not a query parameter: itemid 42 with reportid
            // 7 requests /data/item/printItem/42?templateId=7.
            Report.LoadDataFromURL(baseurl + "/data/item/printItem/" + itemid + "?templateId=" + reportid);
            if (preview == "true")
            {
                Report.PrintPreview(true);
            }
            else
            {
                Report.Print(false);
            }

        }

        public void printPay(string reportid, string itemid, string preview = "true")
        {
            Report.LoadFromURL(baseurl + "/data/File/getReport/" + reportid);
            Report.LoadDataFromURL(baseurl + "/pay/bank/print/?id=" + itemid +"&templateId=" + reportid);
            if (preview == "true")
            {
                Report.PrintPreview(true);
            }
            else
            {
                Report.Print(false);
            }

        }

    }
}
