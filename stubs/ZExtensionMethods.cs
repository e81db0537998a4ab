// Stand-in for Z.ExtensionMethods (not served here): the few extensions and helpers this plug-in calls.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

public static class ZExtensions
{
    public static string[] Split(this string text, string separator, StringSplitOptions options) =>
        text.Split(new[] { separator }, options);

    /// <summary>RSA with a key pair kept in the machine's key store under a container named by key.</summary>
    public static string EncryptRSA(this string text, string key)
    {
        using var rsa = Rsa(key);
        return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
    }

    public static string DecryptRSA(this string text, string key)
    {
        using var rsa = Rsa(key);
        return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
    }

    private static RSACryptoServiceProvider Rsa(string key) =>
        new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "Z.ExtensionMethods." + key }) { PersistKeyInCsp = true };
}

namespace Z.Services
{
    public static class Toast
    {
        public static void ShortInfo(Control control, string text)
        {
            if (control != null && control.IsHandleCreated) new ToolTip().Show(text, control, 2000);
        }
    }
}

namespace Z.Web
{
    public static class Json
    {
        public static JToken Parse(string json) => JToken.Parse(json);
    }
}
