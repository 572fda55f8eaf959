/*
 * Every spawnChallengeTicketsTime seconds, starting immediately, hides all
 * challengeTicketsPosition objects and activates one chosen at random.
 */
using UnityEngine;

namespace DRATAVIO
{
	public class ChallengeTicketsSpawnLogic : MonoBehaviour
	{
		public GameObject[] challengeTicketsPosition;

		public float spawnChallengeTicketsTime = 45.0f;

		void Start ()
		{
			InvokeRepeating ("SpawnChallenge", 0.0f, spawnChallengeTicketsTime);
		}

		void SpawnChallenge ()
		{
			for (int i = 0; i < challengeTicketsPosition.Length; i++) {
				challengeTicketsPosition [i].SetActive (false);
			}
			// Random.Range with int bounds excludes the upper bound, so any index is valid; an
			// empty array throws here.
			challengeTicketsPosition [Random.Range (0, challengeTicketsPosition.Length)].SetActive (true);
		}

		void ResetSpawnChallenge ()
		{
			CancelInvoke ("SpawnChallenge");
			InvokeRepeating ("SpawnChallenge", 0.0f, spawnChallengeTicketsTime);
		}
	}
}
