// Stand-in for Standard Assets' ThirdPersonCharacter: moves its object by the given move over the
// frame (no physics) and keeps the Animator's "OnGround" and "Crouch" bools.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof(Animator))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float jumpTime = 0.5f;
        float m_AirTime;

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            transform.position += move * Time.deltaTime;
            if (jump && m_AirTime <= 0)
            {
                m_AirTime = jumpTime;
            }
            else
            {
                m_AirTime -= Time.deltaTime;
            }
            Animator animator = GetComponent<Animator>();
            animator.SetBool("OnGround", m_AirTime <= 0);
            animator.SetBool("Crouch", crouch);
        }
    }
}
