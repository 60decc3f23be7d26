/*
 * Holds the client's shared state as public static fields and supplies the helpers that fill and
 * use it. getsettinginfo reads the application config into those fields, with a default for each
 * key, and when DeliveryAssign is set it also builds the MySQL connection string and prepares the
 * local delivery-assignment tables. The web helpers build query URLs from website, subdir and
 * Restaurant and fetch them through GetPageSource. They then either parse XML replies into fields
 * such as lastorder, ReOrderPrinters and printers, or strip a fixed 15-character marker from plain
 * replies and return the rest, with "0" on failure. The remaining methods turn the settings into
 * fonts, padded text, dash rules and y-positions for receipt printing, plus small string, number
 * and logging helpers; they read the fields getsettinginfo sets, so config values only take effect
 * after it has run.
 */
using System;
using System.Text;
using System.Configuration;

using System.IO;
using System.Net;
using System.Xml;

using System.Data;
using MySql.Data.MySqlClient;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;

using System.Diagnostics;

namespace prisatra
{
    /// <summary>
    /// Every member except Post is static, so all callers share one copy of these fields; Post
    /// needs an instance of the class.
    /// </summary>
    public sealed class CNN
    {
        /// <summary>
        /// Restaurant is appended unescaped as the name= parameter of every server URL, so it has
        /// to be URL-safe as configured.
        /// </summary>
        public static string Restaurant = "";
        /// <summary>
        /// lastorder is the order id sent by GetOrder and getlastorder; getlastorder replaces it
        /// whenever a reply carries an order id, while Configlastorder only holds the config value
        /// and getsettinginfo never copies it here.
        /// </summary>
        public static string lastorder = "0";
        public static string Configlastorder = "0";
        /// <summary>
        /// Reorder is the cursor that GetReOrder, getorderpre and getordernext send; the latter two
        /// replace it with the order id from their reply.
        /// </summary>
        public static string Reorder = "0";
        public static string had_printed_order = "|";
        /// <summary>
        /// lastTodaysID and ReTodaysID are reset to "0" when a reply has a blank todaysid, but only
        /// when the reply itself is non-empty; an empty reply leaves them as they were.
        /// </summary>
        public static string lastTodaysID = "0";
        public static string ReTodaysID = "0";
        public static string LasterOrderTag = "";
        public static string ReorderTag = "";

        /// <summary>
        /// Every request URL is website + subdir + "/&lt;page&gt;.php?..."; both are overwritten
        /// from config by getsettinginfo, falling back to these same values.
        /// </summary>
        public static string website = "http://us.orders1.example";
        public static string subdir = "/mce";

        public static int intPrintAreaWidth = 250;

        public const float xpos = 0;
        public const float dishpos = 40;
        public const float pricepos = 190;
        public const float scalepos = 30;
        public static int Printpricepos = 190;

        /// <summary>
        /// line2print and getPriprisaTraPos raise PrintCharLine to 22 if it is lower and write the
        /// raised value back here, so the field can change as a side effect of drawing.
        /// </summary>
        public static int PrintCharLine = 24;
        public static int PrintCharLineCn = 24;

        public static int ShowCharLine = 28;

        public static string specialtext = "";
        public static string specialtext2 = "";
        public static int CallIDSkipTo = 5;

        public static bool printerstationmode = false;
        public static bool printerstation = true;

        public static string CRLF = "\r\n";
        public static char cCRLF = (char)13;
        public static char cCR = (char)13;
        public static char cLF = (char)10;
        public static string sLF = "\n";

        /// <summary>
        /// printers is replaced by getprinters with the table parsed from the server;
        /// getPrtKitchenLanguage filters it on printerid and reads its kitchenlanguage column.
        /// </summary>
        public static DataTable printers = new DataTable();

        /// <summary>
        /// LastOrderPrinters stays null when a reply has no order id or no printer nodes; otherwise
        /// it holds one trimmed entry per printer node, in document order.
        /// </summary>
        public static string[] LastOrderPrinters = null;

        public static string[] ReOrderPrinters = null;

        public static string currentPrt = "";

        /// <summary>
        /// The default 2 matches the value getPrtKitchenLanguage returns for a printer id that is
        /// not in printers.
        /// </summary>
        public static int currentPrtLanguage = 2;

        public static bool SessionLogin = false;
        public static int SessionLoginID = -1;
        public static int SessionLoginRoleID = -1;

        public static double flagSettingTime = 0;

        public static string lastordermess = String.Empty;
        public static string Reordermess = String.Empty;

        public static string email = String.Empty;
        public static string password = String.Empty;

        public static bool AutoCloseOpen = true;
        public static int GetPageTime = 50;

        public static bool ShowErrMess = false;
        /// <summary>
        /// ErrMess is cleared by each GetPageSource call that gets a response and set to the
        /// exception message on failure, so it reflects only the most recent request.
        /// </summary>
        public static string ErrMess = String.Empty;

        public static string CloseLunch = "6,7";

        public static int PrintMenuText = 0;
        public static int PrintMenuFont = 0;
        public static int PrintMenuFontSize = 14;
        public static int PrintspecialFontSize = 12;
        public static int PrintFontSize = 14;

        public static int PrintCMenuText = 0;
        public static int PrintCMenuFont = 0;
        public static int PrintCMenuFontSize = 14;

        public static int PrintCustInfoFontSize = 16;
        public static int PrintCustInfoFontStyle = 2;
        public static string PrintCustInfoFontName = "Tw Cen MT";

        public static int PrintCspecialFontSize = 12;

        public static bool KitchenPrintAttrib = true;

        public static bool PrintMenuModel = false;

        public static bool PrintSpecialPrice = true;

        public static bool TestInvoice = false;
        public static bool QuickLogon = false;
        public static bool TermCredit = false;

        public static bool TermCreditPrintCard = false;
        public static bool TermCreditPrintCvv = true;

        public static bool TermCreditPrintAtPackage = false;

        public static string TermCreditPrinterName = "";
        public static string TermCreditPrinterID = "";

        public static string TermCreditAccNo = "";
        public static string TermCreditExpDate = "";
        public static string TermCreditAmount = "";
        public static string TermCreditOrder = "";
        public static string TermCreditTime = "";

        public static string TermCreditZipCode = "";
        public static string TermCreditVCode = "";

        public static bool TermCreditNotPrintLastFour = false;

        public static bool TotalListPrintZero = true;
        public static bool ShowNoTipTotal = false;

        public static bool ViewInClient = false;

        public static bool ShowTodaysID = false;
        public static bool PackageOnlyEngLish = false;
        public static bool OnlyPrintEnglish = false;

        public static readonly Size[] sizes = new Size[] { new Size(80, 50), new Size(100, 60), new Size(150, 100) };

        /// <summary>
        /// sections, categories and products are not filled anywhere in this class; emdatatable and
        /// assigntable are filled only by initPOSdatabase, which runs when DeliveryAssign is true,
        /// and otherwise remain empty tables with no columns.
        /// </summary>
        public static DataTable sections = new DataTable();
        public static DataTable categories = new DataTable();
        public static DataTable products = new DataTable();
        public static DataTable emdatatable = new DataTable();

        public static DataTable assigntable = new DataTable();

        public static string ShowName = String.Empty;

        public static string Address = String.Empty;
        public static string Tel = String.Empty;

        public static string lunch_time_on = String.Empty;
        public static string lunch_time_off = String.Empty;

        public static string delivery_up = String.Empty;
        public static string delivery_zip_code = String.Empty;
        public static string delivery_distance = String.Empty;

        public static string Time_Zone_Dec = String.Empty;

        public static string print_menu = String.Empty;

        public static string View_On_Close = String.Empty;

        public static string SeparateNoForEachType = String.Empty;

        public static string FreeDishPara = String.Empty;

        public static string FreeCataNum = String.Empty;

        public static int DeliveryPackagePrintCount = 1;

        public static int PickupPackagePrintCount = 1;

        public static bool KitchenPrintRestInfo = false;

        public static bool KitchenPrintCustInfo = false;

        public static bool KitchenPrintOrderInstruction = false;

        public static int PackagePrintCountForCredit = 1;
        public static int TermCreditPrintCount = 1;

        public static string PackagePrintCountForPrintID = "";

        public static bool PrintSignature = false;

        public static string DBdir = String.Empty;
        public static string DBname = String.Empty;

        public static bool DeliveryAssign = false;
        public static bool DeliveryAssignExpand = false;

        public static string DBLite = "prisatra.db";

        /// <summary>
        /// connStr is rebuilt by builtconstr when DeliveryAssign is on; InitDB and getstaffname
        /// open connections with whatever value it holds at the time.
        /// </summary>
        public static string connStr = "server=localhost;user id=posdata; password=YOUR_PASSWORD; database=posdata; pooling=false";

        public static string cashdrawerport;
        public static string PackagePrinterPort;

        public static bool IsPrintLabel = false;
        public static bool IsPrintShort = false;
        public static bool isPrintPackageShort = false;
        public static bool isPrintCheckShort = false;

        public static bool IsPrintLogo = false;
        public static bool isPrintPackageLogo = false;
        public static bool isPrintCheckLogo = false;

        public static string PrintLogoAlign;
        public static int PrintLogoWidth = 0;
        public static int PrintLogoHeigh = 0;

        public static string LogoFilePath;

        public static Image LogoImage;

        public static string LabelPrinterPort = string.Empty;
        public static string LabelEPLQComm = "Q230,30";

        public static bool EnableFreeDish = false;

        public static string specialTag = "--";

        public static string QtyTag = "x ";

        public static bool creditcardpayment = false;

        public static bool CheckOutTag = true;

        public static bool SystemStatus = false;

        public static bool ChineseLanguage = false;

        public static bool NotPrintToKitchen = false;

        public static bool PrintOnLineOrderTag = false;

        public static bool PrintOrderID = false;

        public static bool SpecialOnPackagePrintPart2 = false;

        public static bool PickUpNoNeedCustomerAddress =false;

        public static bool DeliveryAssignListAddress = false;

        public static bool DeliveryAssignNoListAmount = false;

        public static bool isEatinAdjustPricedChecked = false;
        public static double eatinAdjustAmount = 0;

        public static bool isWalkinAdjustPricedChecked = false;
        public static double walkinAdjustAmount = 0;

        public static bool OfflineCanOrder = false;

        public static bool DishSpecialPrintOnce = false;
        public static bool DishSpecialPrintOnceCn = false;

        public static int PrintLineSpace = 0;

        public static double ServiceFee = 0;

        public static bool SpecialCharge = false;

        public static bool ShowCreditCardLastFour = false;

        public static bool ShowCreditCardAcctExpDate = false;

        public static bool ShowCreditCardZipCodeCVV = false;

        public static bool NoShowLastOrder = false;

        public static int BlankLineOnKitchenTop = 0;

        public static int BlankLineOnPackageButtom = 0;

        public static bool PackageTotalSizeSameAsNormal = false;

        public static int BlankLineOnKitchenButtom = 0;

        public static bool KitchenDishPerPrintAlone = false;

        public static bool OrderTypeOnlyPrintEnglish = false;

        /// <summary>
        /// FuelCharge comes from the fuel_charge node in getinfo and is sent back by SetInfo using
        /// the current culture's number format.
        /// </summary>
        public static double FuelCharge = 0;

        /// <summary>
        /// CreditChargePcent and ServiceFee are read as doubles in getsettinginfo and fall back to
        /// 0 when the key is absent or its text does not convert.
        /// </summary>
        public static double CreditChargePcent = 0;

        public static string OrderPrinterLocation;

        public static bool QuickCashPayment = false;

        /// <summary>
        /// Reads each setting inside its own try block, so one absent or bad key only resets that
        /// field to its default and never stops the rest. Order matters in two places:
        /// DeliveryAssign must be read before the block that builds the database connection, and
        /// OnlyPrintEnglish is applied last so that it overrides PackageOnlyEngLish.
        /// </summary>
        public static void getsettinginfo()
        {
            // One reader serves every key; GetValue throws when a key is missing or its text
            // cannot convert to the requested type, and that exception is what routes each block
            // to its default.
            AppSettingsReader appReader = new AppSettingsReader();

            try
            {
                website = Convert.ToString(appReader.GetValue("website", typeof(string)));
            }
            catch (Exception ee)
            {
                website = "http://us.orders1.example";
            }


            try
            {
                subdir = Convert.ToString(appReader.GetValue("subdir", typeof(string)));
            }
            catch (Exception ee)
            {
                subdir = "/mce";
            }

            try
            {
                // Restaurant has no fallback value: on failure a message box is shown and the
                // field keeps its previous value, empty on first run, which then goes into every
                // URL.
                Restaurant = Convert.ToString(appReader.GetValue("Restaurant", typeof(string)));
            }
            catch (Exception ee)
            {
                System.Windows.Forms.MessageBox.Show("Please set Restaurant name in config file first .", "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }

            try
            {
                // The UserName key feeds email, which CePlogin sends URL-encoded; password is not
                // read from config in this method.
                email = Convert.ToString(appReader.GetValue("UserName", typeof(string)));
            }
            catch (Exception ee)
            {
                email = "user@user.com";
            }


            try
            {
                intPrintAreaWidth = Convert.ToInt32(appReader.GetValue("PrintAreaWidth", typeof(int)));
            }
            catch (Exception ee)
            {
                intPrintAreaWidth = 250;
            }

            try
            {
                // PrintCharLine sets the dash count of line2print; values under 22 are accepted
                // here but raised to 22 the first time a rule is built.
                PrintCharLine = Convert.ToInt32(appReader.GetValue("PrintCharLine", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCharLine = 24;
            }

            try
            {
                PrintCharLineCn = Convert.ToInt32(appReader.GetValue("PrintCharLineCn", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCharLineCn = 24;
            }

            try
            {
                ShowCharLine = Convert.ToInt32(appReader.GetValue("ShowCharLine", typeof(int)));
            }
            catch (Exception ee)
            {
                ShowCharLine = 28;
            }

            try
            {
                AutoCloseOpen = Convert.ToBoolean(appReader.GetValue("AutoCloseOpen", typeof(bool)));
            }
            catch (Exception ee)
            {
                AutoCloseOpen = true;
            }

            try
            {
                ShowErrMess = Convert.ToBoolean(appReader.GetValue("ShowErrMess", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowErrMess = false;
            }

            try
            {
                TestInvoice = Convert.ToBoolean(appReader.GetValue("TestInvoice", typeof(bool)));
            }
            catch (Exception ee)
            {
                TestInvoice = false;
            }

            try
            {
                QuickLogon = Convert.ToBoolean(appReader.GetValue("QuickLogon", typeof(bool)));
            }
            catch (Exception ee)
            {
                QuickLogon = false;
            }

            try
            {
                TermCredit = Convert.ToBoolean(appReader.GetValue("TermCredit", typeof(bool)));
            }
            catch (Exception ee)
            {
                TermCredit = false;
            }

            try
            {
                TotalListPrintZero = Convert.ToBoolean(appReader.GetValue("TotalListPrintZero", typeof(bool)));
            }
            catch (Exception ee)
            {
                TotalListPrintZero = true;
            }

            try
            {
                TermCreditNotPrintLastFour = Convert.ToBoolean(appReader.GetValue("TermCreditNotPrintLastFour", typeof(bool)));
            }
            catch (Exception ee)
            {
                TermCreditNotPrintLastFour = false;
            }

            try
            {
                TermCreditPrintCard = Convert.ToBoolean(appReader.GetValue("TermCreditPrintCard", typeof(bool)));
            }
            catch (Exception ee)
            {
                TermCreditPrintCard = false;
            }

            try
            {
                TermCreditPrintCvv = Convert.ToBoolean(appReader.GetValue("TermCreditPrintCvv", typeof(bool)));
            }
            catch (Exception ee)
            {
                TermCreditPrintCvv = true;
            }

            try
            {
                TermCreditPrintAtPackage = Convert.ToBoolean(appReader.GetValue("TermCreditPrintAtPackage", typeof(bool)));
            }
            catch (Exception ee)
            {
                TermCreditPrintAtPackage = false;
            }

            try
            {
                TermCreditPrinterName = Convert.ToString(appReader.GetValue("TermCreditPrinterName", typeof(string)));
            }
            catch (Exception ee)
            {
                TermCreditPrinterName = "";
            }

            try
            {
                TermCreditPrinterID = Convert.ToString(appReader.GetValue("TermCreditPrinterID", typeof(string)));
            }
            catch (Exception ee)
            {
                TermCreditPrinterID = "";
            }

            try
            {
                ShowNoTipTotal = Convert.ToBoolean(appReader.GetValue("ShowNoTipTotal", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowNoTipTotal = false;
            }

            try
            {
                // GetPageTime is forwarded to the printer-list request as the getpagetime
                // parameter, so the server receives whatever number is configured here.
                GetPageTime = Convert.ToInt32(appReader.GetValue("GetPageTime", typeof(int)));
            }
            catch (Exception ee)
            {
                GetPageTime = 50;
            }

            try
            {
                // PrintMenuText picks the outer branch in menuFont and menuattribFont; the two
                // methods group its values differently, as traced there.
                PrintMenuText = Convert.ToInt32(appReader.GetValue("PrintMenuText", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintMenuText = 0;
            }

            try
            {
                PrintCMenuText = Convert.ToInt32(appReader.GetValue("PrintCMenuText", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCMenuText = 0;
            }

            try
            {
                PrintMenuFont = Convert.ToInt32(appReader.GetValue("PrintMenuFont", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintMenuFont = 0;
            }

            try
            {
                PrintMenuFontSize = Convert.ToInt32(appReader.GetValue("PrintMenuFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintMenuFontSize = 14;
            }


            try
            {
                PrintCMenuFont = Convert.ToInt32(appReader.GetValue("PrintCMenuFont", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCMenuFont = 0;
            }

            try
            {
                PrintCMenuFontSize = Convert.ToInt32(appReader.GetValue("PrintCMenuFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCMenuFontSize = 14;
            }

            try
            {
                PrintCustInfoFontSize = Convert.ToInt32(appReader.GetValue("PrintCustInfoFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCustInfoFontSize = 16;
            }

            try
            {
                // PrintCustInfoFontStyle chooses CustInfoFont's outer branch; with the default 2,
                // the final style is taken from PrintMenuFont.
                PrintCustInfoFontStyle = Convert.ToInt32(appReader.GetValue("PrintCustInfoFontStyle", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCustInfoFontStyle = 2;
            }

            try
            {
                PrintCustInfoFontName = Convert.ToString(appReader.GetValue("PrintCustInfoFontName", typeof(string)));
            }
            catch (Exception ee)
            {
                PrintCustInfoFontName = "Tw Cen MT";
            }

            try
            {
                PrintFontSize = Convert.ToInt32(appReader.GetValue("PrintFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintFontSize = 14;
            }

            try
            {
                KitchenPrintAttrib = Convert.ToBoolean(appReader.GetValue("KitchenPrintAttrib", typeof(bool)));
            }
            catch (Exception ee)
            {
                KitchenPrintAttrib = true;
            }

            try
            {
                PrintspecialFontSize = Convert.ToInt32(appReader.GetValue("PrintspecialFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintspecialFontSize = 12;
            }

            try
            {
                PrintCspecialFontSize = Convert.ToInt32(appReader.GetValue("PrintCspecialFontSize", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintCspecialFontSize = 12;
            }


            try
            {
                DeliveryPackagePrintCount = Convert.ToInt32(appReader.GetValue("DeliveryPackagePrintCount", typeof(int)));
            }
            catch (Exception ee)
            {
                DeliveryPackagePrintCount = 1;
            }

            try
            {
                PickupPackagePrintCount = Convert.ToInt32(appReader.GetValue("PickupPackagePrintCount", typeof(int)));
            }
            catch (Exception ee)
            {
                PickupPackagePrintCount = 1;
            }

            try
            {
                PackagePrintCountForCredit = Convert.ToInt32(appReader.GetValue("PackagePrintCountForCredit", typeof(int)));
            }
            catch (Exception ee)
            {
                PackagePrintCountForCredit = 1;
            }

            try
            {
                // Read as a string, unlike the other print counts, so an absent key leaves an
                // empty string rather than a number.
                PackagePrintCountForPrintID = Convert.ToString(appReader.GetValue("PackagePrintCountForPrintID", typeof(string)));
            }
            catch (Exception ee)
            {
                PackagePrintCountForPrintID = "";
            }

            try
            {
                TermCreditPrintCount = Convert.ToInt32(appReader.GetValue("TermCreditPrintCount", typeof(int)));
            }
            catch (Exception ee)
            {
                TermCreditPrintCount = 1;
            }


            try
            {
                KitchenPrintRestInfo = Convert.ToBoolean(appReader.GetValue("KitchenPrintRestInfo", typeof(bool)));
            }
            catch (Exception ee)
            {
                KitchenPrintRestInfo = false;
            }

            try
            {
                KitchenPrintCustInfo = Convert.ToBoolean(appReader.GetValue("KitchenPrintCustInfo", typeof(bool)));
            }
            catch (Exception ee)
            {
                KitchenPrintCustInfo = false;
            }

            try
            {
                KitchenPrintOrderInstruction = Convert.ToBoolean(appReader.GetValue("KitchenPrintOrderInstruction", typeof(bool)));
            }
            catch (Exception ee)
            {
                KitchenPrintOrderInstruction = false;
            }


            try
            {
                PrintMenuModel = Convert.ToBoolean(appReader.GetValue("PrintMenuModel", typeof(bool)));
            }
            catch (Exception ee)
            {
                PrintMenuModel = false;
            }

            try
            {
                ViewInClient = Convert.ToBoolean(appReader.GetValue("ViewInClient", typeof(bool)));
            }
            catch (Exception ee)
            {
                ViewInClient = false;
            }

            try
            {
                ShowTodaysID = Convert.ToBoolean(appReader.GetValue("ShowTodaysID", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowTodaysID = false;
            }

            try
            {
                // The value read here is replaced by true at the end of the method whenever
                // OnlyPrintEnglish is set.
                PackageOnlyEngLish = Convert.ToBoolean(appReader.GetValue("PackageOnlyEngLish", typeof(bool)));
            }
            catch (Exception ee)
            {
                PackageOnlyEngLish = false;
            }

            try
            {
                DishSpecialPrintOnce = Convert.ToBoolean(appReader.GetValue("DishSpecialPrintOnce", typeof(bool)));
            }
            catch (Exception ee)
            {
                DishSpecialPrintOnce = false;
            }

            try
            {
                CreditChargePcent = Convert.ToDouble(appReader.GetValue("CreditChargePcent", typeof(double)));
            }
            catch (Exception ee)
            {
                CreditChargePcent = 0;
            }

            try
            {
                DishSpecialPrintOnceCn = Convert.ToBoolean(appReader.GetValue("DishSpecialPrintOnceCn", typeof(bool)));
            }
            catch (Exception ee)
            {
                DishSpecialPrintOnceCn = false;
            }

            try
            {
                PrintLineSpace = Convert.ToInt32(appReader.GetValue("PrintLineSpace", typeof(int)));
            }
            catch (Exception ee)
            {
                PrintLineSpace = 0;
            }

            try
            {
                BlankLineOnKitchenTop = Convert.ToInt32(appReader.GetValue("BlankLineOnKitchenTop", typeof(int)));
            }
            catch (Exception ee)
            {
                BlankLineOnKitchenTop = 0;
            }

            try
            {
                BlankLineOnPackageButtom = Convert.ToInt32(appReader.GetValue("BlankLineOnPackageButtom", typeof(int)));
            }
            catch (Exception ee)
            {
                BlankLineOnPackageButtom = 0;
            }

            try
            {
                BlankLineOnKitchenButtom = Convert.ToInt32(appReader.GetValue("BlankLineOnKitchenButtom", typeof(int)));
            }
            catch (Exception ee)
            {
                BlankLineOnKitchenButtom = 0;
            }

            try
            {
                PackageTotalSizeSameAsNormal = Convert.ToBoolean(appReader.GetValue("PackageTotalSizeSameAsNormal", typeof(bool)));
            }
            catch (Exception ee)
            {
                PackageTotalSizeSameAsNormal = false;
            }

            try
            {
                KitchenDishPerPrintAlone = Convert.ToBoolean(appReader.GetValue("KitchenDishPerPrintAlone", typeof(bool)));
            }
            catch (Exception ee)
            {
                KitchenDishPerPrintAlone = false;
            }

            try
            {
                OrderTypeOnlyPrintEnglish = Convert.ToBoolean(appReader.GetValue("OrderTypeOnlyPrintEnglish", typeof(bool)));
            }
            catch (Exception ee)
            {
                OrderTypeOnlyPrintEnglish = false;
            }

            try
            {
                ServiceFee = Convert.ToDouble(appReader.GetValue("ServiceFee", typeof(double)));
            }
            catch (Exception ee)
            {
                ServiceFee = 0;
            }

            try
            {
                SpecialCharge = Convert.ToBoolean(appReader.GetValue("SpecialCharge", typeof(bool)));
            }
            catch (Exception ee)
            {
                SpecialCharge = false;
            }

            try
            {
                ShowCreditCardLastFour = Convert.ToBoolean(appReader.GetValue("ShowCreditCardLastFour", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowCreditCardLastFour = false;
            }

            try
            {
                ShowCreditCardAcctExpDate = Convert.ToBoolean(appReader.GetValue("ShowCreditCardAcctExpDate", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowCreditCardAcctExpDate = false;
            }

            try
            {
                ShowCreditCardZipCodeCVV = Convert.ToBoolean(appReader.GetValue("ShowCreditCardZipCodeCVV", typeof(bool)));
            }
            catch (Exception ee)
            {
                ShowCreditCardZipCodeCVV = false;
            }

            try
            {
                PrintSignature = Convert.ToBoolean(appReader.GetValue("PrintSignature", typeof(bool)));
            }
            catch (Exception ee)
            {
                PrintSignature = false;
            }


            try
            {
                // DeliveryAssign gates the database block further down, so this read has to stay
                // above it.
                DeliveryAssign = Convert.ToBoolean(appReader.GetValue("DeliveryAssign", typeof(bool)));
            }
            catch (Exception ee)
            {
                DeliveryAssign = false;
            }

            try
            {
                DeliveryAssignExpand = Convert.ToBoolean(appReader.GetValue("DeliveryAssignExpand", typeof(bool)));
            }
            catch (Exception ee)
            {
                DeliveryAssignExpand = false;
            }

            // Database setup happens during settings load: DBdir and DBname feed builtconstr,
            // which rewrites connStr, and initPOSdatabase then opens a connection and prepares the
            // tables. With DeliveryAssign off, DBname stays empty and connStr keeps its
            // initializer.
            if (DeliveryAssign)
            {
                try
                {
                    DBdir = Convert.ToString(appReader.GetValue("DBdir", typeof(string)));
                }
                catch (Exception ee)
                {
                    DBdir = string.Empty;
                }

                try
                {
                    DBname = Convert.ToString(appReader.GetValue("DBname", typeof(string)));
                }
                catch (Exception ee)
                {
                    // A missing DBname key becomes posdata, so builtconstr then takes one of its
                    // two branches where DBname is set.
                    DBname = "posdata";
                }

                builtconstr(DBdir, ref connStr);

                initPOSdatabase();
            }


            try
            {
                PrintSpecialPrice = Convert.ToBoolean(appReader.GetValue("PrintSpecialPrice", typeof(bool)));
            }
            catch (Exception ee)
            {
                PrintSpecialPrice = true;
            }

            //en lunch time close method
            try
            {
                CloseLunch = Convert.ToString(appReader.GetValue("CloseLunch", typeof(string)));
            }
            catch (Exception ee)
            {
                CloseLunch = "6,7";
            }

            try
            {
                // The config key lastorder lands in Configlastorder only; this method leaves the
                // lastorder field untouched.
                Configlastorder = Convert.ToString(appReader.GetValue("lastorder", typeof(string)));
            }
            catch (Exception ee)
            {
                Configlastorder = "0";
            }

            try
            {
                IsPrintLabel = Convert.ToBoolean(appReader.GetValue("IsPrintLabel", typeof(bool)));
            }
            catch (Exception ee)
            {
                IsPrintLabel = false;
            }

            try
            {
                LabelPrinterPort = Convert.ToString(appReader.GetValue("LabelPrinterPort", typeof(string)));
            }
            catch (Exception ee)
            {
                LabelPrinterPort = string.Empty;
            }

            try
            {
                LabelEPLQComm = Convert.ToString(appReader.GetValue("LabelEPLQComm", typeof(string)));
            }
            catch (Exception ee)
            {
                LabelEPLQComm = "Q230,30";
            }

            try
            {
                //EnableFreeDish restore

                EnableFreeDish = Convert.ToBoolean(appReader.GetValue("EnableFreeDish", typeof(bool)));

            }
            catch (Exception ee)
            {
                EnableFreeDish = false;
            }

            // The config key is SpecialTag with a capital S, while the field is specialTag; the
            // fallback equals the field initializer.
            try
            {
                //specialTag restore

                specialTag = Convert.ToString(appReader.GetValue("SpecialTag", typeof(string)));

            }
            catch (Exception ee)
            {
                specialTag = "--";
            }

            try
            {
                //QtyTag restore

                QtyTag = Convert.ToString(appReader.GetValue("QtyTag", typeof(string)));

            }
            catch (Exception ee)
            {
                QtyTag = "x ";
            }

            // creditcardpayment and CheckOutTag together decide the cetooltag flag sent by
            // getprinters and the onlyview rule in getlastorder.
            try
            {
                //creditcardpayment

                creditcardpayment = Convert.ToBoolean(appReader.GetValue("creditcardpayment", typeof(bool)));

            }
            catch (Exception ee)
            {
                creditcardpayment = false;
            }

            // CheckOutTag defaults to true, which on its own makes getprinters send cetooltag=1.
            try
            {
                //print check out tag

                CheckOutTag = Convert.ToBoolean(appReader.GetValue("CheckOutTag", typeof(bool)));

            }
            catch (Exception ee)
            {
                CheckOutTag = true;
            }


            try
            {
                ChineseLanguage = Convert.ToBoolean(appReader.GetValue("ChineseLanguage", typeof(bool)));
            }
            catch (Exception ee)
            {
                ChineseLanguage = false;
            }


            try
            {
                NoShowLastOrder = Convert.ToBoolean(appReader.GetValue("NoShowLastOrder", typeof(bool)));
            }
            catch (Exception ee)
            {
                NoShowLastOrder = false;
            }

            try
            {
                NotPrintToKitchen = Convert.ToBoolean(appReader.GetValue("NotPrintToKitchen", typeof(bool)));
            }
            catch (Exception ee)
            {
                NotPrintToKitchen = false;
            }

            try
            {
                PrintOnLineOrderTag = Convert.ToBoolean(appReader.GetValue("PrintOnLineOrderTag", typeof(bool)));
            }

            catch (Exception ee)
            {
                PrintOnLineOrderTag = false;
            }

            try
            {
                PrintOrderID = Convert.ToBoolean(appReader.GetValue("PrintOrderID", typeof(bool)));
            }

            catch (Exception ee)
            {
                PrintOrderID = false;
            }

            try
            {
                SpecialOnPackagePrintPart2 = Convert.ToBoolean(appReader.GetValue("SpecialOnPackagePrintPart2", typeof(bool)));
            }

            catch (Exception ee)
            {
                SpecialOnPackagePrintPart2 = false;
            }

            try
            {
                PickUpNoNeedCustomerAddress = Convert.ToBoolean(appReader.GetValue("PickUpNoNeedCustomerAddress", typeof(bool)));
            }

            catch (Exception ee)
            {
                PickUpNoNeedCustomerAddress = false;
            }


            try
            {
                DeliveryAssignListAddress = Convert.ToBoolean(appReader.GetValue("DeliveryAssignListAddress", typeof(bool)));
            }

            catch (Exception ee)
            {
                DeliveryAssignListAddress = false;
            }


            try
            {
                DeliveryAssignNoListAmount = Convert.ToBoolean(appReader.GetValue("DeliveryAssignNoListAmount", typeof(bool)));
            }

            catch (Exception ee)
            {
                DeliveryAssignNoListAmount = false;
            }

            try
            {
                OfflineCanOrder = Convert.ToBoolean(appReader.GetValue("OfflineCanOrder", typeof(bool)));
            }

            catch (Exception ee)
            {
                OfflineCanOrder = false;
            }

            try
            {
                OnlyPrintEnglish = Convert.ToBoolean(appReader.GetValue("OnlyPrintEnglish", typeof(bool)));
            }

            catch (Exception ee)
            {
                OnlyPrintEnglish = false;
            }

            // Applied after both flags are read so the earlier PackageOnlyEngLish read cannot undo
            // it; with OnlyPrintEnglish false, PackageOnlyEngLish keeps its own config value.
            if (OnlyPrintEnglish)
            {
                PackageOnlyEngLish = true;
            }
        }

        /// <summary>
        /// Picks one of four connection strings from whether DBdir and DBname are empty, then
        /// appends Allow Zero Datetime. DBdir and connStr come from the parameters but DBname is
        /// read from the static field. Example: DBdir "" and DBname "pos2" give server=localhost
        /// with database=pos2.
        /// </summary>
        public static void builtconstr(string DBdir, ref string connStr)
        {
            if (DBdir == "" && DBname == "")
            {
                connStr = "server=localhost;user id=posdata; password=YOUR_PASSWORD; database=posdata; pooling=false";
            }

            if (DBdir == "" && DBname != "")
            {
                connStr = "server=localhost;user id=posdata; password=YOUR_PASSWORD; database=" + DBname + "; pooling=false";
            }

            if (DBdir != "" && DBname == "")
            {
                connStr = "server=" + DBdir + ";user id=posdata; password=YOUR_PASSWORD; database=posdata; pooling=false";
            }

            if (DBdir != "" && DBname != "")
            {
                connStr = "server=" + DBdir + ";user id=posdata; password=YOUR_PASSWORD; database=" + DBname + "; pooling=false";
            }

            // Appended in every branch; with this option the MySQL connector reads zero date
            // values instead of raising an error on them.
            connStr = connStr + ";Allow Zero Datetime=true";
        }

        /// <summary>
        /// Replaces emdatatable with every employee row and keys it on staffid; the ref parameter
        /// is only read. Duplicate staffid values make setting the key throw, which
        /// initPOSdatabase's catch absorbs.
        /// </summary>
        public static void loadEMtable(ref IDbConnection conn)
        {
            string sql = "select * from employee";

            emdatatable = TableFill(conn, sql, null);

            emdatatable.PrimaryKey = new DataColumn[] { emdatatable.Columns["staffid"] };
        }

        /// <summary>
        /// Replaces assigntable with all assignment rows keyed on OrderID; as with loadEMtable,
        /// duplicate keys make the PrimaryKey assignment throw.
        /// </summary>
        public static void loadAssigntable(ref IDbConnection conn)
        {
            string sql = "select * from cedeliveryassign";

            assigntable = TableFill(conn, sql, null);

            assigntable.PrimaryKey = new DataColumn[] { assigntable.Columns["OrderID"] };
        }

        /// <summary>
        /// Runs a query on a MySQL connection, enlisting it in trans when one is given, and returns
        /// the filled table. A MySqlException shows the error, then the SQL text, and returns the
        /// table as it stands, which may be empty; other exception types reach the caller. The
        /// casts require MySql connection and transaction objects.
        /// </summary>
        public static DataTable TableFill(IDbConnection conn, string cmd, IDbTransaction trans)
        {
            DataTable dt = new DataTable();

            MySqlConnection mySqlConn = (MySqlConnection)conn;

            MySqlDataAdapter sqlDA = new MySqlDataAdapter();

            MySqlTransaction mySqlTrans = (MySqlTransaction)trans;


            try
            {
                sqlDA.SelectCommand = new MySqlCommand(cmd, mySqlConn);

                if (trans != null)
                {
                    sqlDA.SelectCommand.Transaction = mySqlTrans;
                }

                sqlDA.Fill(dt);
            }
            catch (MySqlException e)
            {
                MessageBox.Show(e.Message);
                MessageBox.Show(cmd);
            }
            return dt;
        }

        /// <summary>
        /// Executes a non-query and returns the affected-row count; after a MySqlException it shows
        /// the error and the SQL and returns 0, which the caller cannot tell apart from zero rows
        /// affected.
        /// </summary>
        public static int UpdateDB(IDbConnection conn, string cmd, IDbTransaction trans)
        {
            MySqlConnection mySqlConn = (MySqlConnection)conn;

            MySqlCommand sqlDC = new MySqlCommand(cmd, mySqlConn);

            if (trans != null)
            {
                sqlDC.Transaction = (MySqlTransaction)trans;
            }


            try
            {
                return sqlDC.ExecuteNonQuery();
            }

            catch (MySqlException e)
            {

                MessageBox.Show(e.Message);
                MessageBox.Show(cmd);

                return 0;

            }

        }

        /// <summary>
        /// Copies the first column of each result row, as a string, into a one-column table named
        /// Name; here it is used with Show Tables. The reader is closed in finally, and a failure
        /// part way returns the rows collected so far.
        /// </summary>
        public static DataTable GetStructionInfo(string cmd, ref IDbConnection conn)
        {
            DataTable NameTable = new DataTable();

            DataColumn NameColumn = new DataColumn("Name", typeof(string));

            MySqlConnection Conn = (MySqlConnection)conn;

            NameTable.Columns.Add(NameColumn);

            MySqlCommand drpCommand = new MySqlCommand(cmd, Conn);

            MySqlDataReader mdr = null;

            try
            {
                mdr = drpCommand.ExecuteReader();

                while (mdr.Read())
                {
                    DataRow NameRow = NameTable.NewRow();

                    NameRow["Name"] = mdr.GetString(0);

                    NameTable.Rows.Add(NameRow);

                }
            }
            catch (MySqlException e)
            {
                MessageBox.Show("Failed to get struction information: " + e.Message);
            }

            finally
            {
                if (mdr != null)
                    mdr.Close();
            }

            return NameTable;
        }

        /// <summary>
        /// Opens a MySQL connection and returns it even when Open failed, after showing the error;
        /// callers then meet the failure on their first command.
        /// </summary>
        public static IDbConnection InitDB(string connStr)
        {
            IDbConnection conn = new MySqlConnection();
            conn.ConnectionString = connStr;

            try
            {
                conn.Open();
            }
            catch (MySqlException e)
            {
                MessageBox.Show(e.Message);
            }

            return conn;
        }

        public static void initPOSdatabase()
        {
            IDbConnection conn = InitDB(connStr);

            // Each failure here has already shown its message; the connection is still closed
            // and the remaining settings are still read.
            try
            {
                // Employees are loaded before any table checks, so an exception here skips the
                // whole assignment-table step through the catch below.
                loadEMtable(ref conn);

                string temp = "Show Tables";

                DataTable tabs = GetStructionInfo(temp, ref conn);

                // DataTable expressions compare strings case-insensitively by default and "name"
                // resolves to the Name column, so a table listed in another letter case still
                // counts as present.
                DataRow[] drs = tabs.Select("name='cedeliveryassign'");
                // When the table is absent it is created with Address already included; when
                // present, only the Address column is checked and added, so an existing table
                // gains it on the next run.
                if (drs.Length == 0)
                {
                    temp = "";
                    temp += "CREATE TABLE  `cedeliveryassign` (";
                    temp += "`OrderID` int(10) NOT NULL DEFAULT '0',";
                    temp += "`TodaysID` int(10) NOT NULL DEFAULT '0',";
                    temp += "`WaiterID` int(10) NOT NULL DEFAULT '0',";
                    temp += "`PaymentMethod` varchar(50) NOT NULL DEFAULT '',";
                    temp += "`Amount` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`Subtotal` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`Tax` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`dcharge` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`cctcharge` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`tips` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`Promotion` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`couponsTotal` double(15,2) NOT NULL DEFAULT '0.00',";
                    temp += "`Orderdate` datetime DEFAULT NULL,";
                    temp += "`Assigndate` timestamp NOT NULL DEFAULT CURRENT_TIMESTAMP, ";
                    temp += "`Address` varchar(300) default NULL,";
                    temp += "PRIMARY KEY (`OrderID`), ";
                    temp += "KEY `OrderID` (`OrderID`) ";
                    temp += ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    UpdateDB(conn, temp, null);
                }
                else
                {

                    temp = "show columns from  cedeliveryassign";

                    DataTable pcols = TableFill(conn, temp, null);

                    // show columns reports each column name in a Field column; the
                    // case-insensitive compare lets 'address' match the created Address column.
                    DataRow[] drs1 = pcols.Select("Field='address'");


                    if (drs1.Length == 0)
                    {
                        temp = "ALTER TABLE cedeliveryassign ADD COLUMN Address varchar(300) default NULL";
                        UpdateDB(conn, temp, null);
                    }
                }

                // Loaded after any create or alter so assigntable reflects the current schema,
                // including Address.
                loadAssigntable(ref conn);
            }
            catch (Exception e)
            {
            }
            finally
            {
                // Tables filled before this point stay usable after closing, since DataTable keeps
                // its rows in memory.
                conn.Close();
            }
        }

        /// <summary>
        /// Kills the first process whose lower-cased name starts with name and returns true, or
        /// returns false if none does. name is compared as given, so it must be lower case:
        /// "notepad" matches Notepad, while "Notepad" never matches anything. Exceptions from Kill
        /// reach the caller.
        /// </summary>
        public static bool FindAndKillProcess(string name)
        {
            Process[] processes = Process.GetProcesses();

            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];

                if (process.ProcessName.ToLower().StartsWith(name))
                {
                    process.Kill();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a string of NumCount digits drawn from 1 to 6 in which no digit equals its
        /// neighbour; a repeat restarts the whole string through recursion instead of redrawing one
        /// digit. NumCount 0 or less gives an empty string. Example: indexes 3, 0, 4 map through
        /// RndAry to "415".
        /// </summary>
        public static string CreateRndNum(int NumCount)
        {

            string Num = "1,2,3,4,5,6";
            string[] RndAry = Num.Split(',');

            string rnd = "";

            int flag = -1;//随机产生一个流数并接收该东东＝以确保不会连续2个重复
            Random ro = new Random();

            for (int i = 0; i < NumCount; i++)
            {
                // From the second digit on, a new Random is seeded from the loop index, the
                // previous index and the clock ticks.
                if (flag != -1)
                {
                    //随机发生器
                    ro = new Random(i * flag * (int)DateTime.Now.Ticks);
                }

                // Next(6) returns 0 to 5, which covers the six entries of RndAry.
                int iRnd = ro.Next(6);
                if (flag == iRnd)
                {
                    return CreateRndNum(NumCount);
                }
                flag = iRnd;
                rnd += RndAry[iRnd];
            }

            return rnd;

        }

        /// <summary>
        /// Fetches a URL and returns the body decoded as UTF-8, or an empty string on any failure
        /// with the message stored in ErrMess; nothing is thrown to callers. Every server helper in
        /// this class goes through here, so an empty string is their shared failure signal.
        /// </summary>
        public static string GetPageSource(string URL)
        {
            try
            {
                Uri myURL = new Uri(URL);

                HttpWebRequest httpReq = (HttpWebRequest)HttpWebRequest.Create(myURL);

                HttpWebResponse httpRes = (HttpWebResponse)httpReq.GetResponse();

                httpReq.Method = "Get";
                httpReq.KeepAlive = false;

                StreamReader html = new StreamReader(httpRes.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));

                ErrMess = "";

                string page = html.ReadToEnd();

                httpRes.Close();

                return page;
            }

            catch (Exception e)
            {
                ErrMess = e.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Requests the invoice for lastorder, adding pmID=1 when PrintMenuModel is on and paID=1
        /// when PrintSpecialPrice is on; with both, the tail is "&amp;pmID=1&amp;paID=1". Returns
        /// the trimmed body, or an empty string when the fetch failed.
        /// </summary>
        public static string GetOrder()
        {
            string flagstr = "";

            if (PrintMenuModel)
            {
                flagstr = "&pmID=1";
            }

            if (PrintSpecialPrice)
            {
                flagstr += "&paID=1";
            }

            try
            {
                string strb = GetPageSource(website + subdir + "/ceinvoicev2.php?name=" + Restaurant + "&oID=" + lastorder + flagstr);

                return strb.Trim();

            }

            catch (Exception e)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same request as GetOrder but for the Reorder cursor, with the same two optional flags.
        /// </summary>
        public static string GetReOrder()
        {
            string flagstr = "";

            if (PrintMenuModel)
            {
                flagstr = "&pmID=1";
            }

            if (PrintSpecialPrice)
            {
                flagstr += "&paID=1";
            }

            try
            {
                string strb = GetPageSource(website + subdir + "/ceinvoicev2.php?name=" + Restaurant + "&oID=" + Reorder + flagstr);

                return strb.Trim();

            }

            catch (Exception e)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends email and password URL-encoded as UTF-8 and returns the raw reply unparsed, or an
        /// empty string on failure; Restaurant is not encoded.
        /// </summary>
        public static string CePlogin()
        {
            string url = website + subdir + "/ceplogon.php?name=" + Restaurant
                + "&email=" + HttpUtility.UrlEncode(email, System.Text.Encoding.UTF8)
                + "&password=" + HttpUtility.UrlEncode(password, System.Text.Encoding.UTF8);

            try
            {
                string XmlStr = GetPageSource(url);

                return XmlStr;

            }

            catch (Exception e)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replies are expected to begin with a fixed 15-character marker, and the text after it is
        /// returned. A reply without the marker returns "0"; a reply shorter than 15 characters,
        /// including the empty failure reply, makes Substring throw, which is caught and also
        /// returns "0". Example: the marker followed by "1" returns "1".
        /// </summary>
        public static string GetSystemStatus()
        {
            try
            {
                string str = GetPageSource(website + subdir + "/systemstatus.php?name=" + Restaurant);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Sends ol as isonline and decodes the reply with the same marker rule as GetSystemStatus.
        /// </summary>
        public static string OpenClose(string ol)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/openclose.php?name=" + Restaurant + "&isonline=" + ol);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Fetches the lunch status and decodes it with the marker rule of GetSystemStatus.
        /// </summary>
        public static string GetLunchStatus()
        {
            try
            {
                string str = GetPageSource(website + subdir + "/lunchstatus.php?name=" + Restaurant);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Sends ol as lunchoff and decodes the reply with the marker rule of GetSystemStatus.
        /// </summary>
        public static string LunchSet(string ol)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/lunchset.php?name=" + Restaurant + "&lunchoff=" + ol);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Only menuname is escaped; op, id, sort and price go into the query as given, so they
        /// must already be URL-safe. Reply decoding matches GetSystemStatus.
        /// </summary>
        public static string SetMenu(string op, string id, string menuname, string sort, string price)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/setmenu.php?name=" + Restaurant + "&op=" + op + "&id=" + id + "&menuname=" + Uri.EscapeDataString(menuname) + "&sort=" + sort + "&price=" + price);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Escapes every free-text field and passes op, id, sort, price, status and ishot raw; the
        /// reply is decoded with the marker rule.
        /// </summary>
        public static string SetMenu2(string op, string id, string menuname, string sort, string price, string model,
                                      string url, string cname,
                                      string scname, string sename, string ishot, string status, string description)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/setmenu2.php?name=" + Restaurant + "&op=" + op + "&id=" + id + "&menuname=" + Uri.EscapeDataString(menuname) + "&sort=" + sort + "&price=" + price
                    + "&model=" + Uri.EscapeDataString(model) + "&url=" + Uri.EscapeDataString(url) + "&cname=" + Uri.EscapeDataString(cname) + "&scname=" + Uri.EscapeDataString(scname) + "&sename=" + Uri.EscapeDataString(sename)
                    + "&status=" + status + "&ishot=" + ishot + "&description=" + Uri.EscapeDataString(description));

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }


        /// <summary>
        /// Same request as the previous overload except for isLabel, sent raw just before
        /// description.
        /// </summary>
        public static string SetMenu2(string op, string id, string menuname, string sort, string price, string model,
                                     string url, string cname,
                                     string scname, string sename, string ishot, string status, string description, string isLabel)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/setmenu2.php?name=" + Restaurant + "&op="
                                               + op + "&id=" + id + "&menuname=" + Uri.EscapeDataString(menuname) + "&sort=" + sort + "&price=" + price
                    + "&model=" + Uri.EscapeDataString(model) + "&url=" + Uri.EscapeDataString(url) + "&cname=" + Uri.EscapeDataString(cname) + "&scname=" + Uri.EscapeDataString(scname) + "&sename=" + Uri.EscapeDataString(sename)
                    + "&status=" + status + "&ishot=" + ishot
                    + "&isLabel=" + isLabel
                    + "&description=" + Uri.EscapeDataString(description));

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }


        /// <summary>
        /// Sends CaId as caid in place of op and id, to a different page; escaping and reply
        /// decoding match SetMenu2.
        /// </summary>
        public static string AddMenu(string CaId, string menuname, string sort, string price, string model,
                                     string url, string cname,
                                     string scname, string sename, string ishot, string status, string description)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/addmenu.php?name=" + Restaurant + "&caid=" + CaId + "&menuname=" + Uri.EscapeDataString(menuname) + "&sort=" + sort + "&price=" + price
                    + "&model=" + Uri.EscapeDataString(model) + "&url=" + Uri.EscapeDataString(url) + "&cname=" + Uri.EscapeDataString(cname) + "&scname=" + Uri.EscapeDataString(scname) + "&sename=" + Uri.EscapeDataString(sename)
                    + "&status=" + status + "&ishot=" + ishot + "&description=" + Uri.EscapeDataString(description));

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Same as the previous AddMenu overload plus isLabel, sent raw before description.
        /// </summary>
        public static string AddMenu(string CaId, string menuname, string sort, string price, string model,
                                     string url, string cname,
                                     string scname, string sename, string ishot, string status, string description, string isLabel)
        {
            try
            {
                string str = GetPageSource(website + subdir + "/addmenu.php?name=" + Restaurant + "&caid=" + CaId + "&menuname=" + Uri.EscapeDataString(menuname) + "&sort=" + sort + "&price=" + price
                    + "&model=" + Uri.EscapeDataString(model) + "&url=" + Uri.EscapeDataString(url) + "&cname=" + Uri.EscapeDataString(cname) + "&scname=" + Uri.EscapeDataString(scname) + "&sename=" + Uri.EscapeDataString(sename)
                    + "&status=" + status + "&ishot=" + ishot
                    + "&isLabel=" + isLabel
                    + "&description=" + Uri.EscapeDataString(description));

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Sends lastorder to the last-order endpoint and, when the XML reply carries an order id,
        /// moves lastorder to it and rebuilds LastOrderPrinters from the printer nodes.
        /// LastOrderPrinters is cleared first, so it stays null when no order arrives. Every
        /// failure, including unparsable XML, is swallowed and leaves lastorder unchanged.
        /// </summary>
        public static void getlastorder()
        {
            try
            {
                LastOrderPrinters = null;

                int pl = 0;
                string order = "";
                string tID = "";

                string tempStr = website + subdir + "/getlastorderv2.php?name=" + Restaurant + "&lastorder=" + lastorder;
                // onlyview comes from the first matching rule: ViewInClient, SystemStatus and
                // CheckOutTag all true send 0; ViewInClient false with SystemStatus true sends 1;
                // otherwise creditcardpayment and CheckOutTag both false send 0; else nothing is
                // sent. Example: ViewInClient true, SystemStatus true, CheckOutTag false,
                // creditcardpayment false falls through to the third rule and sends 0.
                if (ViewInClient && SystemStatus && CheckOutTag)
                {
                    tempStr = tempStr + "&onlyview=0";
                }
                else if (!ViewInClient && SystemStatus)
                {
                    tempStr = tempStr + "&onlyview=1";
                }
                else if (!creditcardpayment && !CheckOutTag)
                {
                    tempStr = tempStr + "&onlyview=0";
                }

                string datalast = GetPageSource(tempStr);

                if (datalast.Length > 0)
                {
                    XmlDocument myxml = XmlClass.getXmlDoc(datalast.Trim());

                    order = XmlClass.getNodeValue("orderid", myxml);

                    tID = XmlClass.getNodeValue("todaysid", myxml);

                    // A blank orderid leaves lastorder and LastOrderPrinters as they are, so the
                    // next call sends the same id again.
                    if (order.Trim().Length > 0)
                    {
                        lastorder = order;

                        XmlNodeList chinfo = XmlClass.getNodeList("printer", myxml);

                        foreach (XmlNode curnode in chinfo)
                        {
                            // Array.Resize on a null array creates it, so the array grows by one
                            // per node: three printer nodes yield three entries.
                            Array.Resize(ref LastOrderPrinters, pl + 1);

                            LastOrderPrinters[pl] = curnode.InnerText.Trim();

                            pl += 1;
                        }
                    }

                    // todaysid is handled apart from orderid, so a reply with no order id still
                    // resets lastTodaysID to "0" when its todaysid is blank.
                    if (tID.Trim().Length > 0)
                    {
                        lastTodaysID = tID;
                    }
                    else
                    {
                        lastTodaysID = "0";
                    }
                }
            }           
            catch (Exception e)
            {
                
            }

        }

        /// <summary>
        /// Loads the restaurant profile fields from the XML reply; an empty reply leaves every
        /// field as it was, and an exception part way leaves earlier fields updated and later ones
        /// not.
        /// </summary>
        public static void getinfo()
        {
            try
            {
                string data = GetPageSource(website + subdir + "/getinfo.php?name=" + Restaurant);

                    if (data.Length > 0)
                    {
                        XmlDocument myxml = XmlClass.getXmlDoc(data.Trim());

                        ShowName = XmlClass.getNodeValue("name", myxml);

                        Address = XmlClass.getNodeValue("address", myxml);

                        Tel = XmlClass.getNodeValue("tel", myxml);

                        lunch_time_on = XmlClass.getNodeValue("lunch_time_on", myxml);

                        lunch_time_off = XmlClass.getNodeValue("lunch_time_off", myxml);

                        delivery_up = XmlClass.getNodeValue("delivery_up", myxml);

                        // TryParse sets FuelCharge to 0 when the node text does not parse, so a
                        // malformed value clears the previous charge.
                        double.TryParse(XmlClass.getNodeValue("fuel_charge", myxml), out FuelCharge);

                        delivery_zip_code = XmlClass.getNodeValue("delivery_zip_code", myxml);

                        delivery_distance = XmlClass.getNodeValue("delivery_distance", myxml);

                        Time_Zone_Dec = XmlClass.getNodeValue("Time_Zone_Dec", myxml);

                        print_menu = XmlClass.getNodeValue("print_menu", myxml);

                        View_On_Close = XmlClass.getNodeValue("View_On_Close", myxml);

                        FreeDishPara = XmlClass.getNodeValue("FreeDishPara", myxml);

                        FreeCataNum = XmlClass.getNodeValue("FreeCataNum", myxml);

                        SeparateNoForEachType = XmlClass.getNodeValue("SeparateNoForEachType", myxml);

                        // Blank values fall back to print_menu 1, View_On_Close 0 and
                        // SeparateNoForEachType 0, so SetInfo never sends these three empty.
                        if (print_menu.Trim() == "")
                            print_menu = "1";

                        if (View_On_Close.Trim() == "")
                            View_On_Close = "0";

                        if (SeparateNoForEachType.Trim() == "")
                            SeparateNoForEachType = "0";

                    }
            }
            catch (Exception e)
            {
                
            }
        }


        /// <summary>
        /// Sends the profile fields back; ShowName, Address and Tel are escaped, the rest go raw,
        /// and FuelCharge is formatted with the current culture. Reply decoding matches
        /// GetSystemStatus.
        /// </summary>
        public static string SetInfo()
        {
            try
            {
                string str = GetPageSource(website + subdir + "/setinfo.php?name=" + Restaurant + "&showname=" + Uri.EscapeDataString(ShowName) + "&address=" + Uri.EscapeDataString(Address) + "&tel=" + Uri.EscapeDataString(Tel) + "&lunch_time_on=" + lunch_time_on + "&lunch_time_off=" + lunch_time_off + "&delivery_up=" + delivery_up + "&delivery_zip_code=" + delivery_zip_code + "&delivery_distance=" + delivery_distance + "&Time_Zone_Dec=" + Time_Zone_Dec + "&print_menu=" + print_menu + "&View_On_Close=" + View_On_Close + "&SeparateNoForEachType=" + SeparateNoForEachType + "&FuelCharge=" + FuelCharge);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Sends FreeDishPara and FreeCataNum unescaped and decodes the reply with the marker rule
        /// of GetSystemStatus.
        /// </summary>
        public static string SetFreeDish()
        {
            try
            {
                string str = GetPageSource(website + subdir + "/setfreedish.php?name=" + Restaurant +
                    "&freedishpara=" + FreeDishPara + "&freecatanum=" + FreeCataNum);

                if (str.Substring(0, 15) == "orders1.example")
                {
                    return str.Substring(15, str.Length - 15);
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception e)
            {
                return "0";
            }
        }

        /// <summary>
        /// Same flow as getlastorder but on the Reorder cursor: ReOrderPrinters is cleared, a reply
        /// with an order id moves Reorder and refills the printers, and ReTodaysID follows the
        /// todaysid node.
        /// </summary>
        public static void getorderpre()
        {
            try
            {
                ReOrderPrinters = null;

                int pl = 0;

                // The reply is trimmed before the length check, so a whitespace-only reply counts
                // as empty and changes nothing.
                string pd = GetPageSource(website + subdir + "/getorderprev2.php?name=" + Restaurant + "&lastorder=" + Reorder).Trim();
                string order = "";

                string tID = "";

                if (pd.Length > 0)
                {
                    XmlDocument myxml = XmlClass.getXmlDoc(pd.Trim());

                    order = XmlClass.getNodeValue("orderid", myxml);

                    tID = XmlClass.getNodeValue("todaysid", myxml);

                    if (order.Trim().Length > 0)
                    {
                        Reorder = order;

                        XmlNodeList chinfo = XmlClass.getNodeList("printer", myxml);

                        foreach (XmlNode curnode in chinfo)
                        {
                            Array.Resize(ref ReOrderPrinters, pl + 1);

                            ReOrderPrinters[pl] = curnode.InnerText.Trim();

                            pl += 1;
                        }
                    }
                    if (tID.Trim().Length > 0)
                    {
                        ReTodaysID = tID;
                    }
                    else
                    {
                        ReTodaysID = "0";
                    }
                }
            }
            catch (Exception e)
            {
                
            }

        }

        /// <summary>
        /// Counterpart of getorderpre using the next-order page; both share Reorder and
        /// ReOrderPrinters, so whichever ran last decides their values.
        /// </summary>
        public static void getordernext()
        {
            try
            {
                ReOrderPrinters = null;

                int pl = 0;
                string order = "";
                string tID = "";

                string ro = GetPageSource(website + subdir + "/getordernextv2.php?name=" + Restaurant + "&lastorder=" + Reorder);

                if (ro.Length > 0)
                {
                    XmlDocument myxml = XmlClass.getXmlDoc(ro.Trim());

                    order = XmlClass.getNodeValue("orderid", myxml);

                    tID = XmlClass.getNodeValue("todaysid", myxml);

                    if (order.Trim().Length > 0)
                    {
                        Reorder = order;

                        XmlNodeList chinfo = XmlClass.getNodeList("printer", myxml);

                        foreach (XmlNode curnode in chinfo)
                        {
                            Array.Resize(ref ReOrderPrinters, pl + 1);

                            ReOrderPrinters[pl] = curnode.InnerText.Trim();

                            pl += 1;
                        }
                    }

                    if (tID.Trim().Length > 0)
                    {
                        ReTodaysID = tID;
                    }
                    else
                    {
                        ReTodaysID = "0";
                    }
                }
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Refreshes the printers table from the server; cetooltag is 1 when creditcardpayment or
        /// CheckOutTag is set, else 0. An empty reply or any exception keeps the previous table.
        /// </summary>
        public static void getprinters()
        {
            try
            {
                string url = website + subdir + "/getprintsv2.php?name=" + Restaurant + "&getpagetime=" + GetPageTime;

                if (creditcardpayment || CheckOutTag)
                {
                    url = url + "&cetooltag=1";
                }
                else
                {
                    url = url + "&cetooltag=0";
                }

                string pv = GetPageSource(url).Trim();

                if (pv.Length > 0)
                {
                    printers = XmlClass.ToDataTable(pv, 0);
                }
            }

            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Checks only the children of the first node in the list, comparing trimmed text; an empty
        /// list makes Item(0) null and the loop throws.
        /// </summary>
        public static bool isExistInXmlNodeList(XmlNodeList xmlNL, string value)
        {
            foreach (XmlNode cur in xmlNL.Item(0).ChildNodes)
            {
                if (cur.InnerText.Trim() == value.Trim())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The filter is built by concatenation, so prtid must be a value DataTable expressions
        /// accept for printerid; an id with no row returns "2".
        /// </summary>
        public static string getPrtKitchenLanguage(string prtid)
        {
            DataRow[] drs1 = printers.Select(" printerid = " + prtid);

            if (drs1.Length > 0)
            {
                return drs1[0]["kitchenlanguage"].ToString();
            }
            else
            {
                return "2";
            }
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so precedence runs Dine In, then Wait, then Pick
        /// up, then Delivery: a message holding both "Delivery" and "Dine In" yields "Dine In", and
        /// one with none yields an empty string. Matching is case-sensitive.
        /// </summary>
        public static string getOrderTagEn(string OrderMess)
        {
            string TagMess = "";

            if (OrderMess.IndexOf("Delivery") != -1)
            {
                TagMess = "Delivery";
            }

            if (OrderMess.IndexOf("Pick up") != -1)
            {
                TagMess = "Pick up";
            }

            if (OrderMess.IndexOf("Wait No charge:") != -1)
            {
                TagMess = "Wait";
            }

            if (OrderMess.IndexOf("Dine In") != -1)
            {
                TagMess = "Dine In";
            }

            return TagMess;
        }

        /// <summary>
        /// English-only labels are used when either OnlyPrintEnglish or OrderTypeOnlyPrintEnglish
        /// is set; otherwise the same precedence applies but each label carries a Chinese suffix.
        /// </summary>
        public static string getOrderTag(string OrderMess)
        {
            if (OnlyPrintEnglish || OrderTypeOnlyPrintEnglish)
                return getOrderTagEn(OrderMess);

            string TagMess = "";

            if (OrderMess.IndexOf("Delivery") != -1)
            {
                TagMess = "Delivery 外送";
            }

            if (OrderMess.IndexOf("Pick up") != -1)
            {
                TagMess = "Pick up 来取";
            }

            if (OrderMess.IndexOf("Wait No charge:") != -1)
            {
                TagMess = "Wait 外等";
            }

            if (OrderMess.IndexOf("Dine In") != -1)
            {
                TagMess = "Dine In 堂吃";
            }

            return TagMess;
        }

        /// <summary>
        /// GulimChe at PrintMenuFontSize in every case; PrintMenuText 1 or 2 lets PrintMenuFont
        /// choose the style (0 regular, 1 bold italic, 2 bold, 3 italic), and any other value of
        /// either setting gives regular. Each call returns a new Font.
        /// </summary>
        public static Font menuFont()
        {
            Font fnt;
            switch (PrintMenuText)
            {
                case 0:
                    fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Regular);
                    break;

                case 1:
                case 2:
                    switch (PrintMenuFont)
                    {
                        case 0:
                            fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Regular);
                            break;

                        case 1:
                            fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Bold | FontStyle.Italic);
                            break;

                        case 2:
                            //for attrib
                            fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Bold);
                            break;

                        case 3:
                            fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Italic);
                            break;

                        default:
                            fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Regular);
                            break;
                    }
                    break;

                default:
                    fnt = new Font("GulimChe", PrintMenuFontSize, FontStyle.Regular);
                    break;
            }

            return fnt;
        }
        /// <summary>
        /// The outer choice uses PrintCustInfoFontStyle, but for 1 or 2 the inner style comes from
        /// PrintMenuFont, the same field menuFont reads; 0 gives regular and any other outer value
        /// gives bold. Example: the defaults 2 and 0 give a regular font at PrintCustInfoFontSize.
        /// </summary>
        public static Font CustInfoFont()
        {
            Font fnt;
            switch (PrintCustInfoFontStyle)
            {
                case 0:
                    fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Regular);
                    break;

                case 1:
                case 2:
                    switch (PrintMenuFont)
                    {
                        case 0:
                            fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Regular);
                            break;

                        case 1:
                            fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Bold | FontStyle.Italic);
                            break;

                        case 2:
                            //for attrib
                            fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Bold);
                            break;

                        case 3:
                            fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Italic);
                            break;

                        default:
                            fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Regular);
                            break;
                    }
                    break;

                default:
                    fnt = new Font(PrintCustInfoFontName, PrintCustInfoFontSize, FontStyle.Bold);
                    break;
            }

            return fnt;
        }

        /// <summary>
        /// The style depends on PrintCMenuFont alone; PrintCMenuText is not consulted here, unlike
        /// in menuFont.
        /// </summary>
        public static Font CmenuFont()
        {
            Font fnt;

            switch (PrintCMenuFont)
            {
                case 0:
                    fnt = new Font("GulimChe", PrintCMenuFontSize, FontStyle.Regular);
                    break;

                case 1:
                    fnt = new Font("GulimChe", PrintCMenuFontSize, FontStyle.Bold | FontStyle.Italic);
                    break;

                case 2:
                    //for attrib
                    fnt = new Font("GulimChe", PrintCMenuFontSize, FontStyle.Bold);
                    break;

                case 3:
                    fnt = new Font("GulimChe", PrintCMenuFontSize, FontStyle.Italic);
                    break;

                default:
                    fnt = new Font("GulimChe", PrintCMenuFontSize, FontStyle.Regular);
                    break;
            }

            return fnt;
        }

        /// <summary>
        /// The outer cases differ from menuFont: PrintMenuText 0 is regular, 2 or 3 defer to
        /// PrintMenuFont with italic as the fallback, and 1 or any other value is italic. Example:
        /// PrintMenuText 1 gives a regular menuFont but an italic font here.
        /// </summary>
        public static Font menuattribFont()
        {
            Font fnt;
            switch (PrintMenuText)
            {
                case 0:
                    fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Regular);
                    break;

                case 2:
                case 3:
                    switch (PrintMenuFont)
                    {
                        case 0:
                            fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Regular);
                            break;

                        case 1:
                            fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Bold | FontStyle.Italic);
                            break;

                        case 2:
                            fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Bold);
                            break;

                        case 3:
                            fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Italic);
                            break;

                        default:
                            fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Italic);
                            break;
                    }
                    break;

                case 1:
                default:
                    fnt = new Font("GulimChe", PrintspecialFontSize, FontStyle.Italic);
                    break;
            }

            return fnt;
        }

        /// <summary>
        /// Same rules as menuattribFont, driven by PrintCMenuText, PrintCMenuFont and
        /// PrintCspecialFontSize.
        /// </summary>
        public static Font CmenuattribFont()
        {
            Font fnt;
            switch (PrintCMenuText)
            {
                case 0:
                    fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Regular);
                    break;

                case 2:
                case 3:
                    switch (PrintCMenuFont)
                    {
                        case 0:
                            fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Regular);
                            break;

                        case 1:
                            fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Bold | FontStyle.Italic);
                            break;

                        case 2:
                            fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Bold);
                            break;

                        case 3:
                            fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Italic);
                            break;

                        default:
                            fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Italic);
                            break;
                    }
                    break;

                case 1:
                default:
                    fnt = new Font("GulimChe", PrintCspecialFontSize, FontStyle.Italic);
                    break;
            }

            return fnt;
        }

        /// <summary>
        /// Splits Accmid after five characters, adds userid to the first part and oday to the
        /// second, drops the first digit of each sum, joins them and substitutes every digit.
        /// Example: "1234567890" with userid 1 and oday 2 gives 12346 and 67892, joined as
        /// "23467892" before substitution. Accmid needs more than five digit characters, or
        /// Substring or Convert throws.
        /// </summary>
        public static string dcAccnoMid(string Accmid, int userid, int oday)
        {
            string mid1 = Accmid.Substring(0, 5);
            string mid2 = Accmid.Substring(5);

            string mtemp1 = Convert.ToString(Convert.ToInt32(mid1) + userid);

            string mtemp2 = Convert.ToString(Convert.ToInt32(mid2) + oday);

            string r1 = mtemp1.Trim().Substring(1) + mtemp2.Trim().Substring(1);

            // Digits go to letters in the first pass and letters back to digits in the second, so
            // a digit written by the second pass is never rewritten by a later Replace; replacing
            // digit with digit directly would chain substitutions.
            r1 = r1.Replace("0", "A");
            r1 = r1.Replace("1", "B");
            r1 = r1.Replace("2", "C");
            r1 = r1.Replace("3", "D");
            r1 = r1.Replace("4", "E");
            r1 = r1.Replace("5", "F");
            r1 = r1.Replace("6", "G");
            r1 = r1.Replace("7", "H");
            r1 = r1.Replace("8", "I");
            r1 = r1.Replace("9", "J");

            r1 = r1.Replace("A", "5");
            r1 = r1.Replace("B", "8");
            r1 = r1.Replace("C", "7");
            r1 = r1.Replace("D", "6");
            r1 = r1.Replace("E", "0");
            r1 = r1.Replace("F", "2");
            r1 = r1.Replace("G", "4");
            r1 = r1.Replace("H", "9");
            r1 = r1.Replace("I", "1");
            r1 = r1.Replace("J", "3");

            return r1;
        }

        /// <summary>
        /// Returns str cut or right-padded with spaces to exactly ml characters; null gives an
        /// empty string and a negative ml is treated as 0. Examples: ("Soup", 6) gives "Soup  " and
        /// ("Noodles", 4) gives "Nood".
        /// </summary>
        public static string rdstr(string str, int ml)
        {
            if (ml < 0)
                ml = 0;

            if (str == null)
            {
                return string.Empty;
            }

            if (str.Length > ml)
            {
                return str.Substring(0, ml);
            }

            string ctstr = str;

            int i = str.Length;

            for (; i <= ml - 1; i++)
            {
                ctstr = ctstr + " ";
            }

            return ctstr;
        }

        /// <summary>
        /// Counts lines as the pieces between LF characters, with null or blank text counted as one
        /// line; "a\nb\n" gives 3 because the trailing LF leaves an empty last piece.
        /// </summary>
        public static int strLinenum(string str)
        {
            if (str == null || str.Trim() == string.Empty)
            {
                return 1;
            }

            string[] ct = str.Split(cLF);

            return ct.Length;
        }
        /// <summary>
        /// Returns PrintCharLine dashes after raising the shared PrintCharLine to 22 if it is
        /// lower, which also changes what getPriprisaTraPos measures.
        /// </summary>
        public static string line2print()
        {
            if (PrintCharLine < 22)
                PrintCharLine = 22;

            string tmpline = "";

            for (int i = 0; i < PrintCharLine; i++)
            {
                tmpline += "-";
            }

            return tmpline;
        }

        /// <summary>
        /// Measures, on the given Graphics, a rule nine dashes shorter than line2print's in
        /// 12-point GulimChe; with PrintCharLine 24 that is 15 dashes. The width comes from
        /// getGrapStrSize, so it is rounded to an int.
        /// </summary>
        public static int getPriprisaTraPos(Graphics g)
        {
            if (PrintCharLine < 22)
                PrintCharLine = 22;

            string tmpline = "";

            for (int i = 0; i < PrintCharLine - 9; i++)
            {
                tmpline += "-";
            }

            Font font = new Font("GulimChe", 12, FontStyle.Regular);

            int lnwidth = getGrapStrSize(g, tmpline, font);

            return lnwidth;
        }

        /// <summary>
        /// Like line2print but the length is the argument, raised to 24 if lower, and no shared
        /// field changes.
        /// </summary>
        public static string line2show(int num)
        {
            if (num < 24)
                num = 24;

            string tmpline = "";

            for (int i = 0; i < num; i++)
            {
                tmpline += "-";
            }

            return tmpline;
        }

        /// <summary>
        /// Draws Line in black at (xpos, ypos) and advances ypos by the font height times
        /// numOfLine; passing the count from strLinenum moves ypos below every line of a multi-line
        /// string.
        /// </summary>
        public static void writeLine2e(Graphics e, string Line, Font fnt, int numOfLine, float xpos, ref float ypos, bool IFColor)
        {
            e.DrawString(Line, fnt, Brushes.Black, xpos, ypos);
            ypos = ypos + fnt.GetHeight(e) * (numOfLine);
        }

        /// <summary>
        /// Returns false as soon as the lower-cased text contains any listed substring anywhere,
        /// and true otherwise. Example: "o'brien" returns false because of the apostrophe.
        /// </summary>
        public static bool IsSafeString(string p)
        {
            bool flag = true;

            string[] errstr = new string[] { "'", "xp_cmdshell", "exec master.dbo.xp_cmdshell", "net localgroup administrators", "delete from", "net user", "/add", "drop table", "update ",
            "select", ";and", ";exec", ";create", ";insert", "and", "exec", "create", "insert", "master.dbo", ";--", "--", "1="};

            foreach (string errch in errstr)
            {
                if (p.ToLower().IndexOf(errch) > -1)
                {
                    flag = false;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Counts each character as 2 when Encoding.Default needs more than one byte for it, else
        /// 1; on a code page where a CJK character takes two bytes, "ab" plus one such character
        /// gives 4.
        /// </summary>
        public static int strLen(string Text)
        {
            int len = 0;

            for (int i = 0; i < Text.Length; i++)
            {
                byte[] b = System.Text.Encoding.Default.GetBytes(Text.Substring(i, 1));

                if (b.Length > 1)
                    len += 2;
                else
                    len++;
            }

            return len;
        }


        /// <summary>
        /// Uses NumberStyles.Any with invariant formatting, so "1,234.50" and " -7 " are numeric; a
        /// null argument becomes an empty string and returns false.
        /// </summary>
        public static bool IsNumeric(object Expression)
        {
            bool isNum;

            double retNum;


            isNum = Double.TryParse(System.Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);

            return isNum;

        }

        /// <summary>
        /// Wraps strFormat in a composite format item, so (3.5, "0.00") gives "3.50" under the
        /// current culture.
        /// </summary>
        public static string StringFormat(double dAmount, string strFormat)
        {
            return String.Format("{0:" + strFormat + "}", dAmount);
        }

        /// <summary>
        /// Posts data as a form body encoded as ASCII, where characters outside ASCII become '?',
        /// and returns the trimmed reply with a trailing newline. On failure it shows the error and
        /// returns just "\n". The status code and server header are written to the console.
        /// </summary>
        public string Post(string url, string data)
        {
            string pageinfo = null;

            try
            {
                byte[] postData = System.Text.Encoding.ASCII.GetBytes(data);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;

                Stream outStream = request.GetRequestStream();
                outStream.Write(postData, 0, postData.Length);
                outStream.Close();

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                Console.WriteLine(response.StatusCode);
                Console.WriteLine(response.Server);

                Stream inStream = response.GetResponseStream();

                StreamReader inStreamReader = new StreamReader(inStream);
                pageinfo = inStreamReader.ReadToEnd();

                inStreamReader.Close();
                response.Close();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            if (pageinfo == null)
                pageinfo = string.Empty;

            return pageinfo.Trim() + "\n";
        }

        /// <summary>
        /// Looks up staffid in emdatatable among rows with role 2 and no enddate, sorted by Fname,
        /// and returns the first name alone when first and last names are equal, else both joined
        /// by a space. A negative id or no match returns an empty string; emdatatable must already
        /// hold the employee rows from loadEMtable.
        /// </summary>
        public static string getstaffname(int staffid)
        {
            if (staffid < 0)
            {
                return string.Empty;
            }

            IDbConnection conn = InitDB(connStr);

            DataView staff_view = new DataView(emdatatable, "role=2 and staffID =" + staffid + " and enddate is null", "Fname", DataViewRowState.CurrentRows);

            conn.Close();

            if (staff_view.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                if (staff_view[0]["fname"].ToString() == staff_view[0]["Lname"].ToString())
                {
                    return staff_view[0]["fname"].ToString();
                }
                else
                {
                    return staff_view[0]["fname"].ToString() + " " + staff_view[0]["Lname"].ToString();
                }
            }

        }

        /// <summary>
        /// Returns 0 for an empty string without measuring; otherwise MeasureString's float width
        /// is rounded to the nearest int by Convert.ToInt32.
        /// </summary>
        public static int getGrapStrSize(Graphics e, string curString, Font curFont)
        {
            if (curString == "")
            {
                return 0;
            }
            else
                return Convert.ToInt32(e.MeasureString(curString, curFont).Width);
        }

        /// <summary>
        /// Appends one record to TestLog.txt in the current working directory: the message after a
        /// CRLF, then the long time and date on the same line, then a dashed separator.
        /// </summary>
        public static void TestLog(string logMessage)
        {
            //Create a StreamWriter to log with. It will append everything.

            StreamWriter log = new StreamWriter("TestLog.txt", true);

            if (log != null)
            {
                try
                {
                    //First write a line to seperate stuff
                    log.Write("\r\n" + logMessage);
                    //Write the time and a line
                    log.WriteLine("  {0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                    log.WriteLine("-------------------------------");
                    //Flush and close
                    log.Flush();
                    log.Close();
                }
                catch (Exception)
                {
                    //getout because we can't log this error for some reason
                }
            }
        }
    }
}
