/*
 * Declares the handler signature for listen notifications, taking a sender and ListenEventArgs
 * from NetComm.
 */
using NetComm;

namespace communication
{
    public delegate void ListenEvent(object sender, ListenEventArgs e);
}
