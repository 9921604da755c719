/*
 * Adds nothing to EmitFromSkinnedMesh and behaves exactly as it does.
 */
using UnityEngine;

public class GlowWithParticles : EmitFromSkinnedMesh {

}
