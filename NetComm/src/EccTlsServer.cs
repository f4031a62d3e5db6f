using System.Collections;
using Org.BouncyCastle.Crypto.Tls;

namespace NetComm
{
    /// <summary>
    /// The TLS server peer tlsServerThread hands to TlsServerProtocol.Accept (named after
    /// BouncyCastle's TLS test-suite servers): ECDHE-ECDSA with the certificate chain and key of
    /// the PEM files set in its fields, asking the client for a certificate issued by the sub CA.
    /// The keys are unencrypted PKCS#8 files, so str_password is not needed to read them.
    /// </summary>
    public class EccTlsServer : DefaultTlsServer
    {
        public string str_sub_ca_pem = "";
        public string str_server_pem = "";
        public string str_server_key_pem = "";
        public string str_password = "";

        protected override ProtocolVersion MaximumVersion
        {
            get { return ProtocolVersion.TLSv12; }
        }

        protected override int[] GetCipherSuites()
        {
            return new int[] { CipherSuite.TLS_ECDHE_ECDSA_WITH_AES_128_GCM_SHA256, CipherSuite.TLS_ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 };
        }

        protected override TlsSignerCredentials GetECDsaSignerCredentials()
        {
            return new DefaultTlsSignerCredentials(mContext,
                TlsTestUtilities.LoadCertificateChain(str_server_pem, str_sub_ca_pem),
                TlsTestUtilities.LoadPrivateKeyResource(str_server_key_pem),
                TlsTestUtilities.EcdsaSha256(mContext));
        }

        public override CertificateRequest GetCertificateRequest()
        {
            IList algorithms = null;
            if (TlsUtilities.IsTlsV12(mContext))
                algorithms = new ArrayList { TlsTestUtilities.EcdsaSha256(mContext) };
            return new CertificateRequest(new byte[] { ClientCertificateType.ecdsa_sign }, algorithms, null);
        }

        public override void NotifyClientCertificate(Certificate clientCertificate)
        {
            TlsTestUtilities.VerifyIssuedBy(clientCertificate, str_sub_ca_pem);
        }
    }
}
