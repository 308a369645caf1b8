public class ADServiceInterstitial : ADServiceFormat
{
}
