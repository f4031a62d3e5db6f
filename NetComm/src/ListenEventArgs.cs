/*
 * Event arguments that carry one IChannel, set once in the constructor and exposed read-only
 * through Channel.
 */
using System;
using System.Net.Sockets;

namespace NetComm
{
    #region Listen Event
    public class ListenEventArgs : System.EventArgs
    {
        private IChannel channel;

        public ListenEventArgs(IChannel _channel)
        {
            channel = _channel;
        }
  
        public IChannel Channel
        {
            get
            {
                return channel;
            }
        }
    }
    #endregion
}
