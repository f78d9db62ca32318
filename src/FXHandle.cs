/*
 * Exposes a public ParticleSystem field for other code or the editor to assign; Start does
 * nothing.
 */
using UnityEngine;

public class FXHandle : MonoBehaviour {
    public ParticleSystem particle;

    public void Start() {
    }
}
