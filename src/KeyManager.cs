/*
 * PlayerPrefs key names for the current chapter and stage, shared by the code that reads and
 * writes them.
 */
using UnityEngine;

public static class KeyManager 
{
    //章节数
    public static string NowChapterID = "NowChapterID";
    //关卡数
    public static string NowStageID = "NowStageID";
}
