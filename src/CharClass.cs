/*
 * Flags enum where each member is a distinct single bit, from bit 0 to bit 12, so values combine
 * with bitwise OR.
 */
using System;

[Flags]
public enum CharClass
{
    WorldSlayer = 1 << 0,
    PirateBoss = 1 << 1,
    AmnesicSorceress = 1 << 2,
    GiftedNeroBitch = 1 << 3, 
    HearlessHacker = 1 << 4,    
    RagingFighter = 1 << 5,
    RenegadeMadMage = 1 << 6,
    Knight = 1 << 7,
    Mage = 1 << 8,
    Bandit = 1 << 9,
    CorruptedOne = 1 << 10,
    FireMage = 1 << 11,
    Pirate = 1 << 12
}
