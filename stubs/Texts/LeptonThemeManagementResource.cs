// Stand-in for the theme-management texts; the English texts are in the .resx beside it.
namespace Volo.Abp.LeptonTheme.Management.Localization;

public class LeptonThemeManagementResource
{
}
