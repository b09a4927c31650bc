// Stand-in for the theme-management style choices.
namespace Volo.Abp.LeptonTheme.Management;

public enum LeptonStyle
{
    Style1,
    Style2,
    Style3,
    Style4,
    Style5,
    Style6
}
