/*
 * Data-only component holding a level's inspector-set flags, customer count and text.
 */
using UnityEngine;

public class LevelModel : MonoBehaviour
{
    public bool isCustomer = false;
    public bool isCriminal = false;
    public bool isSpy = false;
    public bool isCop = false;
    public int numOfCustomer = 1;

    public string levelText = string.Empty;
}
