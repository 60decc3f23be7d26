/*
 * Exercises CNN's calls to the ordering site named in the configuration: walking orders forward
 * and back, store and lunch flags, restaurant info and free dish, adding, editing and deleting
 * dishes, sign-in and the printer list. CNN keeps all of this in static fields, so each test
 * reloads the settings and then reads back the fields each call sets.
 */
using System.Configuration;
using System.Reflection;
using Xunit;

namespace prisatra.Tests
{
    // CNN's calls to the ordering site, made against the stand-in in stubs/ that the config names.
    public class SiteTests
    {
        public SiteTests()
        {
            CNN.getsettinginfo();
        }

        [Fact]
        public void OrdersAreFetchedInTurnWithTheirPrintersAndInvoice()
        {
            // Starting from "0", getlastorder fetches the first order, 1001, with day number 1 and
            // printers 1 and 2, and GetOrder returns its text.
            CNN.lastorder = "0";
            CNN.getlastorder();
            Assert.Equal("1001", CNN.lastorder);
            Assert.Equal("1", CNN.lastTodaysID);
            Assert.Equal(new[] { "1", "2" }, CNN.LastOrderPrinters);
            Assert.Contains("Wonton Soup", CNN.GetOrder());

            // Reorder is a cursor separate from lastorder: getordernext moves it to 1002 and fills
            // ReOrderPrinters, and getorderpre moves it back.
            CNN.Reorder = CNN.lastorder;
            CNN.getordernext();
            Assert.Equal("1002", CNN.Reorder);
            Assert.Equal(new[] { "1" }, CNN.ReOrderPrinters);
            Assert.Contains("Lo Mein", CNN.GetReOrder());

            CNN.getorderpre();
            Assert.Equal("1001", CNN.Reorder);
            Assert.Equal("1", CNN.ReTodaysID);

            // Before the first order there is none: Reorder stays and the day's number reads 0.
            CNN.getorderpre();
            Assert.Equal("1001", CNN.Reorder);
            Assert.Equal("0", CNN.ReTodaysID);
            Assert.Null(CNN.ReOrderPrinters);
        }

        [Fact]
        public void AMissingElementReadsAsEmpty()
        {
            // The element asked for is absent, so the empty string comes back.
            Assert.Equal("", XmlClass.getNodeValue("orderid", XmlClass.getXmlDoc("<order><todaysid>4</todaysid></order>")));
        }

        [Fact]
        public void StoreAndLunchFlagsAreSetAndRead()
        {
            // OpenClose returns "1" when the site accepts the change, and GetSystemStatus then
            // reports the value just set.
            Assert.Equal("1", CNN.OpenClose("0"));
            Assert.Equal("0", CNN.GetSystemStatus());
            CNN.OpenClose("1");
            Assert.Equal("1", CNN.GetSystemStatus());

            CNN.LunchSet("1");
            Assert.Equal("1", CNN.GetLunchStatus());
            CNN.LunchSet("0");
            Assert.Equal("0", CNN.GetLunchStatus());

            // An answer without the site's prefix (here: the site knows no such restaurant) is a failure.
            CNN.Restaurant = "other";
            Assert.Equal("0", CNN.GetSystemStatus());
        }

        [Fact]
        public void InfoAndFreeDishAreStoredAndReadBack()
        {
            CNN.getinfo();
            Assert.Equal("Demo Kitchen", CNN.ShowName);
            // The "#" and "&" must survive the trip to the site and back, so the address is a
            // check on query encoding.
            CNN.Address = "12 Main St #4 & 6";
            CNN.Tel = "555-0199";
            CNN.FuelCharge = 2.5;
            CNN.FreeDishPara = "40";
            Assert.Equal("1", CNN.SetInfo());
            Assert.Equal("1", CNN.SetFreeDish());

            // Clearing the fields before getinfo shows that the values read back come from the
            // site and not from memory.
            CNN.Tel = "";
            CNN.FuelCharge = 0;
            CNN.FreeDishPara = "";
            CNN.getinfo();
            Assert.Equal("12 Main St #4 & 6", CNN.Address);
            Assert.Equal("555-0199", CNN.Tel);
            Assert.Equal(2.5, CNN.FuelCharge);
            Assert.Equal("40", CNN.FreeDishPara);
            Assert.Equal("Demo Kitchen", CNN.ShowName);
        }

        [Fact]
        public void AddedDishCanBeEditedAndDeleted()
        {
            // "0" is what the site answers on failure, so any other value is the new dish's
            // number.
            string id = CNN.AddMenu("11", "Hot Soup", "5", "3.25", ".", "", "", "", "", ".", "1", "");
            Assert.NotEqual("0", id);

            Assert.Equal("1", CNN.SetMenu2("update", id, "Hot Soup", "6", "3.50", ".", "", "", "", "", "hot", "1", "spicy"));
            // The extra argument is passed to a second SetMenu2 form; both forms must be accepted.
            Assert.Equal("1", CNN.SetMenu2("update", id, "Hot Soup", "6", "3.50", ".", "", "", "", "", "hot", "1", "spicy", "label"));
            Assert.Equal("1", CNN.SetMenu("delete", id, "", "", ""));
            // After the delete the same update returns "0", so the dish is gone.
            Assert.Equal("0", CNN.SetMenu2("update", id, "Hot Soup", "6", "3.50", ".", "", "", "", "", "hot", "1", ""));
        }

        [Fact]
        public void SignInAnswersWhetherTheUserMatches()
        {
            // Under Mono, System.Web's HttpUtility swaps the process's configuration system for
            // the web one, which has no appSettings; the original is put back for later tests.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The current configuration system is saved before sign-in so the finally block can
            // put it back even when an assertion fails.
            object appConfig = configSystem.GetValue(null);
            try
            {
                CNN.email = "owner@demo.example";
                CNN.password = "secret";
                // The answer is XML whose result element is 1 for matching credentials and 0
                // otherwise.
                Assert.Contains("<result>1</result>", CNN.CePlogin());
                CNN.password = "wrong";
                Assert.Contains("<result>0</result>", CNN.CePlogin());
            }
            finally
            {
                configSystem.SetValue(null, appConfig);
            }
        }

        [Fact]
        public void PrintersComeFromTheSite()
        {
            CNN.getprinters();
            // printers is a DataTable, so Select filters it by column value; the package printer
            // is the row whose ispackage is "1".
            Assert.Equal("Package", CNN.printers.Select("ispackage = '1'")[0]["printername"]);
            Assert.Equal("1", CNN.getPrtKitchenLanguage("2"));
            Assert.Equal("2", CNN.getPrtKitchenLanguage("9"));
        }
    }
}
