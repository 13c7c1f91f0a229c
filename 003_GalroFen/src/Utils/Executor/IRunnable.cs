/*
 * A unit of work with no input or result, run through Run.
 */
namespace GalroFen.Utils.Executor
{
    public interface IRunnable
    {
        void Run();
    }
}
