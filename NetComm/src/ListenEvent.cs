namespace NetComm
{
    /// <summary>
    /// Listen callbacks get the sender plus a ListenEventArgs that carries the channel.
    /// </summary>
    public delegate void ListenEvent(object sender, ListenEventArgs e);
}
