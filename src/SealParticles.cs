/*
 * Holds the seal's particle controllers. StopAll calls Stop with its default false on each one, so
 * every field must be assigned or StopAll throws at the first missing one.
 */
using UnityEngine;

public class SealParticles : MonoBehaviour 
{
	public SealParticleControls smokeTrail;
	public SealParticleControls flameTrail;
	public SealParticleControls flameBoost;
	public SealParticleControls rainbowTrail;
	public SealParticleControls fightCloud;
    public SealParticleControls portalTrail;
    public SealParticleControls gayBotJetStream;
    public SealParticleControls explosion1;

	public void StopAll ()
	{
		smokeTrail.Stop();
		flameTrail.Stop();
		flameBoost.Stop();
		rainbowTrail.Stop();
		fightCloud.Stop();
        portalTrail.Stop();
        gayBotJetStream.Stop();
        explosion1.Stop();
	}
}
