/*
 * Adds no behaviour of its own; FlyDiuShouLei switches to it when the flight is broken.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouFallDown : State<JuJiShouAI> {
	
}
