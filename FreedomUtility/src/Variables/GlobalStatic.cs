/*
 * Values the whole program shares.
 */
namespace Freedom.Utility.Variables;

public static class GlobalStatic
{
    /// <summary>
    /// The address the product photos are read from; a photo's URL is this address followed by
    /// its PhotoId. No file of the program names the address, so it stays empty until set.
    /// </summary>
    public static string GCSBucketImagePath { get; set; } = string.Empty;
}
