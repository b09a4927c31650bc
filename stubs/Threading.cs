// Stand-in for the threading helper: runs an async method to its end on the calling thread.
namespace Volo.Abp.Threading;

public static class AsyncHelper
{
    public static void RunSync(Func<Task> action)
    {
        action().GetAwaiter().GetResult();
    }
}
