/*
 * Extracts the RSA modulus and exponent from a base64 DER public key by reaching Mono's ASN1
 * parser through reflection, so that type must be loadable at runtime.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;

internal class RSA
{
    public static void SimpleParseASN1(string publicKey, ref byte[] modulus, ref byte[] exponent)
    {
        byte[] Base64Decoded = System.Convert.FromBase64String(publicKey);
        Type type = Type.GetType("Mono.Security.ASN1");

        ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(byte[]) });
        PropertyInfo valueProperty = type.GetProperty("Value");
        PropertyInfo itemProperty = type.GetProperty("Item");
        // called the constructor, note: new is a reserved keyword
        object asn1RSAPublicKey = constructor.Invoke(new object[] { Base64Decoded });

        // Element 1 of the outer SEQUENCE is the BIT STRING holding the key. Its first byte is the
        // unused-bits count, which is dropped before the rest is parsed again.
        object publicKeyAsn = itemProperty.GetValue(asn1RSAPublicKey, new object[] { 1 });
        byte[] publicKeyValue = (byte[])valueProperty.GetValue(publicKeyAsn, null);

        byte[] asnPublicKey = new byte[publicKeyValue.Length - 1];
        Array.Copy(publicKeyValue, 1, asnPublicKey, 0, publicKeyValue.Length - 1);

        asn1RSAPublicKey = constructor.Invoke(new object[] { asnPublicKey });
        // The inner SEQUENCE holds the modulus and then the exponent, each as raw big-endian
        // integer bytes.
        object asn1Modulus = itemProperty.GetValue(asn1RSAPublicKey, new object[] { 0 });
        object asn1Exponent = itemProperty.GetValue(asn1RSAPublicKey, new object[] { 1 });
        modulus = (byte[])valueProperty.GetValue(asn1Modulus, null);
        exponent = (byte[])valueProperty.GetValue(asn1Exponent, null);
    }
}
