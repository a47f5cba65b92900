using System.Text;
using Android.Content;
using Java.Security;
using Javax.Crypto;
using Javax.Crypto.Spec;

namespace OneApp.Platforms.Android
{
    /// <summary>
    /// Reads what the older Xamarin.Essentials secure storage wrote: the AES key under the alias in
    /// the Android key store, and each value as a 12-byte initialization vector followed by the
    /// AES/GCM cipher text and its 128-bit tag. Only the symmetric key (Android 6 and later) is read.
    /// </summary>
    public class AndroidKeyStore
    {
        private const string AndroidKeyStoreName = "AndroidKeyStore";
        private const string CipherTransformationSymmetric = "AES/GCM/NoPadding";
        private const int InitializationVectorLength = 12;
        private const int TagLengthBits = 128;

        private readonly string _alias;
        private readonly bool _alwaysUseAsymmetricKey;
        private readonly KeyStore _keyStore;

        public AndroidKeyStore(Context context, string keystoreAlias, bool alwaysUseAsymmetricKeyStorage)
        {
            _alias = keystoreAlias;
            _alwaysUseAsymmetricKey = alwaysUseAsymmetricKeyStorage;

            _keyStore = KeyStore.GetInstance(AndroidKeyStoreName);
            _keyStore.Load(null);
        }

        /// <summary>
        /// The value as text; throws when the key is missing or the data was not written with it.
        /// </summary>
        public string Decrypt(byte[] data)
        {
            if (_alwaysUseAsymmetricKey)
            {
                throw new NotSupportedException("Values kept with the asymmetric key are not read.");
            }

            var key = _keyStore.GetKey(_alias, null) ?? throw new InvalidOperationException($"No key under the alias {_alias}.");
            var iv = new byte[InitializationVectorLength];
            Buffer.BlockCopy(data, 0, iv, 0, InitializationVectorLength);

            var cipher = Cipher.GetInstance(CipherTransformationSymmetric);
            cipher.Init(CipherMode.DecryptMode, key, new GCMParameterSpec(TagLengthBits, iv));
            var decrypted = cipher.DoFinal(data, InitializationVectorLength, data.Length - InitializationVectorLength);

            return Encoding.UTF8.GetString(decrypted);
        }
    }
}
