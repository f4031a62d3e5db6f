/*
 * Device state codes for HTCSP; 0x10 also serves as its hex parse radix.
 */
namespace UsbKeyApp
{
    public static class constData
    {
        //TF设备状态
        public const int HGS_STATE_EMPTY = 0x10; //设备空闲
        public const int HGS_STATE_PRESENT = 0x20; //设备在线
    }
}
