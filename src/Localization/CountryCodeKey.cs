// Country codes; the names equal the CountryCode sheet's keys.
namespace Localization
{
    public enum CountryCodeKey
    {
        Jp,
        Us
    }
}
