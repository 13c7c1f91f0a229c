/*
 * Processes a reference-type command and returns one of the same type.
 */
namespace MobileCloud.SyncFile.Interceptor
{
    interface IInterceptor<T> where T: class
    {
        T Process(T command);
    }
}
