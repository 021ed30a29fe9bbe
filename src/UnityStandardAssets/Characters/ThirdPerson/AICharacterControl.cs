using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Civilian AI. On death the agent stops, the Animator shows "Civilian" 2 and the body is
    /// removed a few seconds later.
    /// </summary>
    [RequireComponent(typeof(NavMeshAgent))]
    [RequireComponent(typeof(ThirdPersonCharacter))]
    public class AICharacterControl : MonoBehaviour
    {
        public void CivilianDeath()
        {
            GetComponent<NavMeshAgent>().isStopped = true;
            GetComponent<Animator>().SetInteger("Civilian", 2);
            Destroy(gameObject, 5f);
        }
    }
}
