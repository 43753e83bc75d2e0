/*
 * A pooled, non-moving effect. Spawning activates its addons and plays its particles, and unless
 * infinite it despawns after 8 s. isEffect decides whether DeSpawnMe returns it to the
 * commonEffect pool or the Rituals pool.
 */
using UnityEngine;
using PathologicalGames;

public class missileStatic : MonoBehaviour {

public ParticleSystem[] allParticles;
public GameObject[] addonsToActivate;
public bool isEffect;
public bool infinite;

public void DeSpawnMe() {
	// Cancelling here stops the 8 s timer from despawning an object that was already returned to
	// the pool.
	CancelInvoke();
	foreach(ParticleSystem p in allParticles)
		{
		p.Stop();
		}
	foreach(GameObject m in addonsToActivate)
		{
		m.SetActive(false);
		}
	if(!isEffect)
		PoolManager.Pools["Rituals"].Despawn(transform);
	else
		PoolManager.Pools["commonEffect"].Despawn(transform);
}

public void SpawnMe(bool isMoving=true) {
	if(!infinite)
		Invoke("DeSpawnMe",8f);
	foreach(GameObject m in addonsToActivate)
		{
		m.SetActive(true);
		}
	foreach(ParticleSystem p in allParticles)
		{
		p.Play();
		}
}

private void OnSpawned() {
SpawnMe();	
}
}
