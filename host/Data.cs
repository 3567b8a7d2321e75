// The host's part of the Unity player: the game data the menu's inspector holds (gadgets, abilities,
// outfits, utilities, coin packs), in its plainest working form, with placeholder icons.
using System.Collections.Generic;
using UnityEngine;

public static class Data
{
    static Gadget Gadget(string name, float distance, float cooldown, int[] costs, params string[] tags)
    {
        Gadget g = new Gadget { name = name, description = name, gadgetIcon = new Texture2D(name + " icon"), costs = costs,
            distance = distance, cooldownTime = cooldown, interactTags = new List<string>(tags), upgrades = new List<Upgrade>(), useTime = 5 };
        // Each gadget gets five upgrades, where upgrade i costs 1000·i and sets distance to the
        // base plus 2·i, cooldown to the base minus 0.5·i and use time to 5 + i. For example, the
        // Pistol (25, 3) at i = 3 costs 3000 and gives distance 31, cooldown 1.5 and use time 8.
        // Every upgrade gets its own empty newTags list, so adding a tag to one leaves the others
        // unchanged.
        for (int i = 1; i <= 5; i++)
            g.upgrades.Add(new Upgrade { description = name + " upgrade " + i, cost = 1000 * i, distanceChange = distance + 2 * i,
                cooldownChange = cooldown - 0.5f * i, useTimeChange = 5 + i, newTags = new List<string>() });
        return g;
    }

    public static List<Gadget> Gadgets()
    {
        // The order is fixed because the line below reaches the Pistol by index 1. The costs
        // arrays are stored as given, separate from the per-upgrade cost that the helper computes.
        List<Gadget> gadgets = new List<Gadget>
        {
            Gadget("Baton", 4, 5, new[] { 0, 0, 0 }, "Guard"),
            Gadget("Pistol", 25, 3, new[] { 500, 1500, 5000 }, "Guard"),
            Gadget("Taser", 15, 4, new[] { 600, 1800, 6000 }, "Guard"),
            Gadget("Bot", 12, 10, new[] { 800, 2400, 8000 }, "HitInteraction", "Guard"),
        };
        // From its third upgrade the pistol also shoots power boxes and cameras.
        gadgets[1].upgrades[2].newTags.Add("HitInteraction");
        return gadgets;
    }

    public static List<Ability> Abilities()
    {
        List<Ability> abilities = new List<Ability>();
        // All four abilities share one cost ladder (1000, 3000, 10000), a use time of 3 and a
        // cooldown of 10. Each ability gets its own costs array.
        foreach (string name in new[] { "Dash", "Clone", "Stealth Suit", "Grav Boots" })
            abilities.Add(new Ability { name = name, description = name, abilityIcon = new Texture2D(name + " icon"),
                costs = new[] { 1000, 3000, 10000 }, useTime = 3, cooldownTime = 10 });
        return abilities;
    }

    public static List<Outfit> Outfits()
    {
        List<Outfit> outfits = new List<Outfit>();
        string[] names = { "Agent", "Stealth", "Gold", "Classic", "Night" };
        // Index 3 ("Classic") is free, and every other outfit costs 2000·(i + 1): Agent 2000,
        // Stealth 4000, Gold 6000, Night 10000.
        for (int i = 0; i < names.Length; i++)
            outfits.Add(new Outfit { name = names[i], description = names[i] + " outfit", cost = i == 3 ? 0 : 2000 * (i + 1),
                playerSkin = new Texture2D(names[i] + " skin"), icon = new Texture2D(names[i] + " icon") });
        return outfits;
    }

    public static List<Utility> Utilities()
    {
        // Revive and Revive Pack share the prefCode "respawn" and differ only in quantity (1
        // against 5) and cost.
        return new List<Utility>
        {
            new Utility { name = "Revive", prefCode = "respawn", description = "Revive once", quantity = 1, cost = 2500, icon = new Texture2D("Revive icon") },
            new Utility { name = "Hack Bypass", prefCode = "hackBypass", description = "Skip a hack", quantity = 1, cost = 1500, icon = new Texture2D("Hack Bypass icon") },
            new Utility { name = "Revive Pack", prefCode = "respawn", description = "Five revives", quantity = 5, cost = 10000, icon = new Texture2D("Revive Pack icon") },
        };
    }

    public static List<CoinPack> CoinPacks()
    {
        // An all-empty pack is put first, so the seven real packs sit at indices 1 to 7.
        List<CoinPack> packs = new List<CoinPack> { new CoinPack { name = "", description = "", skuCode = "", cost = "" } };
        // The skus and names arrays pair by index and must keep the same length, because the loop
        // runs over skus.Length and indexes names with the same i.
        string[] skus = { "remove_ads", "coin_hack", "coin_pack_1", "coin_pack_2", "coin_pack_3", "coin_pack_4", "coin_pack_5" };
        string[] names = { "Remove Ads", "Coin Hack", "10,000 Coins", "25,000 Coins", "50,000 Coins", "100,000 Coins", "250,000 Coins" };
        for (int i = 0; i < skus.Length; i++)
            packs.Add(new CoinPack { name = names[i], description = names[i], skuCode = skus[i], cost = "$" + (i + 1) + ".99" });
        return packs;
    }
}
