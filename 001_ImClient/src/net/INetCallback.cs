/*
 * Receives a network request's results, tagged with the request's numeric code.
 */
namespace ImClient.net
{
    public interface INetCallback
    {
        void NetCallback(int requestType, params object[] param);
    }
}
