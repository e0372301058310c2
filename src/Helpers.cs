/*
 * Gathers small helpers used across the tool forms: lookup tables and debug output, interface
 * texts, string and RSA extensions, and XPath queries on PuppeteerSharp pages that give empty
 * results instead of throwing. It also has a depth-first tree walk and a ListView that mirrors its
 * rows as text. Only App's static members and CT.Current hold shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using PuppeteerSharp;
using Sunny.UI;

namespace Obsalin
{
    public static class App
    {
        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>();

        public static List<Form> TranslateForms { get; } = new List<Form>();

        /// <summary>
        /// Writes "source: message" to standard error.
        /// </summary>
        public static void Debug(string message, string source) => Console.Error.WriteLine(source + ": " + message);

        /// <summary>
        /// The key is the tool id and the name joined with |, so tool 5 and name x give 5|x. A
        /// later call with the same pair overwrites the value, and the type argument is not stored.
        /// </summary>
        public static void IsiListKode(int toolId, int type, string name, string value) => Codes[toolId + "|" + name] = value;

        /// <summary>
        /// Gives an empty string, not null, when the pair was never stored.
        /// </summary>
        public static string ProsesCode(int toolId, string name) => Codes.TryGetValue(toolId + "|" + name, out var value) ? value : "";
    }

    /// <summary>Interface texts.</summary>
    public class CT : BaseConfig<CT>
    {
        /// <summary>
        /// The defaults are in English, and one shared instance is reached through CT.Current.
        /// </summary>
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only results with a phone";
        public string Interval { get; set; } = "Interval";
        public string GetList { get; set; } = "Get list";
        public string NextPage { get; set; } = "Next page";
        public string GetDetail { get; set; } = "Get detail";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs";
        public string ResetDefault { get; set; } = "Reset to default";
        public string PhoneInitial { get; set; } = "phone prefixes";
        public string LimitResults { get; set; } = "Limit results";
        public string SelectListBeforeStart { get; set; } = "Select a list before starting.";
        public string Starting { get; set; } = "Starting...";
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
    }

    public class LeadTarget
    {
        public LeadTarget(string extId, string name, string url, string toolCode, string searchKeyword)
        {
            ExtId = extId;
            Name = name;
            Url = url;
            ToolCode = toolCode;
            SearchKeyword = searchKeyword;
        }

        public string ExtId { get; }
        public string Name { get; }
        public string Url { get; }
        public string ToolCode { get; }
        public string SearchKeyword { get; }
    }

    public class IndonetworkUserImages { }

    public class IndonetworkShowroomAddress { }

    public static class StringHelper
    {
        /// <summary>
        /// Returns the text between the first start and the first end after it, so a[b]c with [ and
        /// ] gives b. It is empty when either marker is missing.
        /// </summary>
        public static string GetBetween(string text, string start, string end)
        {
            var from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            var to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        /// <summary>
        /// Clamps to the string, so abc.Left(5) is abc, while a negative length throws.
        /// </summary>
        public static string Left(this string text, int length) => text.Substring(0, Math.Min(length, text.Length));

        /// <summary>
        /// abc.Right(2) is bc, and a length past the start returns the whole string.
        /// </summary>
        public static string Right(this string text, int length) => text.Substring(Math.Max(0, text.Length - length));

        /// <summary>
        /// Only the last match changes, so removing the last comma of a,b, gives a,b. Text without
        /// the match comes back as it was.
        /// </summary>
        public static string ReplaceLast(this string text, string find, string replace)
        {
            var index = text.LastIndexOf(find, StringComparison.Ordinal);
            return index < 0 ? text : text.Remove(index, find.Length).Insert(index, replace);
        }

        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>
        /// Treats null as empty, so it can be called on a null array.
        /// </summary>
        public static bool IsNullOrEmpty(this Array items) => items == null || items.Length == 0;

        public static string[] Split(this string text, string separator, StringSplitOptions options) => text.Split(new[] { separator }, options);

        /// <summary>
        /// OAEP padding makes each result differ for the same text, and only the key pair in the
        /// same container can decrypt it. The key size limits how much text fits in one call.
        /// </summary>
        public static string EncryptRSA(this string text, string key)
        {
            using (var rsa = Rsa(key))
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
        }

        public static string DecryptRSA(this string text, string key)
        {
            using (var rsa = Rsa(key))
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
        }

        /// <summary>The key pair kept in the named key container (a default one when the name is empty).</summary>
        private static RSACryptoServiceProvider Rsa(string key) =>
            new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key.IsNullOrEmpty() ? "Obsalin" : key }) { PersistKeyInCsp = true };
    }

    public static class WebView2Helper
    {
        /// <summary>The elements that the XPath finds; none when it is empty, bad, or the page is gone.</summary>
        public static Task<IElementHandle[]> FindElementsSafe(IPage driver, string xpath, bool silent) =>
            FindElementsSafe(selector => driver.QuerySelectorAllAsync(selector), xpath, silent);

        /// <summary>The elements that the XPath finds with the element as its context node.</summary>
        public static Task<IElementHandle[]> FindElementsSafe(IElementHandle element, string xpath, bool silent) =>
            FindElementsSafe(selector => element.QuerySelectorAllAsync(selector), xpath, silent);

        private static async Task<IElementHandle[]> FindElementsSafe(Func<string, Task<IElementHandle[]>> query, string xpath, bool silent)
        {
            try
            {
                // The xpath/ prefix makes PuppeteerSharp read the rest as XPath rather than CSS.
                return await query("xpath/" + xpath);
            }
            catch (Exception ex)
            {
                // Any failure, including a page that has gone away, gives an empty array. The
                // silent flag only stops the debug line.
                if (!silent) App.Debug(ex.Message, "WebView2Helper::FindElementsSafe");
                return new IElementHandle[0];
            }
        }

        public static async Task<IElementHandle> FindElementSafe(IPage driver, string xpath, bool silent) =>
            (await FindElementsSafe(driver, xpath, silent)).FirstOrDefault();

        public static Task<string> GetAttributeAsync(this IElementHandle element, string name) =>
            element.EvaluateFunctionAsync<string>("(e, name) => e.getAttribute(name)", name);
    }
}

namespace ZenviVel.Obsalin.Shared
{
    public static class TreeviewHelper
    {
        /// <summary>Every node under the collection, depth first.</summary>
        public static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes)
        {
            // Pre-order: a node comes before its children, so A with child B, followed by C, gives
            // A, B, C.
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in Descendants(node.Nodes))
                    yield return child;
            }
        }
    }
}

namespace ZenviVel.Obsalin.Shared.Core
{
    /// <summary>A grid of text rows: Datas holds the rows that it shows.</summary>
    public class ListGrid : ListView
    {
        public ListGrid()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        public List<string[]> Datas { get; } = new List<string[]>();

        /// <summary>
        /// Adds to Datas and Items together and scrolls the new row into view. Rows added to Items
        /// directly would be missing from Datas.
        /// </summary>
        public void AddData(params string[] row)
        {
            Datas.Add(row);
            Items.Add(new ListViewItem(row)).EnsureVisible();
        }

        public void ClearData()
        {
            Datas.Clear();
            Items.Clear();
        }
    }
}
