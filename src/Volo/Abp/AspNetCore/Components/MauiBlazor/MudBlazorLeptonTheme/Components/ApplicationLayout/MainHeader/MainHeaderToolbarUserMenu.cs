/*
 * Renders the header toolbar's user menu as a hand-built Blazor render tree inside an
 * AuthorizeView. Signed-in users get a MudBlazor menu with a disabled title item showing tenant
 * and user name, then the entries of the standard User menu, then a logout item. Anonymous users
 * get a login button instead. The menu, user and tenant values live in protected properties that
 * UpdateUserMenu fills on initialization and again whenever the authentication state changes.
 * Location changes only request a re-render. Both event subscriptions are made in
 * OnInitializedAsync and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Volo.Abp.Http.Client;
using Volo.Abp.MultiTenancy;
using Volo.Abp.UI.Navigation;
using Volo.Abp.Users;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.ApplicationLayout.MainHeader
{
    public class MainHeaderToolbarUserMenu : ComponentBase, IDisposable
    {
        /// <summary>
        /// Inner SVG markup passed as the MudMenu Icon parameter in RenderAuthorized.
        /// </summary>
        private const string UserIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 4c1.93 0 3.5 1.57 3.5 3.5S13.93 13 12 13s-3.5-1.57-3.5-3.5S10.07 6 12 6zm0 14c-2.03 0-4.43-.82-6.14-2.88C7.55 15.8 9.68 15 12 15s4.45.8 6.14 2.12C16.43 19.18 14.03 20 12 20z\"/></g>";

        [Inject]
        protected IMenuManager MenuManager { get; set; } = null!;

        [Inject]
        protected ICurrentUser CurrentUser { get; set; } = null!;

        [Inject]
        protected ICurrentTenant CurrentTenant { get; set; } = null!;

        [Inject]
        protected NavigationManager Navigation { get; set; } = null!;

        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;

        [Inject]
        protected IStringLocalizer<global::Localization.Resources.AbpUi.AbpUiResource> UiLocalizer { get; set; } = null!;

        [Inject] 
        protected IRemoteServiceConfigurationProvider RemoteServiceConfigurationProvider { get; set; } = null!;

        [Inject] 
        protected IJSRuntime JsRuntime { get; set; } = null!;

        protected ApplicationMenu UserMenu { get; set; } = null!;
        protected Guid? UserId { get; set; }
        protected string UserName { get; set; } = null!;
        protected string TenantName { get; set; } = null!;
        protected string ProfileImageUrl { get; set; } = null!;
        protected string UserFullName { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
            // The first load runs before the subscriptions, so a handler never fires before the
            // state has been populated once.
            await UpdateUserMenu();

            // These handlers are removed in Dispose; without that the injected services would keep
            // raising events on a disposed component.
            Navigation.LocationChanged += OnLocationChanged;
            AuthenticationStateProvider.AuthenticationStateChanged += OnAuthenticationStateChanged;
        }
        /// <summary>
        /// Refreshes every display value from the menu manager, current user and current tenant.
        /// ProfileImageUrl is only assigned when a user id exists, so an anonymous state leaves its
        /// earlier value in place.
        /// </summary>
        private async Task UpdateUserMenu()
        {
            UserMenu = await MenuManager.GetAsync(StandardMenus.User);
            UserId = CurrentUser.Id;
            UserName = CurrentUser.UserName!;
            UserFullName = CalculateUserFullName();
            TenantName = CurrentTenant.Name!;

            if (UserId.HasValue)
            {
                var accountRemoteServiceConfig = await RemoteServiceConfigurationProvider.GetConfigurationOrDefaultOrNullAsync("AbpAccountPublic");
                // A base URL with a trailing slash is trimmed so that it joins the path with a
                // single slash. When no configuration is found, the null-conditional result
                // concatenates as an empty string, leaving only the relative path with the user
                // id.
                ProfileImageUrl = accountRemoteServiceConfig?.BaseUrl.TrimEnd('/') +
                                  $"/api/account/profile-picture-file/{UserId}";
            }
        }


        protected virtual void OnLocationChanged(object? sender, LocationChangedEventArgs e)
        {
            // The event can be raised outside the renderer's synchronization context, so the
            // re-render is marshalled through InvokeAsync.
            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// async void is needed because the event delegate returns void. The data is reloaded
        /// first, so the render that follows sees the new user.
        /// </summary>
        private async void OnAuthenticationStateChanged(Task<AuthenticationState> task)
        {
            await UpdateUserMenu();

            await InvokeAsync(StateHasChanged);
        }

        protected virtual void BeginSignOut()
        {
            // The relative path is resolved against the app's base URI. With forceLoad false,
            // routing stays client-side.
            Navigation.NavigateTo("account/logout", forceLoad: false);
        }

        /// <summary>
        /// Only the target "_blank" opens the URI through the JavaScript window open function. Any
        /// other target, including null, navigates within the app.
        /// </summary>
        protected virtual async Task NavigateToAsync(string uri, string? target = null)
        {
            if (target == "_blank")
            {
                await JsRuntime.InvokeVoidAsync("open", uri, target);
            }
            else
            {
                Navigation.NavigateTo(uri, forceLoad: false);
            }
        }

        /// <summary>
        /// Joins Name and SurName with one space and falls back to UserName when both are empty.
        /// For example, "Ann" with an empty surname gives "Ann", and "Ann" with "Lee" gives "Ann
        /// Lee".
        /// </summary>
        protected virtual string CalculateUserFullName()
        {
            var sb = new StringBuilder();

            if (!CurrentUser.Name.IsNullOrEmpty())
            {
                sb.Append(CurrentUser.Name);
            }

            if (!CurrentUser.SurName.IsNullOrEmpty())
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }

                sb.Append(CurrentUser.SurName);
            }

            if (sb.Length == 0)
            {
                sb.Append(CurrentUser.UserName);
            }

            return sb.ToString();
        }

        public void Dispose()
        {
            Navigation.LocationChanged -= OnLocationChanged;
            AuthenticationStateProvider.AuthenticationStateChanged -= OnAuthenticationStateChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(0);
            // Both templates ignore the AuthenticationState context and render from the
            // component's own properties. The sequence numbers are fixed per call site across all
            // the render helpers and should stay constant for correct diffing.
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => RenderAuthorized));
            builder.AddAttribute(30, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => RenderNotAuthorized));
            builder.CloseComponent();
        }

        private void RenderAuthorized(RenderTreeBuilder builder)
        {
            // Blazor can render before the awaited OnInitializedAsync finishes, so the menu is
            // skipped until UserMenu has been loaded.
            if (UserMenu == null)
            {
                return;
            }

            builder.OpenComponent<MudMenu>(2);
            builder.AddComponentParameter(3, "Icon", UserIcon);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderUserMenuItems);
            builder.CloseComponent();
        }

        private void RenderUserMenuItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudMenuItem>(5);
            builder.AddComponentParameter(6, "Disabled", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)RenderUserTitle);
            builder.CloseComponent();
            // Whitespace markup between the title item and the divider.
            builder.AddMarkupContent(15, "\r\n                ");
            builder.OpenComponent<MudDivider>(16);
            builder.CloseComponent();

            foreach (var item in UserMenu.Items)
            {
                var componentType = item.GetComponentTypeOrDefault();
                // Entries that declare a Blazor component type are rendered dynamically and
                // receive UseNativeMudMenuItem set to true. All other entries become plain menu
                // items that navigate to their Url.
                if (componentType != null && typeof(ComponentBase).IsAssignableFrom(componentType))
                {
                    builder.OpenComponent<DynamicComponent>(17);
                    builder.AddComponentParameter(18, "Type", componentType);
                    builder.AddComponentParameter(19, "Parameters", new Dictionary<string, object>
                    {
                        { "UseNativeMudMenuItem", true }
                    });
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<MudMenuItem>(20);
                    // The foreach variable is fresh on each iteration, so every click handler
                    // navigates with its own item's Url and Target.
                    builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateToAsync(item.Url!, item.Target)));
                    builder.AddComponentParameter(22, "id", item.ElementId);
                    builder.AddAttribute(23, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.AddContent(24, item.DisplayName);
                    }));
                    builder.CloseComponent();
                }
            }

            // The logout item is always appended after the menu entries, with the fixed element id
            // "MenuItem_Logout".
            builder.OpenComponent<MudMenuItem>(25);
            builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, BeginSignOut));
            builder.AddComponentParameter(27, "id", "MenuItem_Logout");
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(logoutBuilder =>
            {
                logoutBuilder.AddContent(29, UiLocalizer["Logout"]);
            }));
            builder.CloseComponent();
        }

        private void RenderUserTitle(RenderTreeBuilder builder)
        {
            // A null TenantName renders only the user name. Otherwise the title reads tenant,
            // backslash, user, with the tenant in italics.
            if (TenantName != null)
            {
                builder.OpenElement(8, "span");
                builder.OpenElement(9, "i");
                builder.AddContent(10, TenantName);
                builder.CloseElement();
                // The C# literal "\\" is a single backslash character.
                builder.AddContent(11, "\\");
                builder.AddContent(12, UserName);
                builder.CloseElement();
                return;
            }

            builder.OpenElement(13, "span");
            builder.AddContent(14, UserName);
            builder.CloseElement();
        }

        private void RenderNotAuthorized(RenderTreeBuilder builder)
        {
            // A text-style button that links to the relative "account/login" path, labelled with
            // the localized "Login" text.
            builder.OpenComponent<MudButton>(31);
            builder.AddComponentParameter(32, "Variant", Variant.Text);
            builder.AddComponentParameter(33, "Color", Color.Inherit);
            builder.AddComponentParameter(34, "Href", "account/login");
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(loginBuilder =>
            {
                loginBuilder.AddContent(36, UiLocalizer["Login"]);
            }));
            builder.CloseComponent();
        }
    }
}
