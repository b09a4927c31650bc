// Stand-in for the web theme's redirect-to-login component; an app replaces it with its own (see DependencyInjection).
using Microsoft.AspNetCore.Components;

namespace Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;

public class RedirectToLogin : ComponentBase
{
}
