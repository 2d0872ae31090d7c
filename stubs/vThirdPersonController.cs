// Stand-in for the Invector third person controller: it only keeps the player's health.
using UnityEngine;

namespace Invector.vCharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		public int currentHealth = 100;
		public void ChangeHealth(int value) => currentHealth += value;
	}
}
