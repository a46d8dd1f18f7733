/*
 * Currency kinds; a new Profile creates one zero-balance Currency for each value.
 */
namespace MelsaVo
{
    public enum CurrencyTypes
    {
        Coins = 0,
        Lolipop = 1
    }
}
