using System;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Utilities.Test
{
    /// <summary>
    /// BouncyCastle's test-suite class of this name (not in its package), with the members
    /// TlsServer uses: a SecureRandom that hands out the given bytes in order.
    /// </summary>
    public class FixedSecureRandom : SecureRandom
    {
        private readonly byte[] data;
        private int index;

        protected FixedSecureRandom(byte[] data)
        {
            this.data = data;
        }

        public static FixedSecureRandom From(byte[] values)
        {
            return new FixedSecureRandom(values);
        }

        public override void NextBytes(byte[] buf)
        {
            NextBytes(buf, 0, buf.Length);
        }

        public override void NextBytes(byte[] buf, int off, int len)
        {
            Array.Copy(data, index, buf, off, len);
            index += len;
        }
    }
}
