using UnityEngine;

namespace Play
{
    // The animation events of the bosses' clips that pass a value (Unity's clip events carry a
    // float): the controller calls these by name and they hand the clip's value on.
    public class BossClipEvents : MonoBehaviour
    {
        // The ice bird's wing-break clip: the breaking sound at full volume.
        void ZheYiAudio()
        {
            GetComponent<IceBirdAI>().PlayZheYiAudio(1f);
        }

        // The ice bird's fall clip: the sound of hitting the ground.
        void DeadToGroundAudio()
        {
            GetComponent<IceBirdAI>().PlayDeadAudio(1f);
        }
    }
}
