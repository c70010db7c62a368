/*
 * Normal bullet with no behaviour of its own; everything, including weapon ID "1", comes from
 * XcPlayerBulletBase.
 */
using UnityEngine;
using PathologicalGames;
public class XcPlayerNoramalBullet : XcPlayerBulletBase {
    
}
