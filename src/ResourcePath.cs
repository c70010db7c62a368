/*
 * Paths relative to a Resources folder for a zombie generator, a weapon icon and two exit message
 * boxes.
 */
using UnityEngine;

public static class ResourcePath {
    public static string PLZOMBIEGENERATE = "PLZombieGenerate";
    public static string UIChangeWeaponIcon = "XCPrefab/WeaponIcon";
    public static string InGameExit = "MessageBox/InGameExit";
    public static string SelectChapterExit = "MessageBox/SelectChapterExit";
}
