/// <summary>
/// Ad format adding nothing to ADServiceFormat's inherited load state.
/// </summary>
public class ADServiceInterstitial : ADServiceFormat
{
}
