/*
 * Turns player input into camera-relative movement for the ThirdPersonCharacter and fires animator
 * triggers for melee attacks and special abilities. Update latches a jump request from the
 * keyboard or from GameControl's touch flag, depending on control mode. FixedUpdate reads the
 * movement axes, pushes the player forward while flying, and hands move, crouch and jump to the
 * character. Each ability has a public method that fires its trigger, plus True/False methods that
 * show effect objects, lock the matching button and schedule Invoke timers by method name to undo
 * this. Entering a "Hurdles" trigger stops the flying push until two seconds after leaving it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	[RequireComponent(typeof (ThirdPersonCharacter))]
	public class ThirdPersonUserControl : MonoBehaviour
	{
		private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
		private Transform m_Cam;                  // A reference to the main camera in the scenes transform
		private Vector3 m_CamForward;             // The current forward direction of the camera
		/// <summary>
		/// Rebuilt every FixedUpdate from h and v and passed to ThirdPersonCharacter.Move.
		/// </summary>
		private Vector3 m_Move;
		/// <summary>
		/// Set in Update and used in FixedUpdate, so a GetButtonDown press in a frame with no
		/// physics step is kept rather than lost.
		/// </summary>
		private bool m_Jump;
		/// <summary>
		/// Latest axis values from FixedUpdate, taken from the keyboard axes in simple mode or from
		/// the CnControls joystick in touch mode.
		/// </summary>
		public float h;
		public float v;
		public float a;
		private Animator anim;

		/// <summary>
		/// Units per second of the flying push; set to 0 on entering a Hurdles trigger and back to
		/// 15 on leaving it.
		/// </summary>
		public float flyingForwardSpeed=15;
		 /// <summary>
		 /// Gates the flying push; cleared on hurdle entry and set again by ShouldMove two seconds
		 /// after exit.
		 /// </summary>
		 public bool shouldMove=true;

		public GameObject iceBtn;
		public GameObject TelePort;
		public GameObject throwBtn;
		public GameObject snowBtn;
		public GameObject fireBtn;
		public GameObject fireBtn1;
		public GameObject fireBlow;
		public GameObject snowBomb;
		public GameObject InfRocketbtn;

		/// <summary>
		/// Each button's interactable flag is turned off while its ability runs and back on when a
		/// scheduled Invoke fires.
		/// </summary>
		public Button iceBtnVisible;
		public Button throwBtnVisible;
		public Button fireBtnVisible;
		public Button snowBtnVisible;
		public Button fireblowBtnVisible;
		public Button snowBombBtnVisible;
		public Button InfRocketbtnVisible;

		private SoundController sC;
		public Transform iceSpawn;
		public Transform iceGameObject;
		public Transform throwSpawn;
		public Transform throwGameObject;
		public Transform fireSpawn;
		public Transform fireGameObject;
		public Transform snowSpawn;
		public Transform snowGameObject;
		public Transform ParticleDistortionEffect;
		public Transform ParticleDistrotionSP;
		public Transform InfernoRocketSpawn;
		public Transform Infernothrow;

		 


		// Use this for initialization
		public void Start ()
		{

			sC = FindObjectOfType(typeof(SoundController)) as SoundController;
			anim=GetComponent<Animator>();
			// get the transform of the main camera
			if (Camera.main != null)
			{
				m_Cam = Camera.main.transform;
			}
			else
			{
				Debug.LogWarning(
					"Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
				// we use world-relative controls in this case, which may not be what the user wants, but hey, we warned them!
			}

			// get the third person character ( this should never be null due to require component )
			m_Character = GetComponent<ThirdPersonCharacter>();
		}



		public void Update()
		{
			// Polls only when no jump is pending, so a set request survives until FixedUpdate uses
			// it.
			if (!m_Jump)
			{
                if(GameControl.manager.controlMode==ControlMode.simple)
                {
				m_Jump = Input.GetButtonDown("Jump");

                }
                else if(GameControl.manager.controlMode==ControlMode.touch)
                {
                    // The static flag is cleared at once, so one tap gives one jump.
                    if(GameControl.jump==true)
                    {
                        m_Jump=true;
                        GameControl.jump=false;
                    }
                }
			}


			// GetButton is true on every frame the button is held, so the trigger is set again
			// each of those frames.
			if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Punch"))
			{
				//animation options
				anim.SetTrigger("PunchCombo");
			}
			if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Kick"))
			{
				//animation options
				anim.SetTrigger("KickComobo");
			}
			if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Sword"))
			{
				//animation options
				anim.SetTrigger("SwordCombo");
			}
		}

		/// <summary>
		/// These write the Player integer: 1 for punch, 5 for kick, 0 to clear.
		/// </summary>
		public void PlayerPunchEnable()
		{
			anim.SetInteger("Player",1);
		}
		public void PlayerPunchDisable()
		{
			anim.SetInteger("Player",0);

		}
		public void PlayerKickEnable()
		{
			anim.SetInteger("Player",5);

		}
		public void PlayerKickDisable()
		{
			anim.SetInteger("Player",0);

		}

		void OnTriggerEnter(Collider col)
		{
			if(col.gameObject.tag=="Hurdles")
			{

				flyingForwardSpeed=0;
				shouldMove=false;

			}
		}
		void OnTriggerExit(Collider col)
		{
			if (col.gameObject.tag == "Hurdles")
			{

				flyingForwardSpeed = 15;
				Invoke("ShouldMove", 2);


			}
		}
		void ShouldMove()
		{
			shouldMove = true;
		}

		/// <summary>
		/// These methods only set animator triggers; the True/False methods below show the effects
		/// and handle the buttons.
		/// </summary>
		public void iceFunction()
		{
			anim.SetTrigger("Ice");
		}

		public void throwFunction()
		{
			anim.SetTrigger("Throw");

		}

		public void fireFunction()
		{
			anim.SetTrigger("Fire");
		}

		public void snowRainFunction()
		{
			anim.SetTrigger ("SnowRain");
		}
		public void fireBlowFunction()
		{
			anim.SetTrigger ("FireBlow");
		}
		public void snowBombFunction()
		{
			anim.SetTrigger ("SnowBomb");
		}
		public void InfernoRocket()
		{
			anim.SetTrigger ("Inferno");
		}
		public void iceFunctionTrue()
		{
			
			snowBtn.SetActive (true);
		

		}

		public void iceFunctionFalse()
		{
			// ResetTrigger below clears an Ice trigger set again during the animation, so it does
			// not fire once more.
			throwSpawn.position=throwGameObject.position;
			iceBtnVisible.interactable = false;
			iceBtn.SetActive (true);
			anim.ResetTrigger("Ice");
			// After 4 seconds, icefalse hides both objects and makes the button usable again.
			Invoke ("icefalse", 4.0f);

		}

		void icefalse()
		{
			snowBtn.SetActive (false);
			iceBtn.SetActive (false);
			iceBtnVisible.interactable = true;
		}

		public void throwFunctionTrue()
		{
			TelePort.SetActive(true);
		}

		public void throwFunctionFalse()
		{
			iceSpawn.position = iceGameObject.position;
			throwBtnVisible.interactable = false;
			throwBtn.SetActive (true);
			anim.ResetTrigger ("Throw");

			// The button comes back at 4.5 s, half a second before TelePort and throwBtn are
			// hidden at 5 s.
			Invoke ("throwfFunction", 4.5f);
			Invoke ("throwfalse", 5.0f);

		}

		void throwfalse()
		{

			TelePort.SetActive (false);
			throwBtn.SetActive (false);
		}

		void throwfFunction()

		{
			throwBtnVisible.interactable = true;
		}

		public void fireFunctionTrue()
		{
			fireSpawn.position = fireGameObject.position;
			fireBtnVisible.interactable = false;

			fireBtn1.SetActive (true);

			anim.ResetTrigger ("Fire");
			// The fire button stays locked for 5 seconds, then fireFunctionFalse hides fireBtn1
			// and unlocks it.
			Invoke ("fireFunctionFalse", 5.0f);

		}

		void fireFunctionFalse()
		{
			fireBtn1.SetActive (false);
		
			fireBtnVisible.interactable = true;

		}

		public void snowRainFunctionTrue()
		{
			snowBtn.SetActive (true);


		}

		public void snowRainFunctionFalse()
		{
			snowSpawn.position = snowGameObject.position;
			snowBtnVisible.interactable = false;
			fireBtn.SetActive (true);
			anim.ResetTrigger ("SnowRain");

			// After 5 seconds, fireFunctionInvoke hides snowBtn and fireBtn and unlocks the snow
			// button.
			Invoke ("fireFunctionInvoke", 5.0f);

		}

		void fireFunctionInvoke()
		{
			snowBtn.SetActive (false);
			fireBtn.SetActive (false);
			snowBtnVisible.interactable = true;


		}

		public void fireBlowFunctionTrue()
		{
			// Moves the distortion effect to its spawn point and turns it to the player's facing
			// before it is shown.
			ParticleDistortionEffect.position = ParticleDistrotionSP.position;
			ParticleDistortionEffect.rotation = transform.rotation;
			fireblowBtnVisible.interactable = false;


			fireBlow.SetActive (true);

			anim.ResetTrigger ("FireBlow");

			// The button unlocks at 4.5 s; fireBlowFunctionFalse at 5 s hides fireBlow and sets
			// interactable again.
			Invoke ("fireBFunction", 4.5f);
			Invoke ("fireBlowFunctionFalse", 5.0f);

		}

		void fireBlowFunctionFalse()
		{

			fireBlow.SetActive (false);
			fireblowBtnVisible.interactable = true;
		}
		void fireBFunction()

		{
			fireblowBtnVisible.interactable = true;
		}

		public void snowBombFunctionTrue()
		{
			snowBombBtnVisible.interactable = false;
			snowBomb.SetActive (true);


			// Shorter lock than the other abilities: the bomb object is hidden and its button
			// unlocked after 1.8 s.
			Invoke ("snowBlowFunctionFalse", 1.8f);

		}

		void snowBlowFunctionFalse()
		{

			snowBomb.SetActive (false);
			snowBombBtnVisible.interactable = true;
		}

		public void InfernoRocketFunctionTrue()
		{
			anim.ResetTrigger("Inferno");
			InfRocketbtnVisible.interactable = false;
			// As with fire blow, the button is unlocked at 4.5 s and again at 5 s, when fireBlow
			// is also hidden.
			Invoke ("InfernoRocketbtnFunction", 4.5f);

			Invoke ("InfernoRocketFunctionFalse", 5.0f);

		}
		void InfernoRocketFunctionFalse()
		{
			fireBlow.SetActive (false);

			InfRocketbtnVisible.interactable = true;
		}

		void InfernoRocketbtnFunction()
		{
			InfRocketbtnVisible.interactable = true;
		}
		public void InfernoSP()
		{

			print ("InfernoRocketSpawn");
			// The copy takes the prefab's own rotation, not the player's facing.
			Instantiate (InfRocketbtn, InfernoRocketSpawn.transform.position, InfRocketbtn.transform.rotation);

			  

			snowBtn.SetActive (false);
		}

		public void FixedUpdate()
		{
			// read inputs

            if(GameControl.manager.controlMode==ControlMode.simple)
            {
		 h = Input.GetAxis("Horizontal");
		 v = Input.GetAxis("Vertical");

            }
            else if(GameControl.manager.controlMode==ControlMode.touch)
            {
                h=CnControls.CnInputManager.GetAxis("HorizontalJoystick");
                v=CnControls.CnInputManager.GetAxis("VerticalJoystick");
            }

			// The push needs nonzero vertical input, the Fly state and no hurdle block;
			// Time.deltaTime here is the fixed step, so at 0.02 s and speed 15 each step moves 0.3
			// units.
			if(v!=0 && LevelManager._levelManager.playerState==LevelManager.PlayerState.Fly && shouldMove==true)
			{
				transform.Translate (Vector3.forward * (flyingForwardSpeed * Time.deltaTime));
			}

			bool crouch = Input.GetKey(KeyCode.C);

			// calculate move direction to pass to character
			if (m_Cam != null)
			{
				// calculate camera relative direction to move:
				m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
				// Forward has its y part removed and is normalized, so v=1, h=0 gives a length-1
				// ground vector however steeply the camera tilts.
				m_Move = v*m_CamForward + h*m_Cam.right;
			}
			else
			{
				// we use world-relative directions in the case of no main camera
				m_Move = v*Vector3.forward + h*Vector3.right;
			}
		

			// pass all parameters to the character control script
			m_Character.Move(m_Move, crouch, m_Jump);
			// Clearing after Move means each set jump reaches the character in one physics step
			// only.
			m_Jump = false;
		}
	}
}
