namespace RensaVia.NetPromo {
    // The names are compared with the promo server's upper-cased reward_type strings.
    public enum eRewardType {
        COINS,
        GEMS,
        GUARANTEEDTOY,
        SPEEDUP,
        TICKETS,
        X2
    }
}
