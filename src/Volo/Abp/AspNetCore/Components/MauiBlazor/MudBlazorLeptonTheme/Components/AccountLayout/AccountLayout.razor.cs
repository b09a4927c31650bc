/*
 * Lets a user switch the active tenant from the account layout. TenantName starts as the current
 * tenant's name, and SwitchTenantAsync looks that name up in the tenant store. Unknown or inactive
 * names show a localized error and change nothing. Otherwise the current tenant is replaced, the
 * switch modal is closed and the layout re-renders.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MudBlazor;
using Volo.Abp.AspNetCore.Components.Messages;
using Volo.Abp.LeptonTheme.Management.Localization;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Ui.Branding;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.AccountLayout;

public partial class AccountLayout
{
    [Inject]
    private IBrandingProvider Branding { get; set; } = default!;

    [Inject]
    private ICurrentTenant CurrentTenant { get; set; } = default!;

    [Inject]
    private IOptions<AbpMultiTenancyOptions> AbpMultiTenancyOptions { get; set; } = default!;
    [Inject]
    private IStringLocalizer<LeptonThemeManagementResource> L { get; set; } = default!;
    
    protected string TenantName { get; set; } = default!;

    [Inject]
    public ITenantStore TenantStore { get; set; } = default!;

    [Inject]
    public IUiMessageService UiMessageService { get; set; } = default!;

    /// <summary>
    /// Set only by OpenSwitchTenantModalAsync and CloseSwitchTenantModalAsync.
    /// </summary>
    private bool _switchTenantModalOpen = false;

    [Inject]
    public ICurrentTenantAccessor CurrentTenantAccessor { get; set; } = default!;


    protected override void OnInitialized()
    {
        TenantName = CurrentTenant.Name;
    }

    protected virtual async Task SwitchTenantAsync()
    {
        TenantConfiguration? tenant = null;

        // A null, empty or whitespace name skips the lookup, leaving tenant null, which selects
        // the host.
        if (!TenantName.IsNullOrWhiteSpace())
        {
            tenant = await TenantStore.FindAsync(TenantName);

            if (tenant == null)
            {
                await UiMessageService.Error(L["GivenTenantIsNotExist", TenantName]);
                return;
            }

            if (!tenant.IsActive)
            {
                await UiMessageService.Error(L["GivenTenantIsNotAvailable", TenantName]);
                return;
            }
        }

        // This is reached only after both checks pass, so a failed switch keeps the previous
        // tenant. A null tenant gives an info with null id and name.
        CurrentTenantAccessor.Current = new BasicTenantInfo(
            tenant?.Id,
            tenant?.Name
        );

        await CloseSwitchTenantModalAsync();
        // InvokeAsync runs the re-render on the renderer's dispatcher.
        await InvokeAsync(StateHasChanged);
    }

    protected virtual Task OpenSwitchTenantModalAsync()
    {
        _switchTenantModalOpen = true;
        return Task.CompletedTask;
    }

    protected virtual Task CloseSwitchTenantModalAsync()
    {
        _switchTenantModalOpen = false;
        return Task.CompletedTask;
    }
}
