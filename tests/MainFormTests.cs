/*
 * Drives MainForm as a user would: set the URL and shop, click 查询, then pump messages until the
 * label starts with 查询完毕 or time runs out. Then it compares the label and rows. The Theory covers
 * one JD and two Suning addresses. The Fact checks that 停止 after the first row keeps only that row
 * and never shows the finish text.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace God.Tests
{
    // One test a job, through the main window as a person uses it, against stubs/shops.py.
    public class MainFormTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls, since the inputs sit in the top panel. A missing name
            // throws on index 0.
            return (T)form.Controls.Find(name, true)[0];
        }

        // Fills in the address and the shop, then clicks 查询.
        static MainForm Query(string shop, string url)
        {
            MainForm form = new MainForm();
            // Showing the form creates its handle, which cross-thread Invoke needs.
            form.Show();
            Find<TextBox>(form, "txtUrl").Text = url;
            Find<ComboBox>(form, "cboMall").SelectedItem = shop;
            Find<Button>(form, "btnQuery").PerformClick();
            return form;
        }

        static void Pump(Func<bool> done, int seconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // DoEvents runs the worker's pending Invoke calls. Without it they would wait forever,
            // because this thread is the UI thread.
            while (!done() && sw.Elapsed.TotalSeconds < seconds)
                Application.DoEvents();
        }

        static bool Finished(MainForm form)
        {
            return Find<Label>(form, "lblLoad").Text.StartsWith("查询完毕");
        }

        static string[] Rows(MainForm form)
        {
            return Find<ListBox>(form, "lstItem").Items.Cast<string>().ToArray();
        }

        [Theory]
        [InlineData("京东", "http://item.jd.com/100200.html", "北京:现货|广东:有货|澳门:预订", "查询完毕|3/32")]
        [InlineData("苏宁", "http://product.suning.com/123456789.html", "北京:有货|广东:现货", "查询完毕|2/29")]
        [InlineData("苏宁", "http://ju.suning.com/88001_[city].html", "上海:有货|江苏:有货", "查询完毕|2/29")]
        public void QueryListsTheProvincesInStock(string shop, string url, string rows, string load)
        {
            MainForm form = Query(shop, url);
            Pump(() => Finished(form), 60);
            Assert.Equal(load, Find<Label>(form, "lblLoad").Text);
            Assert.Equal(rows.Split('|'), Rows(form));
        }

        [Fact]
        public void StopEndsTheQuery()
        {
            MainForm form = Query("京东", "http://item.jd.com/100200.html");
            Pump(() => Rows(form).Length > 0, 60);
            Find<Button>(form, "btnStop").PerformClick();
            // The short wait is meant to time out, because after 停止 the label should not reach
            // 查询完毕.
            Pump(() => Finished(form), 3);
            Assert.Equal(new[] { "北京:现货" }, Rows(form));
            Assert.False(Finished(form));
        }
    }
}
