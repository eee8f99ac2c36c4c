/*
 * Spawns enemies over time, with settings per scene. Each frame it counts objects tagged "Enemy".
 * In a recognised scene whose count is at or below its cap, it advances a timer. When the timer
 * reaches that scene's interval, it instantiates a random prefab from Characters at a random
 * NavMesh point, adds a spawn effect there and resets the timer. Only one spawn effect exists at a
 * time, because the previous one is destroyed before each spawn.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public float CloseEachOther;

	public GameObject[] Characters;
	public GameObject CharacterFinder;
	int RandomCharacter;

	public GameObject SpawerParticleSystem;
	public GameObject SpawerParticleSystemFinder;

	/// <summary>
	/// One timer is shared by all scene branches. It pauses rather than resets while the count is
	/// above the cap, so the next spawn can follow soon after an enemy is removed.
	/// </summary>
	float SpawerTimer;

	public GameObject[] EnemyObjects;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		EnemyObjects = GameObject.FindGameObjectsWithTag ("Enemy");
	
		// The cap uses <=, so a spawn still happens while 15 are tagged. Caps are 15 for City, 3
		// for Hospital and Metro, 10 for Prison, 1 for Morgue and 7 for "Onther The World".
		if (Application.loadedLevelName == "City" && EnemyObjects.Length <= 15) {
			SpawerTimer += 1 * Time.deltaTime;
			
			if (SpawerTimer >= 10) {
				Destroy (SpawerParticleSystemFinder);
			
				// The int Range excludes Characters.Length, so every prefab index can be drawn;
				// with an empty array the lookup is out of range.
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
			
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
			
				CloseEachOther = Vector3.Distance (CharacterFinder.transform.position, GameObject.FindGameObjectWithTag ("Player").transform.position);
			
				// Only in City, a spawn farther than 300 units from the player or at height 3 or
				// more is removed again. Its spawn effect stays and the timer still resets.
				if (CloseEachOther > 300 || CharacterFinder.transform.position.y >= 3)
					Destroy (CharacterFinder);
				
				SpawerTimer = 0;
			}
		}
		
		if (Application.loadedLevelName == "Hospital" && EnemyObjects.Length <= 3) {
			SpawerTimer += 1 * Time.deltaTime;
			
			if (SpawerTimer >= 10) {
				Destroy (SpawerParticleSystemFinder);
				
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
				
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
				
				SpawerTimer = 0;
			}
		}
		
		if (Application.loadedLevelName == "Metro" && EnemyObjects.Length <= 3) {
			SpawerTimer += 1 * Time.deltaTime;
			
			// Metro spawns every 5 seconds instead of 10.
			if (SpawerTimer >= 5) {
				Destroy (SpawerParticleSystemFinder);
				
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
				
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
				
				SpawerTimer = 0;
			}
		}
		
		if (Application.loadedLevelName == "Prison" && EnemyObjects.Length <= 10) {
			SpawerTimer += 1 * Time.deltaTime;
			
			if (SpawerTimer >= 10) {
				Destroy (SpawerParticleSystemFinder);
				
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
				
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
				
				SpawerTimer = 0;
			}
		}
		
		if (Application.loadedLevelName == "Morgue" && EnemyObjects.Length <= 1) {
			SpawerTimer += 1 * Time.deltaTime;
			
			if (SpawerTimer >= 10) {
				Destroy (SpawerParticleSystemFinder);
				
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
				
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
				
				SpawerTimer = 0;
			}
		}
		
		if (Application.loadedLevelName == "Onther The World" && EnemyObjects.Length <= 7) {
			SpawerTimer += 1 * Time.deltaTime;
			
			// This scene has the longest interval, 15 seconds.
			if (SpawerTimer >= 15) {
				Destroy (SpawerParticleSystemFinder);
				
				RandomCharacter = Random.Range (0, Characters.Length);
				CharacterFinder = Instantiate (Characters [RandomCharacter], GetRandomLocation (), Characters [RandomCharacter].transform.rotation);
				
				SpawerParticleSystemFinder = Instantiate (SpawerParticleSystem, CharacterFinder.transform.position, CharacterFinder.transform.rotation);
				
				SpawerTimer = 0;
			}
		}
	}


	/// <summary>
	/// Draws a random triangle start index, a multiple of 3 up to indices.Length - 3. Two random
	/// lerps then keep the point inside that triangle: first along one edge, then toward the third
	/// vertex.
	/// </summary>
	Vector3 GetRandomLocation ()
	{
		var navMeshData = UnityEngine.AI.NavMesh.CalculateTriangulation ();
		
		var maxIndices = navMeshData.indices.Length - 3;
		
		int firstVertexSelected = Random.Range (0, maxIndices / 3 + 1) * 3;
		
		Vector3 point = Vector3.Lerp (navMeshData.vertices [navMeshData.indices [firstVertexSelected]], navMeshData.vertices [navMeshData.indices [firstVertexSelected + 1]], Random.value);
		
		point = Vector3.Lerp (point, navMeshData.vertices [navMeshData.indices [firstVertexSelected + 2]], Random.value);
		
		return point;
	}
}
