/*
 * Checks the text helpers used for receipts and input directly on CNN: padding and truncating,
 * counting lines, the separator line, order tags with and without Chinese, the screening of unsafe
 * characters and number parsing and formatting.
 */
using Xunit;

namespace prisatra.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ReceiptTextRules()
        {
            // rdstr pads a short string with spaces to the width and cuts a longer one down to it.
            Assert.Equal("ab   ", CNN.rdstr("ab", 5));
            Assert.Equal("abc", CNN.rdstr("abcdef", 3));

            Assert.Equal(3, CNN.strLinenum("a\nb\nc"));
            // Text without a newline counts as one line, even when it is empty.
            Assert.Equal(1, CNN.strLinenum(""));

            CNN.PrintCharLine = 10;
            // With PrintCharLine at 10, the separator line is 22 dashes.
            Assert.Equal(new string('-', 22), CNN.line2print());

            // OnlyPrintEnglish is static, so it is set back to false afterwards to keep later
            // tests unaffected.
            CNN.OnlyPrintEnglish = false;
            Assert.Equal("Delivery 外送", CNN.getOrderTag("Order 12 Delivery"));
            CNN.OnlyPrintEnglish = true;
            Assert.Equal("Delivery", CNN.getOrderTag("Order 12 Delivery"));
            CNN.OnlyPrintEnglish = false;

            // A quote or a semicolon makes a string unsafe, while letters and spaces pass.
            Assert.True(CNN.IsSafeString("Lo Mein"));
            Assert.False(CNN.IsSafeString("Joe's"));
            Assert.False(CNN.IsSafeString("x; DROP TABLE employee"));

            Assert.True(CNN.IsNumeric("12.50"));
            Assert.False(CNN.IsNumeric("12,5x"));
            Assert.Equal("12.50", CNN.StringFormat(12.5, "0.00"));
        }
    }
}
