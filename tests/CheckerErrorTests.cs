/*
 * Checks that each checker reports out of stock for every province row when the stub has no usable
 * item data. JD must also clear strvalue, and Suning must get a response without inventoryText.
 */
using Xunit;

namespace God.Tests
{
    // Error paths of the checkers, against stubs/shops.py.
    public class CheckerErrorTests
    {
        [Fact]
        public void JdPageWithoutSkuidkeyIsOutOfStockEverywhere()
        {
            StockStateBase ssb = new KCContext(MallType.JD, "http://item.jd.com/404404.html").Ssb;
            foreach (string[] row in ssb.PcArrList)
            {
                // Seeded non-empty so the assertion proves IsHave clears it.
                string v = "x";
                Assert.False(ssb.IsHave(ssb.Get_Url(row), ref v));
                Assert.Equal("", v);
            }
        }

        [Fact]
        public void SuningItemNotCataloguedIsOutOfStock()
        {
            StockStateBase ssb = new KCContext(MallType.SN, "http://product.suning.com/404404.html").Ssb;
            foreach (string[] row in ssb.PcArrList)
            {
                string url = ssb.Get_Url(row), v = null;
                // Confirms the stub response itself lacks inventoryText before IsHave is asked.
                Assert.DoesNotContain("inventoryText", HttpHelper.FastGetHtml(url));
                Assert.False(ssb.IsHave(url, ref v));
            }
        }
    }
}
