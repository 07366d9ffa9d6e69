/*
 * Currency kinds; the names are compared with the data's currency strings through ToString().
 */
public enum Currencies
{
    COIN,
    GEM,
    PREMIUM,
    TICKET,
    LEVEL
}
