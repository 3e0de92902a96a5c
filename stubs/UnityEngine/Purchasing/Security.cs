// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security) and the key classes its obfuscator
// generates: no key material exists, so the tangle classes hold none and every receipt is refused.
namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt { }

    public class IAPSecurityException : System.Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator
    {
        readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { appId = appBundleId; }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            Debug.Log($"[billing] receipt validation for {appId}: refused (no key)");
            throw new IAPSecurityException("no receipt validation key");
        }
    }

    public class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }
}
