/*
 * Abstract base for a shop's stock checker. It keeps the item URL, loads shop data when built,
 * lists province rows, builds a query URL per row and reports stock.
 */
using System;

namespace God
{
    /// <summary>
    /// 各商城库存查询的基类
    /// </summary>
    public abstract class StockStateBase
    {
        protected string Spurl;//商品链接
        protected System.Collections.ArrayList pclist;//省市列表
        protected string pphave;//有货的文字

        public StockStateBase(string url)
        {
            Spurl = url;
            // This abstract call runs the subclass override before that subclass's constructor
            // body runs.
            LoadNeedData();
        }

        protected abstract void LoadNeedData();

        public abstract System.Collections.ArrayList PcArrList { get; }

        public abstract string Get_Url(string[] strProCityId);

        public abstract bool IsHave(string url, ref string strvalue);
    }
}
