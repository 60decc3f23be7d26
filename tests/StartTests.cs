/*
 * Tests run one at a time because they all share the database tables and CNN's static fields. This
 * test checks the start-up load: it drops the assignment table and stores a single driver, and
 * loading the settings must create the table again with its Address column and load the staff
 * table keyed by staff id.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace prisatra.Tests
{
    public class StartTests
    {
        [Fact]
        public void SettingsCreateTheAssignTableAndLoadTheStaff()
        {
            // Dropping the table first means that only loading the settings can have made it exist
            // again.
            Db.Run("DROP TABLE IF EXISTS cedeliveryassign");
            Db.Run("DELETE FROM employee");
            Db.Run("INSERT INTO employee (staffid, role, fname, lname) VALUES (@id, 2, @f, @l)", "@id", 7, "@f", "Ann", "@l", "Lee");

            CNN.getsettinginfo();

            Assert.Equal("demo", CNN.Restaurant);
            Assert.Contains("Address", Db.Column("show columns from cedeliveryassign", "Field"));
            // Rows.Find looks a row up by primary key, so the staff table must be keyed on staffid
            // for this to find driver 7.
            Assert.Equal("Ann", CNN.emdatatable.Rows.Find(7)["fname"]);
        }
    }
}
