/// <summary>
/// Exposes the bundle's version and date as static read-only strings.
/// </summary>
public static class CurrentBundleVersion {
	public static readonly string version = "0.5";
	public static readonly string date = "16/06/2020";
}
