// Stand-in for theming: the listed themes, the default theme's name, and the current theme (the listed type
// whose name is the default).
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Theming;

public interface ITheme
{
    Type GetLayout(string name, bool fallbackToDefault = true);
}

[AttributeUsage(AttributeTargets.Class)]
public class ThemeNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

public class ThemeTypeList : List<Type>
{
    public void Add<TTheme>() where TTheme : ITheme => Add(typeof(TTheme));
}

public class AbpThemingOptions
{
    public ThemeTypeList Themes { get; } = new();

    public string? DefaultThemeName { get; set; }
}

public interface IThemeManager
{
    ITheme CurrentTheme { get; }
}

public class ThemeManager(IOptions<AbpThemingOptions> options, IServiceProvider serviceProvider) : IThemeManager, ITransientDependency
{
    /// <summary>
    /// This is always the theme named as the default, looked up on each read, and Single throws
    /// when no listed type or more than one matches. ABP chooses through a theme selector instead.
    /// </summary>
    public ITheme CurrentTheme => (ITheme)ActivatorUtilities.GetServiceOrCreateInstance(serviceProvider,
        options.Value.Themes.Single(t => t.GetCustomAttribute<ThemeNameAttribute>()?.Name == options.Value.DefaultThemeName));
}

/// <summary>A layout that renders the body alone.</summary>
public class NullLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Body);
    }
}
