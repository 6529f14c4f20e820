/*
 * A close button with hover and pressed sprites; a completed click plays a close sound and starts
 * the KP_action close coroutine for GlobalConstant.currentOpenedKP.
 */
using UnityEngine;

public class BtnCloseKP : MonoBehaviour
{
		private Sprite hover;
		private Sprite active;

		private bool onBtn;

		private SpriteRenderer spriteRender;
		private AudioClip audioClip;

		void Start ()
		{
				hover = Resources.Load<Sprite> ("Menu/interface_state_ramka_krestik1");
				active = Resources.Load<Sprite> ("Menu/interface_state_ramka_krestik2");
				spriteRender = GetComponent<SpriteRenderer> ();
				audioClip = Resources.Load<AudioClip> ("yGameSND/kp_snd/kp_close_snd");
		}

		void OnMouseEnter ()
		{
				onBtn = true;
				spriteRender.sprite = hover;
		}

		void OnMouseExit ()
		{
				onBtn = false;
				// The resting look is no sprite at all, so the button art only shows while hovered
				// or pressed.
				spriteRender.sprite = null;
		}

		void OnMouseDown ()
		{
				spriteRender.sprite = active;
		}

		void OnMouseUp ()
		{
				// onBtn is cleared on exit, so releasing after dragging off the button does
				// nothing.
				if (onBtn) {
			
						AudioSource au = GetComponent<AudioSource> ();
						if (au == null) {
								au = gameObject.AddComponent<AudioSource> ();
						}
						au.clip = audioClip;
						au.transform.tag = "Action_Snd";
						au.volume = MenuOptions.MO.vol_2;
						au.Play ();
			
						StartCoroutine (KP_action.currKP.KP_Close (GlobalConstant.currentOpenedKP, false));
				}
		}
}
