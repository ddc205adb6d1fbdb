/*
 * Covers the biometric data path, which is encrypted to an RSA key and bound to a preliminary
 * document hash. Also covers signing the final document hash, either with the pad's default
 * certificate or a PKCS#12 certificate, and the driver certificate and licence calls. RSA keys and
 * certificates are generated per run and written into Pad's temporary directory, so only their
 * paths are passed to the driver.
 */
namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using Xunit;
    using Common = Sig.Wrapper.Common.Imports;

    public class DocumentSigningTests
    {
        [Fact]
        public void ProtectSignatureKey()
        {
            Pad.Select();
            using RSA rsa = RSA.Create(2048);
            string pem = Pad.File("rt.pem", Encoding.ASCII.GetBytes(rsa.ExportPkcs8PrivateKeyPem()));
            // Pad.Native copies each 32-byte SHA-256 digest into unmanaged memory, because the
            // driver takes the hash as a pointer.
            IntPtr hash = Pad.Native(SHA256.HashData("document"u8)), other = Pad.Native(SHA256.HashData("other"u8));
            Assert.Equal(0, Imports.SetKeyForRealTimeDecryptionFromPemPath(pem));
            Assert.Equal(0, Imports.SetPreliminaryDocumentHash32(hash));
            Assert.Equal(0, Imports.StartSignatureMode(1));
            IntPtr encrypted = Imports.GetEncryptedAesKey();
            // Unwrapping the AES key against a different document hash returns nothing and records
            // -3. Only the hash set before capture yields the key.
            Assert.Equal(IntPtr.Zero, Imports.DecryptAesKeyWithPemPath(encrypted, other, pem));
            Assert.Equal(-3, Common.GetLastSigError());
            IntPtr key = Imports.DecryptAesKeyWithPemPath(encrypted, hash, pem);
            string text = Encoding.UTF8.GetString(Pad.Bytes(Imports.GetBioData(0)));
            // Pad.Bytes reads and frees the second bio block and asserts that it is non-null.
            Pad.Bytes(Imports.GetBioData(1));
            Assert.Contains("\n\n", text);
            // Decrypting with the PEM key and the unwrapped AES key returns exactly the text read
            // from GetBioData(0).
            Assert.Equal(text, Pad.Text(Imports.DecryptBioText32(pem, key)));
        }

        [Fact]
        public void SignFinalDocumentHash()
        {
            Pad.Select();
            Assert.Equal(0, Imports.SetSignCertToDefault());
            // No signed hash exists until a final document hash has been set.
            Assert.Equal(IntPtr.Zero, Imports.GetSignedDocumentHash());
            byte[] hash = SHA256.HashData("final"u8);
            IntPtr native = Pad.Native(hash);
            // With the default certificate, swSign 1 is refused with -5, while swSign 0 signs with
            // the pad's own certificate.
            Assert.Equal(-5, Imports.SetFinalDocumentHash32(native, 1));
            Assert.Equal(0, Imports.SetFinalDocumentHash32(native, 0));
            Verify(hash, 0, "CN=Virtual signature pad VP000001");
            using RSA rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=Software signer", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
            string p12 = Pad.File("sign.p12", cert.Export(X509ContentType.Pfx, "secret"));
            // A wrong PKCS#12 password gives -3. After the right one, swSign 1 signs with the
            // imported certificate.
            Assert.Equal(-3, Imports.SetSignCertFromPkcs12Path(p12, "wrong"));
            Assert.Equal(0, Imports.SetSignCertFromPkcs12Path(p12, "secret"));
            Assert.Equal(0, Imports.SetFinalDocumentHash32(native, 1));
            Verify(hash, 1, "CN=Software signer");
        }

        /// <summary>
        /// Loads the certificate for swSign, checks its subject, and verifies the signed hash as an
        /// RSA PKCS#1 v1.5 signature over SHA-256 with that certificate's public key.
        /// </summary>
        private static void Verify(byte[] hash, int swSign, string subject)
        {
            using X509Certificate2 cert = X509CertificateLoader.LoadCertificate(Pad.Bytes(Imports.GetSignatureCertificate(swSign)));
            using RSA key = cert.GetRSAPublicKey();
            Assert.Equal(subject, cert.Subject);
            Assert.True(key.VerifyHash(hash, Pad.Bytes(Imports.GetSignedDocumentHash()), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public void DriverCertificateAndLicence()
        {
            string xml = "<certificate>stand-in</certificate>";
            Assert.Equal(0, Imports.SetDriverXmlCertificate(Pad.File("driver.xml", Encoding.UTF8.GetBytes(xml))));
            // The driver returns the XML certificate text unchanged after reading it from the
            // file.
            Assert.Equal(xml, Pad.Text(Imports.GetDriverXmlCertificate()));
            // A licence string is refused with -1.
            Assert.Equal(-1, Imports.SetDriverLicenseString("any licence"));
        }
    }
}
