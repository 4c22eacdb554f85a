/*
 * Picks the stock checker for a shop. MallType.JD gets StockStateJD and any other value gets
 * StockStateSN, each built from the item URL.
 */
using System;

namespace God
{
    /// <summary>
    /// 按商城创建库存查询类
    /// </summary>
    public class KCContext
    {
        public StockStateBase Ssb { get; private set; }

        public KCContext(MallType mt, string url)
        {
            Ssb = mt == MallType.JD ? (StockStateBase)new StockStateJD(url) : new StockStateSN(url);
        }
    }
}
