/*
 * Holds one integer counter, shared by reference between missions and statistics.
 */
using UnityEngine;

public class Stat{

    public int num;
}
