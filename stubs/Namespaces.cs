// Stand-ins for two libraries that no package registry serves here; nothing of them is called.
namespace Serenity.Services { }

namespace Microsoft.Web.WebView2.DevToolsProtocolExtension { }
