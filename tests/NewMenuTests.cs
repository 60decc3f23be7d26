/*
 * Runs the dish-adding dialog the way the "newmenu" start does: section "Dinner" and a category
 * string such as "11 Soup", then a dish name, price 6.75 and a click on Add. Each test reads the
 * dialog's message label, and some also check what reached the ordering site, either by asking the
 * site for the next dish number or by catching the request on a local listener.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace prisatra.Tests
{
    public class NewMenuTests : IDisposable
    {
        newMenu form;

        public NewMenuTests()
        {
            CNN.getsettinginfo();
        }

        public void Dispose()
        {
            // Every test calls Add, which sets form, so form is never null here.
            form.Dispose();
        }

        // Opens the dialog as `start.sh newmenu <section> <categories>` does, types a dish and clicks Add.
        string Add(string categories, string dish)
        {
            form = new newMenu("Dinner", categories);
            form.Show();
            Ui.Field<TextBox>(form, "textBox7").Text = dish;
            Ui.Field<TextBox>(form, "textBox8").Text = "6.75";
            Ui.Field<Button>(form, "button5").PerformClick();
            return Ui.Field<Label>(form, "lbMessage").Text;
        }

        [Fact]
        public void AddedDishIsHeldByTheSite()
        {
            Assert.Equal("Add Sucess!", Add("11 Soup", "Egg Drop Soup"));

            // The site numbers new dishes one after another, so the dialog's dish is just before this one.
            int next = int.Parse(CNN.AddMenu("11", "Probe", "0", "1", ".", "", "", "", "", ".", "1", ""));
            Assert.Equal("1", CNN.SetMenu2("update", (next - 1).ToString(), "Egg Drop Soup", "0", "7.00", ".", "", "", "", "", ".", "1", ""));
        }

        [Fact]
        public void DishTextReachesTheSiteWhole()
        {
            // A site on another local port records the query that the dialog sends.
            HttpListener site = new HttpListener();
            // The listener answers exactly one request on its own thread, records that request's
            // query string, and replies with a fixed body that the dialog reports as a success.
            site.Prefixes.Add("http://127.0.0.1:8766/");
            site.Start();
            NameValueCollection sent = null;
            Thread answer = new Thread(() =>
            {
                HttpListenerContext call = site.GetContext();
                sent = call.Request.QueryString;
                byte[] body = Encoding.UTF8.GetBytes("orders1.example7");
                call.Response.OutputStream.Write(body, 0, body.Length);
                call.Response.Close();
            });
            answer.Start();
            // CNN.website is static, so from here on the dialog sends its request to the local
            // listener.
            CNN.website = "http://127.0.0.1:8766";

            Assert.Equal("Add Sucess!", Add("11 Soup", "Combo #2 + Roll"));
            // Join waits for the single request to be answered, so sent has been set before it is
            // read.
            answer.Join();
            site.Stop();
            // The "#" and "+" in the name must come through unchanged, which needs the dialog to
            // encode the query.
            Assert.Equal("Combo #2 + Roll", sent["menuname"]);
            Assert.Equal("6.75", sent["price"]);
        }

        [Fact]
        public void UnknownCategoryFails()
        {
            // Category 99 is not known to the site, so the add fails.
            Assert.Equal("Add Fail!", Add("99 Nothing", "Ghost Dish"));
        }

        [Fact]
        public void LabelFlagIsShownAndSent()
        {
            // With label printing on, the dialog shows its print-label checkbox.
            CNN.IsPrintLabel = true;
            Assert.Equal("Add Sucess!", Add("12 Noodles", "Labelled Noodles"));
            Assert.True(Ui.Field<CheckBox>(form, "chPrtLabel").Visible);
        }

        [Fact]
        public void ChineseLanguageGivesChineseLabels()
        {
            CNN.ChineseLanguage = true;
            // The Chinese failure message is checked with a bare category "99", which the site
            // does not know.
            Assert.Equal("加菜失败!", Add("99", "Ghost Dish"));
            Assert.Equal("餐部：", Ui.Field<Label>(form, "label3").Text);
            Assert.Equal("增加", Ui.Field<Button>(form, "button5").Text);
        }
    }
}
