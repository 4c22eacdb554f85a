/*
 * Checks a second store's product availability per province, using a table like the other checker
 * but with no pre-fetched product key. Get_Url hands off to ShowSaleStatus, which tells two page
 * types apart by whether Spurl contains "ju.suning". For those pages it puts the province id into
 * a "[city]" placeholder. Otherwise it takes a product number from the URL, makes one HTTP request
 * to read three delivery values, and builds a delivery-info URL. IsHave fetches the built URL,
 * parses it by the same page-type test, and checks the resulting stock word against pphave.
 */
using System;
using System.Text;

//苏宁
namespace God
{
    public class StockStateSN : StockStateBase
    {
        public StockStateSN(string url)
            : base(url)
        {

        }
        protected override void LoadNeedData()
        {
            // Rows are name, id, id; case 1 of ShowSaleStatus uses both ids, while case 2 uses
            // only index 1.
            pclist = new System.Collections.ArrayList()
            {
                new string[]{ "北京", "9017", "10106" },
                new string[]{ "上海","9264","12113"},
                new string[]{ "天津","9281","12250"},
                new string[]{ "重庆","9325","12583"},
                new string[]{ "河北","9095","10638"},
                new string[]{ "山西","9245","11907"},
                new string[]{ "河南","9106","10802"},
                new string[]{ "辽宁","9197","100314"},
                new string[]{ "吉林","9164","11305"},
                new string[]{ "黑龙江","9122","10951"},
                new string[]{ "内蒙古","9211","11660"},
                new string[]{ "江苏","9173","11365"},
                new string[]{ "山东","9227","11755"},
                new string[]{ "安徽","9001","10008"},
                new string[]{ "浙江","9315","12499"},
                new string[]{ "福建","9018","10124"},
                new string[]{ "湖北","9135","11082"},
                new string[]{ "湖南","9151","11192"},
                new string[]{ "广东","9041","10274"},
                new string[]{ "广西","9063","10405"},
                new string[]{ "江西","9188","11480"},
                new string[]{ "四川","9265","12132"},
                new string[]{ "海南","9085","10598"},
                new string[]{ "贵州","9076","10510"},
                new string[]{ "云南","9301","12385"},
                new string[]{ "西藏","8999","100138"},
                new string[]{ "陕西","9254","12006"},
                new string[]{ "甘肃","9028","10216"},
                new string[]{ "青海","9219","11712"},
                new string[]{ "宁夏","9326","12623"},
                new string[]{ "新疆","9289","12304"},
            };
            // Matched by substring through IndexOf, so "有货" yields true and "无货" yields false.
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
            // For ordinary product pages this makes an HTTP request, so building each URL costs a
            // round trip.
            return ShowSaleStatus(Spurl, strProCityId);
        }


        //检测是否有货
        public override bool IsHave(string url, ref string strvalue)
        {
            bool blret = false;
            string htmlret = HttpHelper.FastGetHtml2(url, Encoding.UTF8);
            string pp = "inventoryText\":[\\s\\S]*?\"(.*?)\""; //正则表达式
            // Uses the same marker as ShowSaleStatus, since both URLs come from Spurl and each
            // page type returns a differently shaped body.
            if (url.IndexOf("ju.suning") > -1)
            {
                pp= "status\":(.*?),"; //正则表达式
                strvalue = RegexHelper.GetRegValue(htmlret, pp); //需要得到的关键字
                // Maps the status onto the stock words so the shared check below works: "1"
                // becomes "有货" and passes, and any other value becomes "无货" and fails.
                strvalue = strvalue == "1" ? "有货" : "无货";
            }
            else
            {
                strvalue = RegexHelper.GetRegValue(htmlret, pp); //需要得到的关键字
            }

            // Empty values stay false, since IndexOf of an empty string returns 0.
            if (!string.IsNullOrEmpty(strvalue))
                blret = pphave.IndexOf(strvalue) > -1;
            return blret;
        }


        private string ShowSaleStatus(string urlsss,string[] citys)
        {

            // 1 selects the ordinary product page, 2 the page whose URL holds a "[city]"
            // placeholder.
            int sitejudgement = 1;
            if (urlsss.IndexOf("ju.suning") > -1)
            {
                sitejudgement = 2;
            }

            string urlret = null;

            switch (sitejudgement)
            {
                case 1:
                    // The lazy capture starts at the first slash and ends before the first
                    // character followed by "ht"; keeping only the text after its last slash
                    // leaves the final path segment, e.g. a URL ending in "/0070/12345.html"
                    // yields "12345".
                    string spo = RegexHelper.GetRegValue(urlsss, "/(.*?).ht");
                    spo = spo.Substring(spo.LastIndexOf('/') + 1);

                    // The number is padded with nine zeros and both ids of the row are inserted;
                    // the reply is read as text for three fields.
                    string url1 = string.Format("http://www.suning.com/webapp/wcs/stores/ItemPrice/000000000{0}__{1}_{2}_1.html?callback=showSaleStatus", spo, citys[1], citys[2]);
                    string retmsg = HttpHelper.FastGetHtml(url1);
                    string ownerPlace = RegexHelper.GetRegValue(retmsg, "ownerPlace\":\"(.*?)\"");
                    string sendAvalidTime = RegexHelper.GetRegValue(retmsg, "sendAvalidTime\":(.*?),");
                    string invStatus = RegexHelper.GetRegValue(retmsg, "invStatus\":\"(.*?)\"");
                    // The three values are placed into the delivery URL as read; IsHave later
                    // fetches this URL and reads its inventoryText.
                    urlret = string.Format("http://www.suning.com/emall/ship_0_0_000000000{0}_0_{1}_{2}_0_0_{3}__0_0_{4}_{5}_showDeliveryInfo_.html?callback=showDeliveryInfo", spo, citys[1], citys[2], ownerPlace, sendAvalidTime, invStatus);
                    break;
                case 2:
                    // Only the first id of the row is used; the second is ignored for this page
                    // type.
                    urlret = urlsss.Replace("[city]", citys[1]);
                    break;
                default:
                    break;
            }

            return urlret;
        }

    }
}
