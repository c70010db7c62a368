/*
 * Adds no behaviour; the boss registers it as the machine's global state.
 */
using UnityEngine;

public class JuJiShouGlobal : State<JuJiShouAI> {

}
