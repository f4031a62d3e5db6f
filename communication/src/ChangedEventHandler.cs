/*
 * Declares a parameterless, void callback type for signalling a change without passing data.
 */
namespace communication
{
    public delegate void ChangedEventHandler();
}
