/*
 * Runs a stock query on a background thread: it gets a stock checker for the given mall type and
 * address, walks its list of entries and asks whether each one has stock. Each hit is raised
 * through ItemAddEvent, and progress text is raised through ShowLoadEvent, both passed to ToTarget
 * with the synchronizing target. Once the token in cts reports cancellation, the loop stops and no
 * further progress text is raised.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace God
{
    /// <summary>
    /// 查询库存的类
    /// </summary>
    public class ThreadKC : ThreadBase
    {  
        private string url;//链接
        private MallType malltype;//来源的几种

        public ThreadKC(ISynchronizeInvoke target, string straddress, MallType mt)
            : base(target)
        {
            this.url = straddress;
            this.malltype = mt;
        }

        protected override void ThreadWork()
        {
            int i = 0;    //初始化
            int j = 0;//有库存数据                
            int k = 0;//无库存数据
            IsCanShowLoad("查询中...|0/0");

            // KCContext picks the checker from malltype and url; everything below uses only its
            // PcArrList, Get_Url and IsHave.
            StockStateBase ssb = new KCContext(malltype, url).Ssb;
            string loadText = string.Empty;
            foreach (string[] pcArr in ssb.PcArrList)
            {               
                //若是取消查询，就退出循环
                if (cts.Token.IsCancellationRequested)
                {
                    // Leaving the loop skips all remaining checks; the final summary call below
                    // still runs, but IsCanShowLoad drops it once cancelled.
                    break;
                }
                // IsHave fills loadText by ref, and that text is only read when it returns true.
                if (ssb.IsHave(ssb.Get_Url(pcArr), ref loadText))
                {
                    j++; 
                    string itemAddText = string.Format("{0}:{1}", pcArr[0],loadText);
                                      
                    TouchOffAdd(this, itemAddText, pcArr[0]);                   
                }
                else
                {
                    k++;
                }
                // i counts every checked entry, so after each pass i equals j plus k.
                i++;
                // Progress text is "total->done|in/out", e.g. 10 provinces after 3 checked with 1
                // in stock gives "10->3|1/2".
                IsCanShowLoad(string.Format("{0}->{1}|{2}/{3}", ssb.PcArrList.Count, i, j, k));
            }

            //完成委托
            IsCanShowLoad(string.Format("查询完毕|{0}/{1}", j, k));
        }

        private void IsCanShowLoad(string format)
        {
            // This check suppresses every progress message after cancellation, including the
            // "查询完毕" summary.
            if (!cts.Token.IsCancellationRequested)
            {
                this.OnShowLoad(this, format);
            }
        }

        #region ShowLoad显示启动或退出委托函数
        public event EventHandler ShowLoadEvent;

        //显示Load界面        
        public void OnShowLoad(object sender, string loadtext)
        {
            this.ToTarget(this.ShowLoadEvent,
                sender,
                new ThreadEventArgs(m_action, loadtext));
        }        
        #endregion

        #region 添加一条有库存的商品
        public event EventHandler ItemAddEvent;

        //添加一条有库存的商品处理
        public void TouchOffAdd(object sender, string addText,string sheng)
        {
            // The province name is passed separately so the handler can use it without parsing
            // addText.
            this.ToTarget(this.ItemAddEvent,
                sender,
                new ThreadEventArgs(m_action, addText,sheng));
        }
        #endregion      
      
    }
}
