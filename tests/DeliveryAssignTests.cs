/*
 * Drives the delivery assignment screen end to end against the database. Each test starts from
 * empty order and staff tables with one driver, staff id 7, inserts its orders, opens the screen,
 * picks a business day on the calendar and a driver, then clicks controls and checks both the
 * screen and the stored WaiterID. The print test also waits for a PDF to appear and reads its text
 * back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace prisatra.Tests
{
    public class DeliveryAssignTests : IDisposable
    {
        /// <summary>
        /// The one business day that every order time and calendar pick is measured from.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 3, 3);
        frmDeliveryAssign form;

        /// <summary>
        /// Clearing both tables and adding only staff id 7 gives every test the same single driver
        /// and no leftover orders.
        /// </summary>
        public DeliveryAssignTests()
        {
            CNN.getsettinginfo();
            Db.Run("DELETE FROM employee");
            Db.Run("DELETE FROM cedeliveryassign");
            Db.Run("INSERT INTO employee (staffid, role, fname, lname) VALUES (7, 2, 'Ann', 'Lee')");
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
        }

        /// <summary>
        /// The amount is the only money value that varies; tax is always 1 and tips 2, and a
        /// WaiterID of -1 marks an order that no driver holds yet.
        /// </summary>
        static void Order(int orderId, int todaysId, int waiterId, DateTime when, double amount)
        {
            Db.Run("INSERT INTO cedeliveryassign (OrderID, TodaysID, WaiterID, PaymentMethod, Amount, Tax, tips, Orderdate, Address)"
                + " VALUES (@o, @t, @w, 'Cash', @a, 1, 2, @d, '12 Main St')",
                "@o", orderId, "@t", todaysId, "@w", waiterId, "@a", amount, "@d", when);
        }

        // Starts as Program.Main does, shows the screen and picks the test day on its calendar.
        void Open()
        {
            CNN.getsettinginfo();
            CNN.getprinters();
            form = new frmDeliveryAssign();
            form.Show();
            // Pumping the message queue lets the shown form finish loading before the calendar
            // date is set, and again afterwards so the date change is handled.
            Application.DoEvents();
            Ui.Field<MonthCalendar>(form, "mc1").SetDate(Day);
            Application.DoEvents();
        }

        /// <summary>
        /// The employee box holds one radio button per driver, named by staff id, so the key "7"
        /// finds the button for the driver with staff id 7.
        /// </summary>
        void PickDriver(int staffId)
        {
            ((RadioButton)Ui.Field<GroupBox>(form, "gbEmployee").Controls[staffId.ToString()]).PerformClick();
        }

        [Fact]
        public void TappingAnOrderAssignsItAndTappingItBelowUnassignsIt()
        {
            // An order with WaiterID -1 starts in the upper, unassigned list.
            Order(5001, 1, -1, Day.AddHours(12), 20);
            Open();
            PickDriver(7);
            Assert.Equal("Ann Lee", Ui.Field<Label>(form, "lbWaiterName").Text);

            ((Button)form.PalOrderList.Controls["5001"]).PerformClick();
            // One tap both stores the selected driver's id on the order and removes its button
            // from the upper list.
            Assert.Equal("7", Db.Column("SELECT WaiterID FROM cedeliveryassign WHERE OrderID = 5001", "WaiterID").Single());
            Assert.Null(form.PalOrderList.Controls["5001"]);

            ((Button)form.PalOrderList2.Controls["5001"]).PerformClick();
            // Tapping the same order in the lower list stores -1 again and moves the button back
            // up.
            Assert.Equal("-1", Db.Column("SELECT WaiterID FROM cedeliveryassign WHERE OrderID = 5001", "WaiterID").Single());
            Assert.NotNull(form.PalOrderList.Controls["5001"]);
            Assert.Null(form.PalOrderList2.Controls["5001"]);
        }

        [Fact]
        public void NextIsOffOnTheLastFullPage()
        {
            Open();
            // Each page is three rows of buttons, and the columns are the list width less 14,
            // divided by 138 and rounded down; a 566-pixel list gives 552 / 138 = 4 columns, so 12
            // orders per page.
            int perPage = (form.PalOrderList.Width - 14) / 138 * 3;
            // Exactly two full pages on each side, unassigned at noon and held by driver 7 at one
            // o'clock.
            for (int i = 0; i < 2 * perPage; i++)
            {
                Order(6000 + i, i, -1, Day.AddHours(12), 10);
                Order(7000 + i, i, 7, Day.AddHours(13), 10);
            }
            // The orders were inserted after the screen opened, so the calendar is moved off the
            // day and back to make the screen reload them.
            Ui.Field<MonthCalendar>(form, "mc1").SetDate(Day.AddDays(1));
            Ui.Field<MonthCalendar>(form, "mc1").SetDate(Day);
            PickDriver(7);
            Button next = Ui.Field<Button>(form, "bnNextPage");
            Button next2 = Ui.Field<Button>(form, "btNextPage");
            Assert.True(next.Enabled);
            Assert.True(next2.Enabled);

            // One click reaches the second and last page, which is full, and Next must turn off
            // there rather than offer an empty third page.
            next.PerformClick();
            next2.PerformClick();
            Assert.Equal(perPage, form.PalOrderList.Controls.Count);
            Assert.False(next.Enabled);
            Assert.False(next2.Enabled);
        }

        [Fact]
        public void PrintAssignListReportsTheBusinessDayAndPrintsIt()
        {
            // Two orders fall in the business day and one does not: 8002 at 2:00 the next morning
            // is expected in the report, 8003 at 3:00 the same morning is not, so the total is 20
            // + 15.50 = 35.50 over 2 items.
            Order(8001, 11, 7, Day.AddHours(12), 20);
            Order(8002, 12, 7, Day.AddDays(1).AddHours(2), 15.5);
            Order(8003, 13, 7, Day.AddHours(3), 99);
            // The report counts as printed once any PDF in this folder has a write time later than
            // start.
            string pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(pdfDir);
            DateTime start = DateTime.Now.AddSeconds(-1);
            Open();
            PickDriver(7);

            Ui.Field<Button>(form, "button1").PerformClick();

            string[] lines = Ui.Field<ListBox>(form, "listBox1").Items.Cast<string>().ToArray();
            Assert.Contains("Waiter: Ann Lee", lines);
            Assert.Contains(lines, l => l.StartsWith("12# Cash   15.50 2:00"));
            Assert.DoesNotContain(lines, l => l.StartsWith("13#"));
            Assert.Contains("Total:35.50 Item:2", lines);

            string pdf = null;
            // Polls every half second, up to 60 times, so the print gets about 30 seconds to
            // appear.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) > start);
            }
            Assert.NotNull(pdf);
            Thread.Sleep(1000);
            // With "-" as its output, pdftotext writes the extracted text to standard output,
            // which is read here.
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = p.StandardOutput.ReadToEnd();
            Assert.Contains("Ann Lee", text);
            Assert.Contains("Total:35.50", text);
        }

        [Fact]
        public void SixteenDriversFitInTheEmployeeBox()
        {
            for (int i = 1; i <= 16; i++)
            {
                // Ids 1 to 16 are inserted, but id 7 already exists from the constructor and is
                // skipped by INSERT IGNORE, so there are exactly 16 drivers.
                Db.Run("INSERT IGNORE INTO employee (staffid, role, fname, lname) VALUES (@id, 2, 'Driver', @l)", "@id", i, "@l", i.ToString());
            }
            Open();
            GroupBox box = Ui.Field<GroupBox>(form, "gbEmployee");
            Assert.Equal(16, box.Controls.Count);
            // Every driver button must end within the box's height, so none is cut off.
            Assert.All(box.Controls.Cast<Control>(), b => Assert.True(b.Bottom <= box.Height, b.Text + " ends at " + b.Bottom));
        }

        [Fact]
        public void ChineseLanguageGivesChineseLabels()
        {
            // The language flag is set after the settings are loaded and before the form is built,
            // and each control's text is then checked against its Chinese text.
            CNN.getsettinginfo();
            CNN.ChineseLanguage = true;
            form = new frmDeliveryAssign();
            form.Show();
            Assert.Equal("员工列表", Ui.Field<GroupBox>(form, "gbEmployee").Text);
            Assert.Equal("请选择送餐员 !", Ui.Field<Label>(form, "lbWaiterName").Text);
            Assert.Equal("打印分配单", Ui.Field<Button>(form, "button1").Text);
        }
    }
}
