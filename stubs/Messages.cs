// Stand-in for the UI message service: an error is handed to the UiMessageAlert on the page.
namespace Volo.Abp.AspNetCore.Components.Messages;

public interface IUiMessageService
{
    Task Error(string message);
}

public class UiMessageService : IUiMessageService
{
    public event Action<string>? ErrorShown;

    public Task Error(string message)
    {
        ErrorShown?.Invoke(message);
        return Task.CompletedTask;
    }
}
