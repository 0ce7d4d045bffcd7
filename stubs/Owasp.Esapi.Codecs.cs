// Stand-in for OWASP ESAPI's codecs, which NuGet does not serve for .NET: the two members
// Std_DoTest1 calls, handing on to System.Web's encoders.
using System.Web;

namespace Owasp.Esapi.Codecs
{
    public class HtmlCodec
    {
        public string Encode(string input)
        {
            return HttpUtility.HtmlEncode(input);
        }
    }

    public class JavaScriptCodec
    {
        public string Encode(string input)
        {
            return HttpUtility.JavaScriptStringEncode(input);
        }
    }
}
