/*
 * The states InternetConnectivityChanged reports: None, or Internet.
 */
namespace Component.Contracts.Models
{
    public enum InternetConnectivityState
    {
        None,
        Internet
    }
}
