/// <summary>
/// A mutable static flag, true until some caller sets it to false, shared across the whole run.
/// </summary>
public class Ads {
    public static bool ADS_ENABLED = true;
}
