/*
 * Scrapes a paged listing in the embedded browser. After an initial pause, each loop pass reads
 * item elements by XPaths that come from configuration or built-in defaults, and adds each unseen
 * item to Session.Targets as a LeadTarget until Session.TargetLimit is reached. It then clicks a
 * next-page element and repeats. Session.Targets and Session.Page carry state across passes, and
 * the step counter lets the final catch report where a failure happened.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Obsalin
{
    /// <inheritdoc cref="Obsalin.FrmWithCallBack" />
    public partial class FrmMykhmercarCom : FrmWithCallBack
    {
        #region Main Methods

        /// <inheritdoc />
        protected override async Task SimpleScrapeProcess()
        {
            // step holds the last stage reached, and the catch block logs it. A failure during the
            // first delay reports 0.
            var step = 0;
            // One DataList is reused for every element. Its Name and Url are overwritten before
            // each LeadTarget is built from their values.
            var dataList = new DataList();
            try
            {
                await Task.Delay(5000);
                while (true)
                {
                    step = 2;
                    // In development mode, three code entries are registered under 201 on every
                    // page pass, before the XPath lookups below.
                    if (IsDevelopment)
                    {
                        App.IsiListKode(ToolId, 201, global::Module1.SERT("", 1074877120), global::Module1.SERT("", 272670807));
                        App.IsiListKode(ToolId, 201, global::Module1.SERT("ﯕﯷﯦﯞﯻﯡﯦ﯍ﯜﯿ﯂ﯠﯽﯶﯧﯹ", 581499794), global::Module1.SERT("", 2078862051));
                        App.IsiListKode(ToolId, 201, global::Module1.SERT("", 933280367), global::Module1.SERT("", 1931321987));
                    }

                    // Each XPath comes from ProsesCode for this tool. A null or empty result falls
                    // back to a built-in default.
                    var productIdXPath = App.ProsesCode(ToolId, global::Module1.SERT("ǋǩǸǀǥǿǸǓǀǥǿǸǅǸǩǡ", 550109580));
                    if (productIdXPath.IsNullOrEmpty())
                        productIdXPath = global::Module1.SERT("", 43865743);
                    var productNameXPath = App.ProsesCode(ToolId, global::Module1.SERT("", 2113108076));
                    if (productNameXPath.IsNullOrEmpty())
                        productNameXPath = global::Module1.SERT("", 1243984526);
                    var nextPageXPath = App.ProsesCode(ToolId, global::Module1.SERT("", 523601962));
                    if (nextPageXPath.IsNullOrEmpty())
                        nextPageXPath = global::Module1.SERT("", 587557207);

                    step = 3;
                    // Finding no item elements ends the whole scrape through StopScrape, not just
                    // this loop.
                    var finds = await WebView2Helper.FindElementsSafe(Driver, productIdXPath, true);
                    if (finds.Length == 0)
                    {
                        AddLog(global::Module1.SERT("", 369340049), global::Module1.SERT("ㅁㅦㅮㅧ", 651178248), true);
                        StopScrape();
                        return;
                    }

                    const int waitTime = 1000;
                    await Task.Delay(waitTime);
                    step = 4;
                    foreach (var element in finds)
                    {
                        var elementNames = await WebView2Helper.FindElementsSafe(element, productNameXPath, true);
                        // One item without a name element returns from the method without calling
                        // StopScrape, unlike the empty-page case above.
                        if (elementNames.IsNullOrEmpty())
                        {
                            AddLog(global::Module1.SERT("", 1363365801), global::Module1.SERT("︽\uFE1A︒\uFE1B", 825818740), true);
                            return;
                        }

                        // Items past the limit are skipped, but the loop still walks the remaining
                        // elements.
                        if (Session.Targets.Count < Session.TargetLimit)
                        {
                            await element.EvaluateFunctionAsync(global::Module1.SERT("⼪⽯⽲⽱⽯⼪⽡⼼⼬⼽⼠⼣⼣⼆⼡⼻⼠⼙⼦⼪⼸⽧⽦", 439758671));
                            await Task.Delay(50);
                            dataList.Name = await elementNames[0].GetAttributeAsync(global::Module1.SERT("뺍뺐뺍뺕뺜", 220315385));
                            dataList.Url = await element.GetAttributeAsync(global::Module1.SERT("掺掠掷掴", 16475090));
                            step = 7;
                            // The external id is the last segment after one marker is removed from
                            // the end and the URL is split on another. It is taken from the raw
                            // attribute before the URL is made absolute.
                            var extId = dataList.Url.ReplaceLast(global::Module1.SERT("龸", 1084661655), "")
                                .Split(global::Module1.SERT("♂", 209593965), StringSplitOptions.None).Last();
                            step = 8;
                            // Ids already present, from this page or earlier ones, are not added
                            // again.
                            if (Session.Targets.Where(x => x.ExtId == extId).Count() == 0)
                            {
                                // URLs without the absolute prefix get UrlUtama prepended, with an
                                // extra string inserted only when the value lacks the second
                                // prefix.
                                if (!dataList.Url.StartsWith(global::Module1.SERT("", 492112788)))
                                {
                                    if (dataList.Url.StartsWith(global::Module1.SERT("舎", 2115273249)))
                                        dataList.Url = UrlUtama + dataList.Url;
                                    else
                                        dataList.Url = UrlUtama + global::Module1.SERT("歙", 1696885622) + dataList.Url;
                                }

                                Session.Targets.Add(new LeadTarget(extId, dataList.Name, dataList.Url, ToolCode, Session.SearchKeyword));
                            }
                        }
                    }

                    step = 9;
                    if (Session.IsDebug)
                    {
                        AddLog(string.Format(global::Module1.SERT("ᑛᑪᑬᑮᐫᑰᐻᑶᐫᐦᐫᑰᐺᑶᐫᑮᑧᑮᑦᑮᑥᑿᑸᐫᐦᐫᑚᑾᑮᑾᑮᐫᑰᐹᑶᐫᑯᑪᑿᑪ", 950932491), Session.Page, finds.Length, Session.Targets.Count),
                            global::Module1.SERT("屡屆屎屇", 1407147048), true);
                    }

                    step = 11;
                    // Paging stops once enough targets exist, even when a next-page element is
                    // present.
                    if (Session.Targets.Count >= Session.TargetLimit)
                        break;

                    step = 12;
                    var nextPage = await WebView2Helper.FindElementSafe(Driver, nextPageXPath, true);
                    if (nextPage != null)
                    {
                        await nextPage.EvaluateFunctionAsync(global::Module1.SERT("", 586136614));
                        // The wait after a click is waitTime * 5, which is 5000 ms, before the
                        // page counter advances.
                        await Task.Delay(waitTime * 5);
                        AddLog(global::Module1.SERT("", 797145740), global::Module1.SERT("馬馋馃馊", 22976997), true);
                        Session.Page++;
                    }
                    else
                    {
                        // A missing next-page element is treated as the end of the results.
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.LimitResults, global::Module1.SERT("⍫⍌⍄⍍", 926163746), true);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the scrape with one log line holding the last step and the
                // message. Targets added before it stay in Session.Targets.
                AddLog(string.Format(global::Module1.SERT("꣏꣭꣼꣄꣡ꣻ꣼ꢨꣳꢸꣵꢨꢲꢨꣳꢹꣵ", 451389576), step, e.Message),
                    global::Module1.SERT("矞矩矩矴矩", 381974427), true);
            }
        }

        #endregion
    }
}
