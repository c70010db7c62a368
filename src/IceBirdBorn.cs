/*
 * Entry state: flies the boss along the children of DengChangPath, in child order, over
 * DengChangTime, and plays the roar once the player is known; the tween's EndDengChang message
 * then moves the boss on to Turn.
 */
using UnityEngine;

public class IceBirdBorn : State<IceBirdAI>
{
    private int i;

    public override void Enter(IceBirdAI entity)
    {
        int childCount = Target.DengChangPath.childCount;
        Target.path = new Vector3[childCount];
        for (int i = 0; i < childCount; i++)
        {
            Target.path[i] = Target.DengChangPath.GetChild(i).transform.position;
        }
        iTween.MoveTo(Target.gameObject, iTween.Hash(
            "path", Target.path,
            "time", Target.DengChangTime,
            "easetype", iTween.EaseType.linear,
            "movetopath", false,
            "orienttopath", true,
            "oncomplete", "EndDengChang"));
    }


    public override void Execute(IceBirdAI entity)
    {
        if (i <= 0 && Target.m_player != null)
        {
            Target.DengChangAudio(1f);
            i++;
        }
    }


    public override void Exit(IceBirdAI entity)
    {
        // Reset so that a later entry plays the roar again.
        i = 0;
    }
}
