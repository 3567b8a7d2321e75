using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data holder; [System.Serializable] lets Unity show and save its public fields in the
/// Inspector, where store and upgrade values are set.
/// </summary>
[System.Serializable()]
public class Gadget {
	
	#region Variables
	
	public string name;
    public string description;
    public Texture2D gadgetIcon;
    /// <summary>
    /// Indexed by upgradeLevel, so it needs one entry per level, base included, or a lookup at the
    /// top level runs past the end.
    /// </summary>
    public int[] costs; // Costs for base, upgrade 1, upgrade 2, etc.
	public float distance; // How far it shoots (units)
	public float cooldownTime; // In seconds
	public bool gadgetPurchased; // Boolean to hold true if the gadget has been purchased
	public List<string> interactTags; // Tags that you can interact with
    public int upgradeLevel = 0;  // 0 = base, 1 = upgrade1, 2 = upgrade2, etc.
    public List<Upgrade> upgrades; // All upgrades
	
	// Limited use gadgets
	public bool limitedUse; // Does it have a limited amount of uses?
	public float useTime; // How long can you use the gadget?
	public bool inUse; // Are you using the gadget?
	public int remainingUseTimes; // How many more times can you use it?
	
	#endregion
}

[System.Serializable()]
public class Ability {
	
	#region Variables
	public string name;
    public string description;
    public Texture2D abilityIcon;
    public int[] costs;
	public float useTime; // How long the ability lasts
	public float cooldownTime; // Time to cool down
	public bool purchased;
	
	// Limited use abilities
	public int remainingUseTimes;
	
	#endregion
}

[System.Serializable()]
public class Upgrade {
	
	#region Variables
	public string description;
	public int cost;
	/// <summary>
	/// Each change field is a delta applied to the gadget's matching value.
	/// </summary>
	public float distanceChange;
	public float cooldownChange;
	public float useTimeChange;
    public List<string> newTags;
	#endregion
	
}

[System.Serializable()]
public class Utility {
	
	#region Variables
    public string name;
    public string prefCode;
	public Texture2D icon;
	public string description;
	public int quantity;
	public int cost;
	#endregion
}

[System.Serializable()]
public class Outfit {
	
	#region Variables
	public string name;
	public Texture2D playerSkin;
	public Texture2D icon;
	public string description;
	public int cost;
	public bool purchased;
	#endregion
}

[System.Serializable()]
public class CoinPack {
	
	#region Variables
    public string name;
    public string description;
    public string skuCode;
	/// <summary>
	/// Kept as a string, unlike the int costs elsewhere, so the price is stored as text rather than
	/// counted as coins.
	/// </summary>
	public string cost;
	public int coins;
	#endregion
}
