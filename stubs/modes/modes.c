/* Stand-in for modes.dll, the AES-GCM library that 002_Encrpty's Encrpty class calls
 * (gcm_encrypt_message, also bound there as gcm_decrypt_message). Mono loads it as libmodes.so
 * from the program's folder. It hands the work on to OpenSSL's libcrypto: AES-GCM over msg in
 * place with hdr as additional authenticated data, writing tag_len bytes of the tag.
 * Returns 0 on success, -1 on failure. */
#include <openssl/evp.h>

int gcm_encrypt_message(const unsigned char *key, unsigned int key_len,
                        const unsigned char *iv, unsigned int iv_len,
                        const unsigned char *hdr, unsigned int hdr_len,
                        unsigned char *msg, unsigned int msg_len,
                        unsigned char *tag, unsigned int tag_len)
{
    const EVP_CIPHER *c = key_len == 32 ? EVP_aes_256_gcm() : key_len == 24 ? EVP_aes_192_gcm() : EVP_aes_128_gcm();
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    int n, ok = ctx != NULL
        && EVP_EncryptInit_ex(ctx, c, NULL, NULL, NULL)
        && EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_SET_IVLEN, (int)iv_len, NULL)
        && EVP_EncryptInit_ex(ctx, NULL, NULL, key, iv)
        && (hdr_len == 0 || EVP_EncryptUpdate(ctx, NULL, &n, hdr, (int)hdr_len))
        && (msg_len == 0 || EVP_EncryptUpdate(ctx, msg, &n, msg, (int)msg_len))
        && EVP_EncryptFinal_ex(ctx, msg + msg_len, &n)
        && EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_GET_TAG, (int)tag_len, tag);
    EVP_CIPHER_CTX_free(ctx);
    return ok ? 0 : -1;
}
