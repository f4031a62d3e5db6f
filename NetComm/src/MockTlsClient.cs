using Org.BouncyCastle.Crypto.Tls;

namespace NetComm
{
    /// <summary>
    /// The TLS client peer TlsClientChannel hands to TlsClientProtocol.Connect (BouncyCastle's TLS
    /// test-suite client of this name, changed as its caller uses it): it accepts a server
    /// certificate issued by the sub CA and answers a certificate request with the client
    /// certificate and key of the given PEM files (unencrypted PKCS#8, so the password is not
    /// needed to read them).
    /// </summary>
    public class MockTlsClient : DefaultTlsClient, TlsAuthentication
    {
        private readonly TlsSession mSession;
        private readonly string clientPem;
        private readonly string clientKeyPem;
        private readonly string subCaPem;

        public MockTlsClient(TlsSession session, string clientPem, string clientKeyPem, string subCaPem, string password)
        {
            mSession = session;
            this.clientPem = clientPem;
            this.clientKeyPem = clientKeyPem;
            this.subCaPem = subCaPem;
        }

        public override TlsSession GetSessionToResume()
        {
            return mSession;
        }

        public override TlsAuthentication GetAuthentication()
        {
            return this;
        }

        public virtual void NotifyServerCertificate(Certificate serverCertificate)
        {
            TlsTestUtilities.VerifyIssuedBy(serverCertificate, subCaPem);
        }

        public virtual TlsCredentials GetClientCredentials(CertificateRequest certificateRequest)
        {
            return new DefaultTlsSignerCredentials(mContext,
                TlsTestUtilities.LoadCertificateChain(clientPem, subCaPem),
                TlsTestUtilities.LoadPrivateKeyResource(clientKeyPem),
                TlsTestUtilities.EcdsaSha256(mContext));
        }
    }
}
