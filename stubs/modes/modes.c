/* Stand-in for modes.dll, the AES-GCM library that Encrpty's Encrpty class calls
 * (gcm_encrypt_message, gcm_decrypt_message). Mono loads it as libmodes.so
 * from the program's folder. It hands the work on to OpenSSL's libcrypto: AES-GCM over msg in
 * place with hdr as additional authenticated data; encrypt writes tag_len bytes of the tag,
 * decrypt checks them. Returns 0 on success, -1 on failure (or a tag that does not match). */
#include <openssl/evp.h>

/* enc 1: encrypts and writes the tag; enc 0: decrypts and checks it. */
static int gcm(int enc, const unsigned char *key, unsigned int key_len,
               const unsigned char *iv, unsigned int iv_len,
               const unsigned char *hdr, unsigned int hdr_len,
               unsigned char *msg, unsigned int msg_len,
               unsigned char *tag, unsigned int tag_len)
{
    const EVP_CIPHER *c = key_len == 32 ? EVP_aes_256_gcm() : key_len == 24 ? EVP_aes_192_gcm() : EVP_aes_128_gcm();
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    int n, ok = ctx != NULL
        && EVP_CipherInit_ex(ctx, c, NULL, NULL, NULL, enc)
        && EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_SET_IVLEN, (int)iv_len, NULL)
        && EVP_CipherInit_ex(ctx, NULL, NULL, key, iv, enc)
        && (hdr_len == 0 || EVP_CipherUpdate(ctx, NULL, &n, hdr, (int)hdr_len))
        && (msg_len == 0 || EVP_CipherUpdate(ctx, msg, &n, msg, (int)msg_len))
        && (enc || EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_SET_TAG, (int)tag_len, tag))
        && EVP_CipherFinal_ex(ctx, msg + msg_len, &n) > 0
        && (!enc || EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_GET_TAG, (int)tag_len, tag));
    EVP_CIPHER_CTX_free(ctx);
    return ok ? 0 : -1;
}

int gcm_encrypt_message(const unsigned char *key, unsigned int key_len,
                        const unsigned char *iv, unsigned int iv_len,
                        const unsigned char *hdr, unsigned int hdr_len,
                        unsigned char *msg, unsigned int msg_len,
                        unsigned char *tag, unsigned int tag_len)
{
    return gcm(1, key, key_len, iv, iv_len, hdr, hdr_len, msg, msg_len, tag, tag_len);
}

int gcm_decrypt_message(const unsigned char *key, unsigned int key_len,
                        const unsigned char *iv, unsigned int iv_len,
                        const unsigned char *hdr, unsigned int hdr_len,
                        unsigned char *msg, unsigned int msg_len,
                        unsigned char *tag, unsigned int tag_len)
{
    return gcm(0, key, key_len, iv, iv_len, hdr, hdr_len, msg, msg_len, tag, tag_len);
}
