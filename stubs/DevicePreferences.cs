// Stand-in for the device's preference storage, which a MAUI platform hands to Preferences: values are kept in a
// small JSON file, so they survive a restart.
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace Microsoft.Maui.Storage;

public class DevicePreferences(string path) : IPreferences
{
    private readonly object _lock = new();

    /// <summary>Hands the storage to Preferences, as the platform does (its setter is internal).</summary>
    public static void Install(string path)
    {
        // Any value is stored here as its invariant-culture text, and Get converts that text back
        // with Convert.ChangeType. MAUI's Preferences throws NotSupportedException for a type
        // outside its supported list.
        typeof(Preferences).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!
            .Invoke(null, [new DevicePreferences(path)]);
    }

    public bool ContainsKey(string key, string? sharedName = null) => Read().ContainsKey(Key(key, sharedName));

    public void Remove(string key, string? sharedName = null) => Update(values => values.Remove(Key(key, sharedName)));

    public void Clear(string? sharedName = null) => Update(values =>
    {
        foreach (var key in values.Keys.Where(k => k.StartsWith(Key("", sharedName))).ToList())
        {
            values.Remove(key);
        }
    });

    public void Set<T>(string key, T value, string? sharedName = null) =>
        Update(values => values[Key(key, sharedName)] = Convert.ToString(value, CultureInfo.InvariantCulture));

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        return Read().TryGetValue(Key(key, sharedName), out var value) && value != null
            ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
            : defaultValue;
    }

    private static string Key(string key, string? sharedName) => $"{sharedName}/{key}";

    private Dictionary<string, string?> Read()
    {
        lock (_lock)
        {
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string?>>(File.ReadAllText(path))! : new();
        }
    }

    private void Update(Action<Dictionary<string, string?>> change)
    {
        lock (_lock)
        {
            var values = Read();
            change(values);
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }
}
