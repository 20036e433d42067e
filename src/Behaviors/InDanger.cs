/*
 * On entering its animator state, plays the heart-rate clip, or the flatline clip when Dead is
 * set, looping as Loop says; Revived is checked first and overrides both, only stopping any sound
 * already playing. Audio and v_Audio are hidden from the Inspector and must be assigned before the
 * state is entered.
 */
using UnityEngine;

namespace Behaviors
{
    public class InDanger : StateMachineBehaviour
    {
        [HideInInspector]
        public AudioSource Audio;
        public bool Loop;
        [HideInInspector]
        public Vitals_Audio v_Audio;
        public bool Dead,Revived;

        //Called by Unity, giving us the behaviour
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (!Revived)
            {
                if (!Dead)
                {
                    Audio.loop = Loop;
                    Audio.clip = v_Audio.a_HeartRate;
                    Audio.Play();
                }
                else
                {
                    Audio.loop = Loop;
                    Audio.clip = v_Audio.a_Flatline;
                    Audio.Play();
                }
            }
            else
            {
                if (Audio.isPlaying)
                {
                    Audio.Stop();
                }
            }
        }
    }
}
