/* Stands in for HTCSPApi.dll, the USB key's library that UsbKeyApp/src/HTCSP.cs P/Invokes
 * (Mono loads libHTCSPApi.so): no key is ever present. No reader is listed, a device's state is
 * empty, and every call that needs a device fails. */
#define HS_NO_DEVICE 0x88000001 /* the failure code every device call returns */

int HSListReaders(char *names, int *names_len, int *count) { (void)names; *names_len = 0; *count = 0; return 0; }
int HSGetDevState(const char *reader, int *state) { (void)reader; *state = 0x10 /* HGS_STATE_EMPTY */; return 0; }
int HSConnectDev(void) { return HS_NO_DEVICE; }
int HSBeginTransaction(void) { return HS_NO_DEVICE; }
int HSEndTransaction(void) { return HS_NO_DEVICE; }
int HSDisconnectDev(void) { return HS_NO_DEVICE; }
int HSCreateFile(void) { return HS_NO_DEVICE; }
int HSWriteFile(void) { return HS_NO_DEVICE; }
int HSReadFile(void) { return HS_NO_DEVICE; }
int HSDeleteFile(void) { return HS_NO_DEVICE; }
int HSHasFileExist(void) { return HS_NO_DEVICE; }
int HSChangeSOPin(void) { return HS_NO_DEVICE; }
int HSVerifyUserPin(void) { return HS_NO_DEVICE; }
int HSWriteKey(void) { return HS_NO_DEVICE; }
int HSSymEcb(void) { return HS_NO_DEVICE; }
int HSGenRandom(void) { return HS_NO_DEVICE; }
int HSGetSerial(void) { return HS_NO_DEVICE; }
int HSDESEcb(void) { return HS_NO_DEVICE; }
