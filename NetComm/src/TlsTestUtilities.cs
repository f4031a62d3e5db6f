using System;
using System.Collections;
using System.IO;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;

namespace NetComm
{
    /// <summary>
    /// BouncyCastle's TLS test-suite helper of this name (not in its package), changed as its
    /// callers use it: the "resource" is a PEM file path.
    /// </summary>
    public static class TlsTestUtilities
    {
        private static PemObject LoadPemResource(string path)
        {
            using (StreamReader file = new StreamReader(path))
            {
                return new PemReader(file).ReadPemObject();
            }
        }

        /// <summary>A "CERTIFICATE" PEM file.</summary>
        public static X509CertificateStructure LoadCertificateResource(string path)
        {
            return X509CertificateStructure.GetInstance(LoadPemResource(path).Content);
        }

        /// <summary>A PKCS#8 "PRIVATE KEY" PEM file.</summary>
        public static AsymmetricKeyParameter LoadPrivateKeyResource(string path)
        {
            return PrivateKeyFactory.CreateKey(LoadPemResource(path).Content);
        }

        /// <summary>The TLS certificate chain of the given PEM files, end entity first.</summary>
        public static Certificate LoadCertificateChain(params string[] paths)
        {
            X509CertificateStructure[] chain = new X509CertificateStructure[paths.Length];
            for (int i = 0; i < paths.Length; i++)
                chain[i] = LoadCertificateResource(paths[i]);
            return new Certificate(chain);
        }

        /// <summary>ECDSA with SHA-256 where TLS 1.2 names the algorithm; null before TLS 1.2.</summary>
        public static SignatureAndHashAlgorithm EcdsaSha256(TlsContext context)
        {
            return TlsUtilities.IsTlsV12(context) ? new SignatureAndHashAlgorithm(HashAlgorithm.sha256, SignatureAlgorithm.ecdsa) : null;
        }

        /// <summary>Refuses a peer chain whose first certificate the CA in caPath did not sign.</summary>
        public static void VerifyIssuedBy(Certificate peer, string caPath)
        {
            if (peer == null || peer.IsEmpty)
                throw new TlsFatalAlert(AlertDescription.bad_certificate);
            try
            {
                X509Certificate ca = new X509Certificate(LoadCertificateResource(caPath));
                new X509Certificate(peer.GetCertificateAt(0)).Verify(ca.GetPublicKey());
            }
            catch (Exception e)
            {
                throw new TlsFatalAlert(AlertDescription.bad_certificate, e);
            }
        }
    }
}
