/*
 * Builds the query window: a URL box, a shop list, 查询 and 停止 buttons, a status label and a result
 * list. Each 查询 click stops the previous ThreadKC, clears the list and starts a new ThreadKC. Its
 * events write to the label and add rows to the list.
 */
using System;
using System.Windows.Forms;

namespace God
{
    /// <summary>
    /// 主窗口：输入商品链接，选择商城，查询各省库存
    /// </summary>
    public class MainForm : Form
    {
        private TextBox txtUrl = new TextBox { Name = "txtUrl", Width = 420 };
        private ComboBox cboMall = new ComboBox { Name = "cboMall", DropDownStyle = ComboBoxStyle.DropDownList };
        private Button btnQuery = new Button { Name = "btnQuery", Text = "查询" };
        private Button btnStop = new Button { Name = "btnStop", Text = "停止" };
        private Label lblLoad = new Label { Name = "lblLoad", AutoSize = true };
        private ListBox lstItem = new ListBox { Name = "lstItem", Dock = DockStyle.Fill };
        private ThreadKC kc;

        public MainForm()
        {
            Text = "库存查询";
            Width = 760;
            cboMall.Items.AddRange(new object[] { "京东", "苏宁" });
            cboMall.SelectedIndex = 0;
            btnQuery.Click += btnQuery_Click;
            // Before the first query kc is null, so 停止 does nothing.
            btnStop.Click += (s, e) => { if (kc != null) kc.Stop(); };
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { txtUrl, cboMall, btnQuery, btnStop, lblLoad });
            // The Fill list is added before the Top panel because docking lays out the last added
            // control first, so the list gets the space left below the panel.
            Controls.Add(lstItem);
            Controls.Add(top);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The old worker is asked to cancel before the list is cleared for the new query.
            if (kc != null)
                kc.Stop();
            lstItem.Items.Clear();
            // Index 0 is 京东, as filled in by the constructor. Any other index maps to SN.
            kc = new ThreadKC(this, txtUrl.Text, cboMall.SelectedIndex == 0 ? MallType.JD : MallType.SN);
            // Both handlers cast the args to ThreadEventArgs and use only Text.
            kc.ShowLoadEvent += (s, a) => lblLoad.Text = ((ThreadEventArgs)a).Text;
            kc.ItemAddEvent += (s, a) => lstItem.Items.Add(((ThreadEventArgs)a).Text);
            kc.Start();
        }
    }
}
