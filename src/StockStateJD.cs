/*
 * Checks one store's product availability for each province in a fixed table. The constructor
 * reads a product key from the page at Spurl into spid. LoadNeedData fills the province table and
 * the in-stock words. Get_Url joins one table row with spid into a stock-query URL, and IsHave
 * fetches that URL and tests the returned state name against the in-stock words. Get_SP_Id must
 * have run before Get_Url, since spid is part of every query.
 */
using System;
using System.Text;
using HtmlAgilityPack;

namespace God
{
    /// <summary>
    ///京东
    /// </summary>
    public class StockStateJD : StockStateBase
    {
        /// <summary>
        /// Product key read from the page; it stays empty until Get_SP_Id runs, and Get_Url embeds
        /// whatever it holds.
        /// </summary>
        private string spid = string.Empty;
        /// <summary>
        /// Each new instance fetches the product page once, before any stock query is built.
        /// </summary>
        public StockStateJD(string url)
            : base(url)
        {
            Get_SP_Id();

        }

        protected override void LoadNeedData()
        {
            // Each row is a name followed by two ids; Get_Url sends index 1 as provinceid and
            // index 2 as cityid, so every row needs at least three entries.
            pclist = new System.Collections.ArrayList()
            {
                new string[]{ "北京", "1", "72" },
                new string[]{ "上海", "2", "2813" },
                new string[]{ "天津", "3", "51035" },
                new string[]{ "重庆", "4", "113" },
                new string[]{ "河北", "5", "142" },
                new string[]{ "山西", "6", "303" },
                new string[]{ "河南", "7", "412" },
                new string[]{ "辽宁", "8", "560" },
                new string[]{ "吉林", "9", "639" },
                new string[]{ "黑龙江", "10", "727" },
                new string[]{ "内蒙古", "11", "799" },
                new string[]{ "江苏", "12", "904" },
                new string[]{ "山东", "13", "2009" },
                new string[]{ "安徽", "14", "1151" },
                new string[]{ "浙江", "15", "1158" },
                new string[]{ "福建", "16", "1303" },
                new string[]{ "湖北", "17", "1432" },
                new string[]{ "湖南", "18", "1482" },
                new string[]{ "广东", "19", "1601" },
                new string[]{ "广西", "20", "3168" },
                new string[]{ "江西", "21", "1827" },
                new string[]{ "四川", "22", "1930" },
                new string[]{ "海南", "23", "3690" },
                new string[]{ "贵州", "24", "2144" },
                new string[]{ "云南", "25", "4108" },
                new string[]{ "西藏", "26", "3970" },
                new string[]{ "陕西", "27", "2428" },
                new string[]{ "甘肃", "28", "2525" },
                new string[]{ "青海", "29", "2580" },
                new string[]{ "宁夏", "30", "2628" },
                new string[]{ "新疆", "31", "4110" },
                new string[]{ "台湾", "32", "2768" },
                new string[]{ "香港", "42", "2754" },
                new string[]{ "澳门", "43", "2770" },
                new string[]{ "钓鱼岛", "84", "1310" },
            };
            // Read with IndexOf, not as a regular expression: a state name counts as in stock when
            // it occurs anywhere in this string, e.g. "现货" is found at index 3, while "无货" gives
            // -1.
            pphave = "有货|现货|预订";
        }

        public override System.Collections.ArrayList PcArrList
        {
            get
            {
                return pclist;
            }
        }

        public override string Get_Url(string[] strProCityId)
        {
            return string.Format("http://st.3.cn/gds.html?skuid={0}&provinceid={1}&cityid={2}&isNew=1", spid, strProCityId[1], strProCityId[2]);
        }

        //检测是否有货
        public override bool IsHave(string url, ref string strvalue)
        {
            bool blret = false;
            // Takes the StockStateName value from the response; strvalue is returned through ref
            // so the caller gets the raw state even when the result is false.
            string htmlret = HttpHelper.FastGetHtml2(url, Encoding.UTF8);
            string pp = "StockStateName\":\"(.*?)\""; //正则表达式
            strvalue = RegexHelper.GetRegValue(htmlret, pp); //需要得到的关键字
            // An empty value stays false, because IndexOf of an empty string returns 0 and would
            // otherwise report stock.
            if (!string.IsNullOrEmpty(strvalue))
                blret = pphave.IndexOf(strvalue) > -1;
            return blret;
        }


        private void Get_SP_Id()
        {
            string htmlret = HttpHelper.FastGetHtml2(Spurl, Encoding.UTF8);
            // The key may appear quoted or bare, and its value in single or double quotes; the
            // lazy capture stops at the first closing quote.
            string pp = "skuidkey\"?:[\"']+(.*?)[\"']+";
            spid = RegexHelper.GetRegValue(htmlret, pp);

        }

    }
}
