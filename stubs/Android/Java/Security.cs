// Stand-in for Java.Security and Javax.Crypto of the Android host (Mono.Android): a key store that holds
// the keys it is given, and AES/GCM decryption (the only transformation the app asks for) done with .NET.
using System;
using System.Collections.Generic;

namespace Java.Security
{
    public interface IKey : Android.Runtime.IJavaObject
    {
        string Algorithm { get; }

        byte[] GetEncoded();
    }

    public class KeyStore : Java.Lang.Object
    {
        private static readonly Dictionary<string, KeyStore> _stores = new();
        private readonly Dictionary<string, IKey> _keys = new();

        private KeyStore(string type)
        {
            Type = type;
        }

        public string Type { get; }

        /// <summary>The one store of the type on this host, made empty on first use.</summary>
        public static KeyStore GetInstance(string type)
        {
            lock (_stores)
            {
                if (!_stores.TryGetValue(type, out var store))
                {
                    _stores[type] = store = new KeyStore(type);
                }

                return store;
            }
        }

        public void Load(ILoadStoreParameter param)
        {
        }

        public IKey GetKey(string alias, char[] password)
        {
            lock (_keys)
            {
                return _keys.TryGetValue(alias, out var key) ? key : null;
            }
        }

        public bool ContainsAlias(string alias)
        {
            lock (_keys)
            {
                return _keys.ContainsKey(alias);
            }
        }

        /// <summary>Keeps a key under the alias, as the host's key generator would.</summary>
        public void SetKey(string alias, IKey key)
        {
            lock (_keys)
            {
                _keys[alias] = key;
            }
        }

        public interface ILoadStoreParameter
        {
        }
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec
    {
    }
}

namespace Javax.Crypto
{
    public enum CipherMode
    {
        EncryptMode = 1,
        DecryptMode = 2
    }

    public class Cipher : Java.Lang.Object
    {
        private const string AesGcmNoPadding = "AES/GCM/NoPadding";

        private CipherMode _mode;
        private byte[] _key;
        private byte[] _iv;
        private int _tagLength;

        private Cipher()
        {
        }

        public static Cipher GetInstance(string transformation)
        {
            if (transformation != AesGcmNoPadding)
            {
                throw new NotSupportedException(transformation);
            }

            return new Cipher();
        }

        public void Init(CipherMode opmode, Java.Security.IKey key, Java.Security.Spec.IAlgorithmParameterSpec @params)
        {
            var spec = (Spec.GCMParameterSpec)@params;
            _mode = opmode;
            _key = key.GetEncoded();
            _iv = spec.GetIV();
            _tagLength = spec.TLen / 8;
        }

        /// <summary>Decrypts the cipher text followed by its tag; a wrong key or tag throws.</summary>
        public byte[] DoFinal(byte[] input, int inputOffset, int inputLen)
        {
            if (_mode != CipherMode.DecryptMode)
            {
                throw new NotSupportedException(_mode.ToString());
            }

            using var aes = new System.Security.Cryptography.AesGcm(_key, _tagLength);
            var length = inputLen - _tagLength;
            var plainText = new byte[length];
            aes.Decrypt(_iv, input.AsSpan(inputOffset, length), input.AsSpan(inputOffset + length, _tagLength), plainText);
            return plainText;
        }

        public byte[] DoFinal(byte[] input) => DoFinal(input, 0, input.Length);
    }
}

namespace Javax.Crypto.Spec
{
    public class GCMParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        private readonly byte[] _iv;

        public GCMParameterSpec(int tLen, byte[] src)
        {
            TLen = tLen;
            _iv = (byte[])src.Clone();
        }

        public int TLen { get; }

        public byte[] GetIV() => (byte[])_iv.Clone();
    }

    public class SecretKeySpec : Java.Lang.Object, Java.Security.IKey
    {
        private readonly byte[] _key;

        public SecretKeySpec(byte[] key, string algorithm)
        {
            _key = (byte[])key.Clone();
            Algorithm = algorithm;
        }

        public string Algorithm { get; }

        public byte[] GetEncoded() => (byte[])_key.Clone();
    }
}
