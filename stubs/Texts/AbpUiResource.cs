// Stand-in for the UI texts; the English texts are in the .resx beside it.
namespace Localization.Resources.AbpUi;

public class AbpUiResource
{
}
